// Stands in for GPMC's sample scripts run by cscript: CreateXMLFromEnvironment.wsf (the domain's GPOs with a backup of each, OUs,
// links, permissions, WMI filters, groups and users into one XML), CreateMigrationTable.wsf (the principals and UNC paths of all GPOs)
// and CreateEnvironmentFromXML.wsf (recreates that XML's missing OUs, groups and GPOs, with links and permissions), over GPMGMTLib and LDAP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using GPMGMTLib;
using Novell.Directory.Ldap;

namespace GpmcScripts
{
    internal static class Program
    {
        static readonly XNamespace Mt = "http://www.microsoft.com/GroupPolicy/GPOOperations/MigrationTable";
        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        static readonly GPM Gpm = new GPM();
        static readonly Dictionary<string, string> sw = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static readonly List<string> pos = new List<string>();
        static GPMDomain dom;
        static LdapConnection ldap;
        static string dn;

        static int Main(string[] args)
        {
            foreach (string a in args.Skip(1).Select(x => Regex.Replace(x, @"\^(.)", "$1")))
            {
                Match m = Regex.Match(a, @"^/([A-Za-z]+)(?::(.*))?$", RegexOptions.Singleline);
                if (m.Success) sw[m.Groups[1].Value] = m.Groups[2].Value; else pos.Add(a);
            }
            string script = args.Length == 0 ? "" : Path.GetFileNameWithoutExtension(args[0]).ToLowerInvariant();
            try
            {
                string domain = sw.TryGetValue("Domain", out string d) ? d : Env("GPOADMIN_DOMAIN", "");
                sw.TryGetValue("dc", out string dc);
                dom = Gpm.GetDomain(domain, dc, 0);
                dn = string.Join(",", dom.Domain.Split('.').Select(p => "DC=" + p));
                // GPMC's scripts act with the credentials of the logged-on Windows user. This stub
                // instead binds LDAP on port 389 with a name and password from GPOADMIN_USER and
                // GPOADMIN_PASSWORD, which default to Administrator and an empty password.
                ldap = new LdapConnection();
                ldap.Connect(Env("GPOADMIN_DC", dc ?? domain), 389);
                ldap.Bind(3, Env("GPOADMIN_USER", "Administrator") + "@" + dom.Domain, Env("GPOADMIN_PASSWORD", ""));
                if (script == "createxmlfromenvironment") Export(Local(pos[0]), Local(sw["TemplatePath"]));
                else if (script == "createmigrationtable") Table(Local(pos[0]));
                else if (script == "createenvironmentfromxml") Import(Local(sw["xml"]));
                else { Console.Error.WriteLine("Input Error: Can not find script file \"" + args.FirstOrDefault() + "\"."); return 1; }
                return 0;
            }
            catch (Exception e) { Console.Error.WriteLine(script + ": " + e.Message); return 1; }
            finally { if (ldap != null && ldap.Connected) ldap.Disconnect(); }
        }

        static string Env(string n, string d) { string v = Environment.GetEnvironmentVariable(n); return string.IsNullOrEmpty(v) ? d : v; }
        static string Local(string p) => Path.GetFullPath(p.Replace('\\', '/'));
        static XAttribute A(string n, object v) => new XAttribute(n, v ?? "");
        static string V(XElement e, string n) => (string)e.Attribute(n) ?? "";
        static string Rel(string d) => d.EndsWith("," + dn, StringComparison.OrdinalIgnoreCase) ? d.Substring(0, d.Length - dn.Length - 1) : "";
        static string Abs(string r) => r == "" ? dn : r + "," + dn;
        static string S(LdapEntry e, string a) => e?.getAttribute(a)?.StringValue;
        static string Sid(LdapEntry e) => new SecurityIdentifier((byte[])(Array)e.getAttribute("objectSid").ByteValue, 0).Value;
        static string Esc(string v) => Regex.Replace(v, @"[*()\\\0]", m => "\\" + ((int)m.Value[0]).ToString("x2"));
        static string Name(GPMTrustee t) => t.TrusteeDomain == "" ? t.TrusteeName : t.TrusteeDomain + "\\" + t.TrusteeName;

        static List<LdapEntry> Find(string b, int scope, string f, params string[] attrs)
        {
            var l = new List<LdapEntry>();
            try
            {
                LdapSearchResults r = ldap.Search(b, scope, f, attrs, false, new LdapSearchConstraints { MaxResults = 0, ReferralFollowing = false });
                while (r.hasMore()) try { l.Add(r.next()); } catch (LdapReferralException) { }
            }
            catch (LdapException e) when (e.ResultCode == LdapException.NO_SUCH_OBJECT) { }
            return l;
        }

        static void Add(string entry, params string[] av)
        {
            var set = new LdapAttributeSet();
            for (int i = 0; i < av.Length; i += 2) if (av[i + 1] != "") set.Add(new LdapAttribute(av[i], av[i + 1]));
            ldap.Add(new LdapEntry(entry, set));
        }

        static void Export(string file, string tpl)
        {
            var x = new XElement("Environment", A("Domain", dom.Domain), A("TemplatePath", tpl));
            var sids = new HashSet<string>();
            foreach (GPMSOM s in dom.SearchSOMs(null))
            {
                if (s.Type == 0) continue;
                if (s.Type == 2) x.Add(new XElement("OU", A("DN", Rel(s.Path)), A("Blocked", s.GPOInheritanceBlocked)));
                foreach (GPMGPOLink l in s.GetGPOLinks())
                    x.Add(new XElement("Link", A("SOM", Rel(s.Path)), A("GPO", l.GPOID), A("Order", l.SOMLinkOrder), A("Enabled", l.Enabled), A("Enforced", l.Enforced)));
            }
            foreach (GPMGPO g in dom.SearchGPOs(null))
                try { x.Add(Gpo(g, tpl, file, sids)); }
                catch (COMException e) { Console.WriteLine("Skipped GPO " + g.DisplayName + ": " + e.Message); }
            foreach (LdapEntry e in Find(dn, LdapConnection.SCOPE_SUB, "(objectClass=group)", "sAMAccountName", "groupType", "objectSid"))
                if (sw.ContainsKey("IncludeAllGroups") || sids.Contains(Sid(e)))
                    x.Add(new XElement("Group", A("DN", Rel(e.DN)), A("Name", S(e, "sAMAccountName")), A("Type", S(e, "groupType")), A("Sid", Sid(e))));
            if (sw.ContainsKey("IncludeUsers"))
                foreach (LdapEntry e in Find(dn, LdapConnection.SCOPE_SUB, "(&(objectCategory=person)(objectClass=user))", "sAMAccountName", "objectSid"))
                    x.Add(new XElement("User", A("DN", Rel(e.DN)), A("Name", S(e, "sAMAccountName")), A("Sid", Sid(e))));
            new XDocument(x).Save(file);
            Console.WriteLine("Wrote " + file);
        }

        static XElement Gpo(GPMGPO g, string tpl, string file, HashSet<string> sids)
        {
            object p = null, c = null;
            var b = (GPMBackup)g.Backup(tpl, "Migration data " + Path.GetFileName(file), ref p, ref c).Result;
            var ge = new XElement("GPO", A("ID", g.ID), A("Name", g.DisplayName), A("Backup", b.ID), A("UserEnabled", g.IsUserEnabled()), A("ComputerEnabled", g.IsComputerEnabled()));
            GPMWMIFilter w = g.GetWMIFilter();
            if (w != null)
                ge.Add(new XElement("WMIFilter", A("Name", w.Name), A("Description", w.Description), A("Query", S(Find("CN=SOM,CN=WMIPolicy,CN=System," + dn,
                    LdapConnection.SCOPE_ONE, "(msWMI-ID=" + Regex.Match(w.Path, @"\{[^}]+\}").Value + ")", "msWMI-Parm2").FirstOrDefault(), "msWMI-Parm2"))));
            if (!sw.ContainsKey("ExcludePermissions"))
                foreach (GPMPermission m in g.GetSecurityInfo().Cast<GPMPermission>().Where(m => !m.Inherited))
                {
                    ge.Add(new XElement("Permission", A("Trustee", Name(m.Trustee)), A("Sid", m.Trustee.TrusteeSid), A("Type", m.Permission), A("Inheritable", m.Inheritable)));
                    sids.Add(m.Trustee.TrusteeSid);
                }
            return ge;
        }

        static void Table(string file)
        {
            if (File.Exists(file) && !sw.ContainsKey("Overwrite")) throw new IOException("The file " + file + " exists; use /Overwrite");
            var found = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string tmp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gpmc-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                foreach (GPMGPO g in dom.SearchGPOs(null))
                    try { Scan(g, tmp, found); }
                    catch (COMException e) { Console.WriteLine("Skipped GPO " + g.DisplayName + ": " + e.Message); }
            }
            finally { Directory.Delete(tmp, true); }
            new XDocument(new XElement(Mt + "MigrationTable", found.Select(e => new XElement(Mt + "Mapping", new XElement(Mt + "Type", e.Value), new XElement(Mt + "Source", e.Key))))).Save(file);
            Console.WriteLine("Wrote " + file + " (" + found.Count + " entries)");
        }

        // The domain principals (GPO permissions, SIDs in the settings) and UNC paths of one GPO.
        static void Scan(GPMGPO g, string tmp, SortedDictionary<string, string> found)
        {
            var ts = g.GetSecurityInfo().Cast<GPMPermission>().Select(m => m.Trustee).ToList();
            object p = null, c = null;
            var b = (GPMBackup)g.Backup(tmp, "", ref p, ref c).Result;
            foreach (string f in Directory.GetFiles(Path.Combine(tmp, b.ID, "DomainSysvol"), "*", SearchOption.AllDirectories))
            {
                byte[] bytes = File.ReadAllBytes(f);
                string t = Encoding.Unicode.GetString(bytes) + "\0" + Latin1.GetString(bytes);
                foreach (Match u in Regex.Matches(t, @"\\\\[\w.$-]+\\[^\0\r\n""',;=]*")) found[u.Value.TrimEnd()] = "UNCPath";
                foreach (Match s in Regex.Matches(t, @"S-1-5-21(-\d+)+")) ts.Add(Gpm.CreatePermission(s.Value, GPMPermissionType.permGPORead, false).Trustee);
            }
            foreach (GPMTrustee t in ts.Where(t => t.TrusteeSid.StartsWith("S-1-5-21-")))
                found[t.TrusteeType == 8 ? t.TrusteeSid : t.TrusteeName + "@" + dom.Domain] = t.TrusteeType == 1 ? "User" : t.TrusteeType == 9 ? "Computer" : t.TrusteeType != 2 ? "Unknown"
                    : int.TryParse(S(Find(dn, LdapConnection.SCOPE_SUB, "(sAMAccountName=" + Esc(t.TrusteeName) + ")", "groupType").FirstOrDefault(), "groupType"), out int gt)
                    && (gt & 8) != 0 ? "UniversalGroup" : (gt & 4) != 0 ? "LocalGroup" : "GlobalGroup";
        }

        static void Import(string file)
        {
            XElement x = XDocument.Load(file).Root;
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (sw.TryGetValue("MigrationTable", out string table))
                foreach (XElement m in XDocument.Load(Local(table)).Root.Elements(Mt + "Mapping"))
                {
                    string s = (string)m.Element(Mt + "Source"), d = m.Element(Mt + "DestinationByRelativeName") != null ? Regex.Replace(s, "@.*$", "@" + dom.Domain) : (string)m.Element(Mt + "Destination");
                    if (!string.IsNullOrEmpty(d)) map[s] = d;
                }
            foreach (XElement o in x.Elements("OU").OrderBy(o => V(o, "DN").Split(',').Length))
                if (!Find(Abs(V(o, "DN")), LdapConnection.SCOPE_BASE, "(objectClass=*)", "1.1").Any())
                {
                    Add(Abs(V(o, "DN")), "objectClass", "organizationalUnit");
                    if ((bool)o.Attribute("Blocked")) dom.GetSOM(Abs(V(o, "DN"))).GPOInheritanceBlocked = true;
                    Console.WriteLine("Created OU " + Abs(V(o, "DN")));
                }
            foreach (XElement gr in x.Elements("Group").Where(gr => !Find(dn, LdapConnection.SCOPE_SUB, "(sAMAccountName=" + Esc(V(gr, "Name")) + ")", "1.1").Any()))
                try { Add(Abs(V(gr, "DN")), "objectClass", "group", "sAMAccountName", V(gr, "Name"), "groupType", V(gr, "Type")); Console.WriteLine("Created group " + V(gr, "Name")); }
                catch (LdapException e) { Console.WriteLine("Group " + V(gr, "Name") + " not created: " + e.Message); }
            var made = new Dictionary<string, GPMGPO>(StringComparer.OrdinalIgnoreCase);
            GPMBackupDir backups = Gpm.GetBackupDir(Path.GetDirectoryName(file));
            foreach (XElement ge in x.Elements("GPO"))
            {
                GPMSearchCriteria crit = Gpm.CreateSearchCriteria();
                crit.Add(GPMSearchProperty.gpoDisplayName, GPMSearchOperation.opEquals, V(ge, "Name"));
                if (dom.SearchGPOs(crit).Count > 0) { Console.WriteLine("Skipped GPO " + V(ge, "Name") + ": a GPO of that name exists"); continue; }
                GPMGPO g = dom.CreateGPO();
                g.DisplayName = V(ge, "Name");
                if (!sw.ContainsKey("ExcludeSettings")) Settings(g, backups.GetBackup(V(ge, "Backup")), map);
                if (!(bool)ge.Attribute("UserEnabled")) g.SetUserEnabled(false);
                if (!(bool)ge.Attribute("ComputerEnabled")) g.SetComputerEnabled(false);
                if (ge.Element("WMIFilter") != null) g.SetWMIFilter(dom.GetWMIFilter(Wmi(ge.Element("WMIFilter"))));
                if (!sw.ContainsKey("ExcludePermissions") && ge.Elements("Permission").Any()) Permissions(g, ge, map, V(x, "Domain"));
                made[V(ge, "ID")] = g;
                Console.WriteLine("Created GPO " + g.DisplayName + " " + g.ID);
            }
            foreach (XElement l in x.Elements("Link").OrderBy(l => (int)l.Attribute("Order")))
                if (made.TryGetValue(V(l, "GPO"), out GPMGPO g))
                {
                    GPMGPOLink k = dom.GetSOM(Abs(V(l, "SOM"))).CreateGPOLink((int)l.Attribute("Order"), g);
                    if (!(bool)l.Attribute("Enabled")) k.Enabled = false;
                    if ((bool)l.Attribute("Enforced")) k.Enforced = true;
                    Console.WriteLine("Linked " + g.DisplayName + " to " + Abs(V(l, "SOM")));
                }
        }

        // Imports the backup's settings; UNC paths the migration table maps are replaced in a copy first (binary .pol files stay as they are).
        static void Settings(GPMGPO g, GPMBackup b, Dictionary<string, string> map)
        {
            var unc = map.Where(m => m.Key.StartsWith("\\\\")).ToList();
            string tmp = Path.Combine(Path.GetTempPath(), "gpmc-" + Guid.NewGuid().ToString("N"));
            try
            {
                if (unc.Count > 0)
                {
                    Copy(Path.Combine(b.BackupDir, b.ID), Path.Combine(tmp, b.ID));
                    foreach (string f in Directory.GetFiles(Path.Combine(tmp, b.ID, "DomainSysvol"), "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".pol", StringComparison.OrdinalIgnoreCase)))
                    {
                        string s = Latin1.GetString(File.ReadAllBytes(f)), o = s;
                        foreach (var m in unc)
                            foreach (Encoding e in new[] { Encoding.UTF8, Encoding.Unicode })
                                s = Regex.Replace(s, Regex.Escape(Latin1.GetString(e.GetBytes(m.Key))), Latin1.GetString(e.GetBytes(m.Value)).Replace("$", "$$"), RegexOptions.IgnoreCase);
                        if (s != o) File.WriteAllBytes(f, Latin1.GetBytes(s));
                    }
                    b = Gpm.GetBackupDir(tmp).GetBackup(b.ID);
                }
                object t = null, p = null;
                // No migration table reaches Import here, because t stays null. Principals inside
                // the settings therefore keep their source values, whereas GPMC's Import, given a
                // table, maps them as well as UNC paths.
                g.Import(0, b, ref t, ref p, out _);
            }
            finally { if (Directory.Exists(tmp)) Directory.Delete(tmp, true); }
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        static string Wmi(XElement w)
        {
            string som = "CN=SOM,CN=WMIPolicy,CN=System," + dn;
            string id = S(Find(som, LdapConnection.SCOPE_ONE, "(msWMI-Name=" + Esc(V(w, "Name")) + ")", "msWMI-ID").FirstOrDefault(), "msWMI-ID");
            if (id == null)
            {
                string now = DateTime.UtcNow.ToString("yyyyMMddHHmmss.ffffff") + "-000";
                id = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
                Add("CN=" + id + "," + som, "objectClass", "msWMI-Som", "msWMI-Name", V(w, "Name"), "msWMI-Parm1", V(w, "Description"), "msWMI-Parm2", V(w, "Query"), "msWMI-ID", id,
                    "msWMI-Author", Env("GPOADMIN_USER", "Administrator") + "@" + dom.Domain, "msWMI-CreationDate", now, "msWMI-ChangeDate", now, "showInAdvancedViewOnly", "TRUE");
                Console.WriteLine("Created WMI filter " + V(w, "Name"));
            }
            return "[" + dom.Domain + ";" + id + ";0]";
        }

        // The exported permissions (trustees mapped by the migration table) replace the new GPO's own.
        static void Permissions(GPMGPO g, XElement ge, Dictionary<string, string> map, string source)
        {
            var want = new List<GPMPermission>();
            foreach (XElement pe in ge.Elements("Permission"))
            {
                string t = V(pe, "Trustee");
                var type = (GPMPermissionType)Enum.Parse(typeof(GPMPermissionType), V(pe, "Type"));
                if (map.TryGetValue(t.Substring(t.LastIndexOf('\\') + 1) + "@" + source, out string d)) t = d;
                if (type != GPMPermissionType.permGPOCustom)
                    try { want.Add(Gpm.CreatePermission(t, type, (bool)pe.Attribute("Inheritable"))); }
                    catch (COMException e) { Console.WriteLine("Permission of " + t + " on " + g.DisplayName + " skipped: " + e.Message); }
            }
            GPMSecurityInfo si = g.GetSecurityInfo();
            foreach (GPMPermission m in si.Cast<GPMPermission>().ToList())
                if (!m.Inherited && m.Permission != GPMPermissionType.permGPOCustom && !want.Any(w => w.Trustee.TrusteeSid == m.Trustee.TrusteeSid && w.Permission == m.Permission)) si.Remove(m);
            foreach (GPMPermission w in want) si.Add(w);
            g.SetSecurityInfo(si);
        }
    }
}
