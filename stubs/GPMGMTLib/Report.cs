// Stands in for GPMC's XML/HTML GPO reports: built from the GPO's directory attributes and its SYSVOL settings files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.AccessControl;
using System.Text;
using System.Xml.Linq;

namespace GPMGMTLib
{
    internal static class Report
    {
        internal class State
        {
            public string Id, Name, Domain, Comment = "", WmiName = "", Gpt, Owner = "";
            public DateTime Created, Modified;
            public int UserDS, CompDS, UserSys, CompSys;
            public bool UserOn = true, CompOn = true;
            public List<(string name, string path, bool enabled, bool enforced)> Links = new List<(string, string, bool, bool)>();
            public List<GPMPermission> Security = new List<GPMPermission>();

            public static State Of(GPMGPO g)
            {
                var s = new State { Id = g.ID, Name = g.DisplayName, Domain = g.DomainName, Created = g.CreationTime, Modified = g.ModificationTime,
                    UserDS = g.UserDSVersionNumber, CompDS = g.ComputerDSVersionNumber, UserSys = g.UserSysvolVersionNumber, CompSys = g.ComputerSysvolVersionNumber,
                    UserOn = g.IsUserEnabled(), CompOn = g.IsComputerEnabled(), Gpt = g.Gpt, Comment = g.Comment };
                try { s.WmiName = g.GetWMIFilter()?.Name ?? ""; } catch (Exception) { }
                var c = new GPMSearchCriteria(); c.Add(GPMSearchProperty.somLinks, GPMSearchOperation.opContains, g);
                foreach (GPMSOM som in g.Dom.SearchSOMs(c))
                    foreach (var l in som.Links().Where(l => l.GPOID == g.ID)) s.Links.Add((som.Name, som.Path, l.Enabled, l.Enforced));
                s.Security = GPMSecurityInfo.Load(g.D, false, g.Path).Cast<GPMPermission>().ToList();
                s.Owner = ((ActiveDs.SecurityDescriptor)g.GetSecurityDescriptor(1)).Owner;
                return s;
            }

            public static State Of(GPMBackup b)
            {
                int.TryParse(b.C("UserVersionNumber"), out var u); int.TryParse(b.C("MachineVersionNumber"), out var c); int.TryParse(b.C("Options"), out var f);
                int gv = Dir.GptVersion(b.Gpt);
                DateTime.TryParse(b.C("CreatedTime"), out var cr); DateTime.TryParse(b.C("ModifiedTime"), out var md);
                var s = new State { Id = b.GPOID, Name = b.GPODisplayName, Domain = b.GPODomain, Created = cr, Modified = md, UserDS = u, CompDS = c,
                    UserSys = gv >> 16, CompSys = gv & 0xFFFF, UserOn = (f & 1) == 0, CompOn = (f & 2) == 0, Gpt = b.Gpt, WmiName = b.C("WMIFilterName") };
                var cmt = Dir.Sub(b.Gpt, "GPO.cmt");
                if (File.Exists(cmt)) s.Comment = File.ReadAllText(cmt).TrimEnd('\0', '\r', '\n');
                try
                {
                    var d = Dir.Get(b.GPODomain, null);
                    var sd = new RawSecurityDescriptor(Convert.FromBase64String(b.C("SecurityDescriptorBinary")), 0);
                    s.Security = GPMSecurityInfo.Load(d, false, "", sd).Cast<GPMPermission>().ToList();
                    s.Owner = sd.Owner == null ? "" : d.SidName(sd.Owner.Value)[1];
                }
                catch (Exception) { }
                try
                {
                    foreach (var l in XDocument.Load(Dir.Sub(b.Folder, "gpreport.xml")).Root.Elements("LinksTo"))
                        s.Links.Add(((string)l.Element("SOMName"), (string)l.Element("SOMPath"), (string)l.Element("Enabled") == "true", (string)l.Element("NoOverride") == "true"));
                }
                catch (Exception) { }
                return s;
            }
        }

        // (extension, category, setting name, value) for one side (Machine or User) of a GPO folder
        internal static List<(string ext, string cat, string name, string value)> Settings(string gpt, string side)
        {
            var r = new List<(string, string, string, string)>();
            string dir = gpt == null ? null : Dir.Sub(gpt, side);
            if (dir == null || !Directory.Exists(dir)) return r;
            foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(x => x, StringComparer.OrdinalIgnoreCase))
            {
                string rel = f.Substring(dir.Length).TrimStart('/', '\\'), fn = Path.GetFileName(f).ToLowerInvariant();
                try
                {
                    // Registry.pol entries come out as their raw key path, value name and data,
                    // unlike GPMC, which names each setting by the administrative template that
                    // defines it.
                    if (fn == "registry.pol") r.AddRange(Pol(f).Select(x => ("Registry", x.Item1, x.Item2, x.Item3)));
                    else if (fn == "gpttmpl.inf") r.AddRange(Ini(f).Where(x => x.Item1 != "Unicode" && x.Item1 != "Version").Select(x => ("Security", x.Item1, x.Item2, x.Item3)));
                    else if (fn == "scripts.ini" || fn == "psscripts.ini") r.AddRange(Ini(f).Select(x => ("Scripts", x.Item1, x.Item2, x.Item3)));
                    else if (fn.EndsWith(".xml") && rel.StartsWith("Preferences", StringComparison.OrdinalIgnoreCase))
                        r.AddRange(XDocument.Load(f).Root.Descendants().Where(e => e.Attribute("name") != null && e.Attribute("clsid") != null)
                            .Select(e => ("Preferences", Path.GetFileNameWithoutExtension(f), (string)e.Attribute("name"), string.Join(" ", (e.Element("Properties")?.Attributes() ?? Enumerable.Empty<XAttribute>()).Select(a => a.Name + "=" + a.Value)))));
                    else if (fn != "gpt.ini" && fn != "gpo.cmt") r.Add(("Files", Path.GetDirectoryName(rel), Path.GetFileName(rel), new FileInfo(f).Length + " bytes"));
                }
                catch (Exception e) { r.Add(("Files", Path.GetDirectoryName(rel), Path.GetFileName(rel), "unreadable: " + e.Message)); }
            }
            return r;
        }

        static IEnumerable<(string, string, string)> Ini(string f)
        {
            string sec = "";
            foreach (var raw in File.ReadAllLines(f))
            {
                var l = raw.Trim('\0', ' ', '\t', '\uFEFF');
                if (l.StartsWith("[") && l.EndsWith("]")) sec = l.Trim('[', ']');
                else if (l.Length > 0 && !l.StartsWith(";"))
                {
                    int i = l.IndexOf('=');
                    yield return (sec, i < 0 ? l : l.Substring(0, i).Trim(), i < 0 ? "" : l.Substring(i + 1).Trim());
                }
            }
        }

        static IEnumerable<(string, string, string)> Pol(string f)
        {
            var b = File.ReadAllBytes(f);
            int i = 8;
            string S() { var sb = new StringBuilder(); while (i + 1 < b.Length && BitConverter.ToChar(b, i) != '\0') { sb.Append(BitConverter.ToChar(b, i)); i += 2; } i += 2; return sb.ToString(); }
            while (i + 2 <= b.Length)
            {
                if (BitConverter.ToChar(b, i) != '[') { i += 2; continue; }
                i += 2;
                string key = S(); i += 2;
                string val = S(); i += 2;
                int type = BitConverter.ToInt32(b, i); i += 6;
                int size = BitConverter.ToInt32(b, i); i += 6;
                size = Math.Max(0, Math.Min(size, b.Length - i));
                var data = new byte[size]; Array.Copy(b, i, data, 0, size); i += size + 2;
                string v = type == 1 || type == 2 ? Encoding.Unicode.GetString(data).TrimEnd('\0') : type == 4 && size >= 4 ? BitConverter.ToUInt32(data, 0).ToString()
                    : type == 11 && size >= 8 ? BitConverter.ToUInt64(data, 0).ToString() : type == 7 ? string.Join("; ", Encoding.Unicode.GetString(data).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries))
                    : BitConverter.ToString(data);
                yield return (key, val, v);
            }
        }

        static string Perm(GPMPermissionType p) =>
            p == GPMPermissionType.permGPOApply ? "Read (from Security Filtering)" : p == GPMPermissionType.permGPORead ? "Read" : p == GPMPermissionType.permGPOEdit ? "Edit settings"
            : p == GPMPermissionType.permGPOEditSecurityAndDelete ? "Edit settings, delete, modify security" : "Custom";

        internal static string Build(State s, GPMReportType type) => type == GPMReportType.repXML ? Xml(s) : Html(s);

        static XElement Side(string n, State s, string side, int ds, int sys, bool on) => new XElement(n,
            new XElement("VersionDirectory", ds), new XElement("VersionSysvol", sys), new XElement("Enabled", on ? "true" : "false"),
            Settings(s.Gpt, side).GroupBy(x => x.ext).Select(g => new XElement("ExtensionData", new XElement("Name", g.Key),
                new XElement("Extension", g.Select(x => new XElement("Setting", new XElement("Name", x.name), new XElement("Category", x.cat), new XElement("Value", x.value)))))));

        static string Xml(State s)
        {
            // The XML has no namespace on its root and carries only some of the elements of GPMC's
            // report schema, so code that reads GPMC reports by their namespace finds nothing
            // here.
            var x = new XElement("GPO",
                new XElement("Identifier", new XElement("ID", s.Id), new XElement("Domain", s.Domain)),
                new XElement("Name", s.Name), new XElement("IncludeComments", "true"),
                new XElement("CreatedTime", s.Created.ToUniversalTime().ToString("s")), new XElement("ModifiedTime", s.Modified.ToUniversalTime().ToString("s")),
                new XElement("ReadTime", DateTime.UtcNow.ToString("s")), new XElement("Comment", s.Comment), new XElement("FilterName", s.WmiName),
                new XElement("SecurityDescriptor", new XElement("Owner", s.Owner), new XElement("Permissions", s.Security.Select(p => new XElement("TrusteePermissions",
                    new XElement("Trustee", p.Trustee.TrusteeName), new XElement("TrusteeSid", p.Trustee.TrusteeSid), new XElement("Type", p.Permission.ToString()),
                    new XElement("Inherited", p.Inherited ? "true" : "false"))))),
                Side("Computer", s, "Machine", s.CompDS, s.CompSys, s.CompOn), Side("User", s, "User", s.UserDS, s.UserSys, s.UserOn),
                s.Links.Select(l => new XElement("LinksTo", new XElement("SOMName", l.name), new XElement("SOMPath", l.path),
                    new XElement("Enabled", l.enabled ? "true" : "false"), new XElement("NoOverride", l.enforced ? "true" : "false"))));
            return "<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n" + x.ToString();
        }

        static string E(object o) => WebUtility.HtmlEncode(Convert.ToString(o));
        static string Row(params object[] c) => "<tr>" + string.Concat(c.Select(x => "<td>" + E(x) + "</td>")) + "</tr>\r\n";
        static string Table(string head, IEnumerable<string> rows) => "<table><tr>" + string.Concat(head.Split('|').Select(h => "<th>" + E(h) + "</th>")) + "</tr>\r\n" + string.Concat(rows) + "</table>\r\n";

        internal static string SettingsHtml(State s, string title, string side, bool on)
        {
            var sb = new StringBuilder("<h2>" + E(title) + " (" + (on ? "Enabled" : "Disabled") + ")</h2>\r\n");
            var set = Settings(s.Gpt, side);
            if (set.Count == 0) sb.Append("<p>No settings defined.</p>\r\n");
            foreach (var g in set.GroupBy(x => x.ext))
                sb.Append("<h3>" + E(g.Key) + "</h3>\r\n" + Table("Category|Setting|Value", g.Select(x => Row(x.cat, x.name, x.value))));
            return sb.ToString();
        }

        static string Html(State s)
        {
            var sb = new StringBuilder("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-16\"><title>" + E(s.Name) + "</title>\r\n" +
                "<style>body{font-family:Tahoma,sans-serif;font-size:8pt}table{border-collapse:collapse;margin-bottom:8px}td,th{border:1px solid #ccc;padding:2px 6px;text-align:left}h2{background:#e0e0e0;font-size:10pt}h3{font-size:9pt}</style></head><body>\r\n");
            sb.Append("<h1>" + E(s.Name) + "</h1>\r\n<p>Data collected on: " + E(DateTime.Now) + "</p>\r\n<div class=\"gposummary\">\r\n<h2>Details</h2>\r\n");
            sb.Append("<table>" + Row("Domain", s.Domain) + Row("Owner", s.Owner) + Row("Created", s.Created) + Row("Modified", s.Modified)
                + Row("User Revisions", s.UserDS + " (AD), " + s.UserSys + " (SYSVOL)") + Row("Computer Revisions", s.CompDS + " (AD), " + s.CompSys + " (SYSVOL)")
                + Row("Unique ID", s.Id) + Row("GPO Status", s.UserOn && s.CompOn ? "Enabled" : !s.UserOn && !s.CompOn ? "All settings disabled" : s.UserOn ? "Computer configuration settings disabled" : "User configuration settings disabled")
                + Row("Comment", s.Comment) + "</table>\r\n");
            sb.Append("<h2>Links</h2>\r\n" + (s.Links.Count == 0 ? "<p>This GPO is not linked to any site, domain or OU.</p>\r\n"
                : Table("Location|Enforced|Link Status|Path", s.Links.Select(l => Row(l.name, l.enforced ? "Yes" : "No", l.enabled ? "Enabled" : "Disabled", l.path)))));
            sb.Append("<h2>Security Filtering</h2>\r\n" + Table("Name", s.Security.Where(p => p.Permission == GPMPermissionType.permGPOApply).Select(p => Row(p.Trustee.TrusteeName))));
            sb.Append("<h2>Delegation</h2>\r\n" + Table("Name|Allowed Permissions|Inherited", s.Security.Select(p => Row(p.Trustee.TrusteeName, Perm(p.Permission), p.Inherited ? "Yes" : "No"))));
            sb.Append("<h2>WMI Filtering</h2>\r\n<p>" + (s.WmiName == "" ? "None" : E(s.WmiName)) + "</p>\r\n</div>\r\n");
            sb.Append(SettingsHtml(s, "Computer Configuration", "Machine", s.CompOn) + SettingsHtml(s, "User Configuration", "User", s.UserOn));
            return sb.Append("</body></html>").ToString();
        }
    }
}
