// Stands in for GPMC's GPMDomain and GPMGPO: groupPolicyContainer objects under CN=Policies,CN=System and their SYSVOL folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Novell.Directory.Ldap;

namespace GPMGMTLib
{
    public interface IGPMDomain
    {
        GPMGPO CreateGPO();
        GPMGPO GetGPO(string bstrGuid);
        GPMGPOCollection SearchGPOs(IGPMSearchCriteria pIGPMSearchCriteria);
        GPMResult RestoreGPO(IGPMBackup pIGPMBackup, int lDCFlags, ref object pvarGPMProgress, ref object pvarGPMCancel);
        GPMSOM GetSOM(string bstrPath);
        GPMSOMCollection SearchSOMs(IGPMSearchCriteria pIGPMSearchCriteria);
    }

    public class GPMDomain : IGPMDomain
    {
        internal readonly Dir D;
        internal GPMDomain(Dir d) { D = d; }
        internal string PoliciesDN => "CN=Policies,CN=System," + D.DN;
        public string Domain => D.Domain;

        public GPMGPO CreateGPO() => Create("{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}");

        internal GPMGPO Create(string id)
        {
            string dn = "CN=" + id + "," + PoliciesDN, sys = "\\\\" + D.Domain + "\\SysVol\\" + D.Domain + "\\Policies\\" + id;
            try
            {
                D.Add(dn, ("objectClass", "groupPolicyContainer"), ("displayName", "New Group Policy Object"), ("gPCFileSysPath", sys),
                    ("versionNumber", "0"), ("flags", "0"), ("gPCFunctionalityVersion", "2"));
                D.Add("CN=User," + dn, ("objectClass", "container"));
                D.Add("CN=Machine," + dn, ("objectClass", "container"));
                var gpt = Dir.Local(sys);
                Directory.CreateDirectory(Path.Combine(gpt, "Machine"));
                Directory.CreateDirectory(Path.Combine(gpt, "User"));
                File.WriteAllText(Path.Combine(gpt, "GPT.INI"), "[General]\r\nVersion=0\r\ndisplayName=New Group Policy Object\r\n");
            }
            catch (Exception e) { throw Dir.Fail("The GPO could not be created", e); }
            return GetGPO(id);
        }

        public GPMGPO GetGPO(string bstrGuid)
        {
            var e = D.Read("CN={" + (bstrGuid ?? "").Trim('{', '}') + "}," + PoliciesDN, GPMGPO.Attrs);
            if (e == null) throw Dir.Fail("The GPO " + bstrGuid + " was not found in the domain " + D.Domain);
            return new GPMGPO(this, e);
        }

        public GPMGPOCollection SearchGPOs(IGPMSearchCriteria pIGPMSearchCriteria)
        {
            var f = new StringBuilder("(&(objectClass=groupPolicyContainer)");
            // Only gpoID and gpoDisplayName are accepted, and any other property throws, whereas
            // GPMC also searches GPOs by properties such as permissions, client-side extensions
            // and WMI filter.
            foreach (var (p, op, v) in GPMSearchCriteria.Of(pIGPMSearchCriteria).Items)
            {
                string s = v as string, term;
                if (p == GPMSearchProperty.gpoID) term = s == null ? "(!(objectClass=*))" : "(name={" + Dir.Esc(s.Trim().Trim('{', '}')) + "})";
                else if (p == GPMSearchProperty.gpoDisplayName)
                    term = op == GPMSearchOperation.opContains || op == GPMSearchOperation.opNotContains ? "(displayName=*" + Dir.Esc(s) + "*)" : "(displayName=" + Dir.Esc(s) + ")";
                else throw Dir.Fail("The search property " + p + " is not supported for GPOs");
                f.Append(op == GPMSearchOperation.opNotContains ? "(!" + term + ")" : term);
            }
            f.Append(")");
            return new GPMGPOCollection(D.Search(PoliciesDN, LdapConnection.SCOPE_ONE, f.ToString(), GPMGPO.Attrs)
                .Select(e => new GPMGPO(this, e)).OrderBy(g => g.DisplayName, StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The DC flags, progress and cancel arguments are ignored, so the restore always runs
        /// synchronously, whereas GPMC runs it asynchronously when a progress object is passed.
        /// </summary>
        public GPMResult RestoreGPO(IGPMBackup pIGPMBackup, int lDCFlags, ref object pvarGPMProgress, ref object pvarGPMCancel)
        {
            try { return new GPMResult(Backups.Restore(this, (GPMBackup)pIGPMBackup)); }
            catch (Exception e) { throw Dir.Fail("The GPO could not be restored", e); }
        }

        internal string SomDN(string path)
        {
            path = (path ?? "").Trim();
            if (path.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(7);
                int s = path.IndexOf('/');
                if (s >= 0 && path.Substring(0, s).IndexOf('=') < 0) path = path.Substring(s + 1);
            }
            return path == "" ? D.DN : path;
        }

        public GPMSOM GetSOM(string bstrPath)
        {
            string dn = SomDN(bstrPath);
            var e = D.Read(dn, GPMSOM.Attrs);
            if (e == null) throw Dir.Fail("The scope of management " + bstrPath + " was not found");
            return new GPMSOM(this, e);
        }

        public GPMSOMCollection SearchSOMs(IGPMSearchCriteria pIGPMSearchCriteria)
        {
            string f = "(|(objectClass=domainDNS)(objectClass=organizationalUnit)(objectClass=site))";
            string guid = null;
            foreach (var (p, op, v) in GPMSearchCriteria.Of(pIGPMSearchCriteria).Items)
            {
                if (p != GPMSearchProperty.somLinks) throw Dir.Fail("The search property " + p + " is not supported for SOMs");
                guid = v is IGPMGPO g ? g.ID : "{" + (v as string ?? "").Trim('{', '}') + "}";
                f = "(&" + f + "(gPLink=*" + Dir.Esc(guid) + "*))";
            }
            var list = D.Search(D.DN, LdapConnection.SCOPE_SUB, f, GPMSOM.Attrs).Concat(D.Search("CN=Sites,CN=Configuration," + D.DN, LdapConnection.SCOPE_SUB, f, GPMSOM.Attrs));
            return new GPMSOMCollection(list.Select(e => new GPMSOM(this, e)).Where(s => guid == null || s.Links().Any(l => l.GPOID == guid.ToUpperInvariant())));
        }

        public GPMWMIFilter GetWMIFilter(string bstrPath)
        {
            string id = (bstrPath ?? "").Split(';').FirstOrDefault(x => x.Trim('[', ']').StartsWith("{"))?.Trim('[', ']') ?? bstrPath;
            var e = D.Read("CN=" + id + ",CN=SOM,CN=WMIPolicy,CN=System," + D.DN, "msWMI-Name", "msWMI-Parm1");
            if (e == null) throw Dir.Fail("The WMI filter " + bstrPath + " was not found");
            return new GPMWMIFilter("MSFT_SomFilter.ID=\"" + id + "\",Domain=\"" + D.Domain + "\"", Dir.Str(e, "msWMI-Name"), Dir.Str(e, "msWMI-Parm1"));
        }
    }

    public interface IGPMGPO
    {
        string DisplayName { get; set; }
        string Path { get; }
        string ID { get; }
        DateTime CreationTime { get; }
        int UserDSVersionNumber { get; }
        int ComputerDSVersionNumber { get; }
        int UserSysvolVersionNumber { get; }
        int ComputerSysvolVersionNumber { get; }
        bool IsUserEnabled();
        bool IsComputerEnabled();
        void SetUserEnabled(bool vbEnabled);
        void SetComputerEnabled(bool vbEnabled);
        GPMWMIFilter GetWMIFilter();
        GPMSecurityInfo GetSecurityInfo();
        void SetSecurityInfo(IGPMSecurityInfo pSecurityInfo);
        object GetSecurityDescriptor(int lFlags);
        void Delete();
        GPMResult Backup(string bstrBackupDir, string bstrComment, ref object pvarGPMProgress, ref object pvarGPMCancel);
        GPMResult GenerateReport(GPMReportType gpmReportType, ref object pvarGPMProgress, ref object pvarGPMCancel);
        GPMResult GenerateReportToFile(GPMReportType gpmReportType, string bstrTargetFilePath);
    }

    public class GPMGPO : IGPMGPO
    {
        internal static readonly string[] Attrs = { "cn", "displayName", "gPCFileSysPath", "versionNumber", "flags", "whenCreated", "whenChanged",
            "gPCWQLFilter", "gPCMachineExtensionNames", "gPCUserExtensionNames" };
        internal readonly GPMDomain Dom;
        internal Dir D => Dom.D;
        internal LdapEntry E;
        internal GPMGPO(GPMDomain dom, LdapEntry e) { Dom = dom; E = e; }

        internal string A(string a) => Dir.Str(E, a);
        void Reload() => E = D.Read(E.DN, Attrs) ?? throw Dir.Fail("The GPO " + ID + " no longer exists");
        internal void Write(string attr, string value) { D.Set(E.DN, attr, value); Reload(); }

        public string ID => "{" + (A("cn") ?? "").Trim('{', '}').ToUpperInvariant() + "}";
        public string Path => E.DN;
        public string DomainName => D.Domain;
        public string DisplayName
        {
            get => A("displayName") ?? "";
            set
            {
                try { Write("displayName", value); if (Directory.Exists(Gpt)) Dir.SetGptVersion(Gpt, Dir.GptVersion(Gpt), value); }
                catch (Exception e) { throw Dir.Fail("The GPO could not be renamed", e); }
            }
        }
        public DateTime CreationTime => Dir.Time(A("whenCreated"));
        internal DateTime ModificationTime => Dir.Time(A("whenChanged"));
        internal int Version => Dir.Int(E, "versionNumber");
        internal int Flags => Dir.Int(E, "flags");
        internal string Gpt => Dir.Local(A("gPCFileSysPath") ?? "\\\\" + D.Domain + "\\SysVol\\" + D.Domain + "\\Policies\\" + ID);
        public int UserDSVersionNumber => Version >> 16;
        public int ComputerDSVersionNumber => Version & 0xFFFF;
        public int UserSysvolVersionNumber => Dir.GptVersion(Gpt) >> 16;
        public int ComputerSysvolVersionNumber => Dir.GptVersion(Gpt) & 0xFFFF;
        public bool IsUserEnabled() => (Flags & 1) == 0;
        public bool IsComputerEnabled() => (Flags & 2) == 0;
        public void SetUserEnabled(bool vbEnabled) => Write("flags", (vbEnabled ? Flags & ~1 : Flags | 1).ToString());
        public void SetComputerEnabled(bool vbEnabled) => Write("flags", (vbEnabled ? Flags & ~2 : Flags | 2).ToString());

        internal void SetVersion(int user, int computer)
        {
            int v = (user << 16) | (computer & 0xFFFF);
            Write("versionNumber", v.ToString());
            Dir.SetGptVersion(Gpt, v, A("displayName"));
        }

        public GPMWMIFilter GetWMIFilter()
        {
            var q = A("gPCWQLFilter");
            return string.IsNullOrEmpty(q) ? null : Dom.GetWMIFilter(q);
        }
        public void SetWMIFilter(IGPMWMIFilter pIGPMWMIFilter)
        {
            string id = pIGPMWMIFilter?.Path?.Split('"').FirstOrDefault(x => x.StartsWith("{"));
            Write("gPCWQLFilter", id == null ? null : "[" + D.Domain + ";" + id + ";0]");
        }

        public GPMSecurityInfo GetSecurityInfo() => GPMSecurityInfo.Load(D, false, E.DN);
        public void SetSecurityInfo(IGPMSecurityInfo pSecurityInfo) => ((GPMSecurityInfo)pSecurityInfo).Save(D, false, E.DN);
        /// <summary>
        /// Only the Owner of the returned descriptor is filled in, and lFlags is ignored, whereas
        /// GPMC returns a full ADSI security descriptor, including the DACL, according to the
        /// flags.
        /// </summary>
        public object GetSecurityDescriptor(int lFlags)
        {
            var sd = D.ReadSD(E.DN);
            return new ActiveDs.SecurityDescriptor { Owner = sd.Owner == null ? "" : D.SidName(sd.Owner.Value)[1] };
        }

        public void Delete()
        {
            try
            {
                string gpt = Gpt;
                D.DeleteTree(E.DN);
                if (Directory.Exists(gpt)) Directory.Delete(gpt, true);
            }
            catch (Exception e) { throw Dir.Fail("The GPO " + ID + " could not be deleted", e); }
        }

        /// <summary>
        /// The progress and cancel arguments are ignored and the backup always completes before
        /// returning, whereas GPMC makes the call asynchronous when a progress object is given.
        /// </summary>
        public GPMResult Backup(string bstrBackupDir, string bstrComment, ref object pvarGPMProgress, ref object pvarGPMCancel)
        {
            try { return new GPMResult(Backups.Create(this, bstrBackupDir, bstrComment)); }
            catch (Exception e) { throw Dir.Fail("The GPO " + ID + " could not be backed up", e); }
        }

        /// <summary>
        /// The flags and migration table are ignored, so no trustees or paths are mapped during the
        /// import, whereas GPMC applies a migration table when one is supplied.
        /// </summary>
        public GPMResult Import(int lFlags, IGPMBackup pIGPMBackup, ref object pvarMigrationTable, ref object pvarGPMProgress, out object pvarGPMCancel)
        {
            pvarGPMCancel = null;
            try { Backups.Import(this, (GPMBackup)pIGPMBackup); return new GPMResult(this); }
            catch (Exception e) { throw Dir.Fail("The settings could not be imported into " + ID, e); }
        }

        /// <summary>
        /// The progress and cancel arguments are ignored and the report is always built
        /// synchronously, whereas GPMC generates it asynchronously when a progress object is
        /// passed.
        /// </summary>
        public GPMResult GenerateReport(GPMReportType gpmReportType, ref object pvarGPMProgress, ref object pvarGPMCancel)
        {
            try { return new GPMResult(Report.Build(Report.State.Of(this), gpmReportType)); }
            catch (Exception e) { throw Dir.Fail("The report for " + ID + " could not be generated", e); }
        }

        public GPMResult GenerateReportToFile(GPMReportType gpmReportType, string bstrTargetFilePath)
        {
            object p = null, c = null;
            var r = GenerateReport(gpmReportType, ref p, ref c);
            try { File.WriteAllText(Dir.Local(bstrTargetFilePath), (string)r.Result, Encoding.Unicode); }
            catch (Exception e) { throw Dir.Fail("The report could not be written to " + bstrTargetFilePath, e); }
            return new GPMResult(null);
        }

        // GPO comment: kept where GPMC keeps it, in GPO.cmt at the root of the GPO's SYSVOL folder.
        internal string Comment
        {
            get { var f = Dir.Sub(Gpt, "GPO.cmt"); return File.Exists(f) ? File.ReadAllText(f).TrimEnd('\0', '\r', '\n') : ""; }
            set
            {
                try { File.WriteAllText(Dir.Sub(Gpt, "GPO.cmt"), value ?? "", Encoding.Unicode); }
                catch (Exception e) { throw Dir.Fail("The comment of " + ID + " could not be saved", e); }
            }
        }
    }
}
