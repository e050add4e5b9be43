// Stands in for GPMC's backup, import and restore (GPMBackupDir, GPMBackup, GPMBackupCollection): GPMC-style backup folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Xml;
using System.Xml.Linq;
using Novell.Directory.Ldap;

namespace GPMGMTLib
{
    public interface IGPMBackupDir
    {
        GPMBackup GetBackup(string bstrID);
        GPMBackupCollection SearchBackups(IGPMSearchCriteria pIGPMSearchCriteria);
    }

    public class GPMBackupDir : IGPMBackupDir
    {
        internal GPMBackupDir(string dir) { BackupDirectory = dir; }
        internal string BackupDirectory { get; }

        public GPMBackup GetBackup(string bstrID)
        {
            string f = Dir.Sub(BackupDirectory, "{" + (bstrID ?? "").Trim().Trim('{', '}') + "}");
            if (!File.Exists(Dir.Sub(f, "bkupInfo.xml"))) throw Dir.Fail("The backup " + bstrID + " was not found in " + BackupDirectory);
            return new GPMBackup(f);
        }

        public GPMBackupCollection SearchBackups(IGPMSearchCriteria pIGPMSearchCriteria)
        {
            var all = new List<GPMBackup>();
            foreach (var f in Directory.GetDirectories(BackupDirectory).Where(x => File.Exists(Dir.Sub(x, "bkupInfo.xml"))))
                try { all.Add(new GPMBackup(f)); } catch (XmlException) { }
            IEnumerable<GPMBackup> r = all;
            foreach (var (p, op, v) in GPMSearchCriteria.Of(pIGPMSearchCriteria).Items)
            {
                string s = v as string ?? "";
                bool neg = op == GPMSearchOperation.opNotContains;
                bool contains = op == GPMSearchOperation.opContains || op == GPMSearchOperation.opNotContains;
                Func<string, bool> m = x => neg != (contains ? (x ?? "").IndexOf(s, StringComparison.OrdinalIgnoreCase) >= 0 : string.Equals(x, s, StringComparison.OrdinalIgnoreCase));
                if (p == GPMSearchProperty.gpoID) { s = v == null ? "\0" : "{" + s.Trim().Trim('{', '}') + "}"; r = r.Where(b => m(b.GPOID)).ToList(); }
                else if (p == GPMSearchProperty.gpoDisplayName) r = r.Where(b => m(b.GPODisplayName)).ToList();
                else if (p == GPMSearchProperty.gpmSearchPropertyBackupMostRecent) { if (!(v is bool t) || t) r = r.GroupBy(b => b.GPOID.ToUpperInvariant()).Select(g => g.OrderByDescending(b => b.Timestamp).First()).ToList(); }
                else throw Dir.Fail("The search property " + p + " is not supported for backups");
            }
            return new GPMBackupCollection(r.OrderBy(b => b.Timestamp));
        }
    }

    public interface IGPMBackup
    {
        string ID { get; }
        void Delete();
        GPMResult GenerateReport(GPMReportType gpmReportType, ref object pvarGPMProgress, ref object pvarGPMCancel);
    }

    public class GPMBackup : IGPMBackup
    {
        internal readonly string Folder;
        internal readonly Dictionary<string, string> Core;
        internal GPMBackup(string folder)
        {
            Folder = folder;
            var info = XDocument.Load(Dir.Sub(folder, "bkupInfo.xml")).Root.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
            string I(string k) => info.TryGetValue(k, out var x) ? x : "";
            ID = "{" + Path.GetFileName(folder).Trim('{', '}').ToUpperInvariant() + "}";
            GPOID = I("GPOGuid"); GPODomain = I("GPODomain"); GPODisplayName = I("GPODisplayName"); Comment = I("Comment");
            Timestamp = DateTime.TryParse(I("BackupTime"), null, System.Globalization.DateTimeStyles.RoundtripKind, out var t) ? t.ToLocalTime() : Directory.GetCreationTime(folder);
            var bx = Dir.Sub(folder, "Backup.xml");
            Core = File.Exists(bx) ? XDocument.Load(bx).Descendants("GroupPolicyCoreSettings").Elements().ToDictionary(e => e.Name.LocalName, e => e.Value) : new Dictionary<string, string>();
        }
        public string ID { get; }
        public string GPOID { get; }
        public string GPODomain { get; }
        public string GPODisplayName { get; }
        public DateTime Timestamp { get; }
        public string Comment { get; }
        public string BackupDir => Path.GetDirectoryName(Folder);
        internal string Gpt => Dir.Sub(Dir.Sub(Folder, "DomainSysvol"), "GPO");
        internal string C(string k) => Core.TryGetValue(k, out var v) ? v : "";

        public void Delete()
        {
            try { Directory.Delete(Folder, true); }
            catch (Exception e) { throw Dir.Fail("The backup " + ID + " could not be deleted", e); }
        }

        /// <summary>
        /// The progress and cancel arguments are ignored here and the report is built at once. In
        /// GPMC, passing a progress object makes GenerateReport run asynchronously.
        /// </summary>
        public GPMResult GenerateReport(GPMReportType gpmReportType, ref object pvarGPMProgress, ref object pvarGPMCancel)
        {
            var saved = Dir.Sub(Folder, "gpreport.xml");
            if (gpmReportType == GPMReportType.repXML && File.Exists(saved)) return new GPMResult(File.ReadAllText(saved));
            return new GPMResult(Report.Build(Report.State.Of(this), gpmReportType));
        }
    }

    internal static class Backups
    {
        internal static GPMBackup Create(GPMGPO g, string dir, string comment)
        {
            string root = Dir.Local(dir), id = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
            string folder = Path.Combine(root, id);
            Directory.CreateDirectory(folder);
            if (Directory.Exists(g.Gpt)) Dir.CopyDir(g.Gpt, Path.Combine(folder, "DomainSysvol", "GPO"));
            else Directory.CreateDirectory(Path.Combine(folder, "DomainSysvol", "GPO"));
            var sd = g.D.ReadSD(g.Path);
            var bin = new byte[sd.BinaryLength]; sd.GetBinaryForm(bin, 0);
            string sddl; try { sddl = sd.GetSddlForm(AccessControlSections.Owner | AccessControlSections.Group | AccessControlSections.Access); } catch (Exception) { sddl = ""; }
            var domGuid = Dir.Bytes(g.D.Read(g.D.DN, "objectGUID"), "objectGUID");
            var wmi = g.A("gPCWQLFilter");
            string wmiName = ""; try { wmiName = g.GetWMIFilter()?.Name ?? ""; } catch (Exception) { }
            new XDocument(new XElement("GroupPolicyBackupScheme", new XElement("GroupPolicyObject", new XElement("GroupPolicyCoreSettings",
                new XElement("ID", g.ID), new XElement("Domain", g.D.Domain), new XElement("DisplayName", g.DisplayName),
                new XElement("Options", g.Flags), new XElement("UserVersionNumber", g.UserDSVersionNumber), new XElement("MachineVersionNumber", g.ComputerDSVersionNumber),
                new XElement("MachineExtensionGuids", g.A("gPCMachineExtensionNames") ?? ""), new XElement("UserExtensionGuids", g.A("gPCUserExtensionNames") ?? ""),
                new XElement("WMIFilter", wmi ?? ""), new XElement("WMIFilterName", wmiName), new XElement("CreatedTime", g.CreationTime.ToString("o")),
                new XElement("ModifiedTime", g.ModificationTime.ToString("o")), new XElement("SecurityDescriptor", sddl),
                new XElement("SecurityDescriptorBinary", Convert.ToBase64String(bin)))))).Save(Path.Combine(folder, "Backup.xml"));
            new XDocument(new XElement("BackupInst", new XElement("GPOGuid", g.ID), new XElement("GPODomain", g.D.Domain),
                new XElement("GPODomainGuid", domGuid == null ? "" : new Guid(domGuid).ToString("B").ToUpperInvariant()),
                new XElement("GPODomainController", g.D.Host), new XElement("BackupTime", DateTime.Now.ToString("o")),
                new XElement("ID", id), new XElement("Comment", comment ?? ""), new XElement("GPODisplayName", g.DisplayName))).Save(Path.Combine(folder, "bkupInfo.xml"));
            File.WriteAllText(Path.Combine(folder, "gpreport.xml"), Report.Build(Report.State.Of(g), GPMReportType.repXML), System.Text.Encoding.Unicode);
            return new GPMBackup(folder);
        }

        static void CopySettings(GPMBackup b, GPMGPO g, bool withComment)
        {
            string gpt = g.Gpt, cmt = withComment ? null : g.Comment;
            Directory.CreateDirectory(gpt);
            Dir.ClearDir(gpt, "GPT.INI");
            if (Directory.Exists(b.Gpt)) Dir.CopyDir(b.Gpt, gpt);
            if (!withComment) { if (cmt != "") g.Comment = cmt; else File.Delete(Dir.Sub(gpt, "GPO.cmt")); }
            g.Write("gPCMachineExtensionNames", b.C("MachineExtensionGuids"));
            g.Write("gPCUserExtensionNames", b.C("UserExtensionGuids"));
        }

        internal static void Import(GPMGPO g, GPMBackup b)
        {
            int u = g.UserDSVersionNumber, c = g.ComputerDSVersionNumber;
            CopySettings(b, g, false);
            g.SetVersion(u + 1, c + 1);
        }

        internal static GPMGPO Restore(GPMDomain dom, GPMBackup b)
        {
            if (string.IsNullOrEmpty(b.GPOID)) throw Dir.Fail("The backup " + b.ID + " names no GPO");
            GPMGPO g;
            bool isNew = dom.D.Read("CN=" + b.GPOID + "," + dom.PoliciesDN, "cn") == null;
            g = isNew ? dom.Create(b.GPOID) : dom.GetGPO(b.GPOID);
            int u = g.UserDSVersionNumber, c = g.ComputerDSVersionNumber;
            int.TryParse(b.C("UserVersionNumber"), out var bu); int.TryParse(b.C("MachineVersionNumber"), out var bc);
            g.Write("displayName", b.C("DisplayName") != "" ? b.C("DisplayName") : b.GPODisplayName);
            g.Write("flags", b.C("Options") == "" ? "0" : b.C("Options"));
            g.Write("gPCWQLFilter", b.C("WMIFilter"));
            if (b.C("SecurityDescriptorBinary") != "")
            {
                var sd = new RawSecurityDescriptor(Convert.FromBase64String(b.C("SecurityDescriptorBinary")), 0);
                try { dom.D.WriteSD(g.Path, sd, 7); } catch (Exception) { dom.D.WriteSD(g.Path, sd, 4); }
            }
            CopySettings(b, g, true);
            if (isNew) g.SetVersion(bu, bc); else g.SetVersion(Math.Max(u, bu) + 1, Math.Max(c, bc) + 1);
            return dom.GetGPO(b.GPOID);
        }
    }
}
