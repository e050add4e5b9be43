// Stands in for GPMC's GPMRSOP: resultant set of policy worked out from the directory (gPLink chain, blocking, enforcement, flags, security filtering).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Xml.Linq;
using Novell.Directory.Ldap;

namespace GPMGMTLib
{
    /// <summary>
    /// This interface has only some of the members of GPMC's IGPMRSOP, which also offers Mode,
    /// ReleaseQueryResults, GenerateReportToFile and more planning properties such as the user's
    /// SOM and the site.
    /// </summary>
    public interface IGPMRSOP
    {
        int LoggingFlags { get; set; }
        string LoggingComputer { get; set; }
        string LoggingUser { get; set; }
        int PlanningFlags { get; set; }
        string PlanningComputer { get; set; }
        string PlanningUser { get; set; }
        string PlanningComputerSOM { get; set; }
        string PlanningDomainController { get; set; }
        void CreateQueryResults();
        GPMResult GenerateReport(GPMReportType gpmReportType, ref object pvarGPMProgress, ref object pvarGPMCancel);
    }

    public class GPMRSOP : IGPMRSOP
    {
        internal GPMRSOP(GPMRSOPMode mode) { Mode = mode; }
        internal GPMRSOPMode Mode { get; }
        public int LoggingFlags { get; set; }
        public string LoggingComputer { get; set; }
        public string LoggingUser { get; set; }
        public int PlanningFlags { get; set; }
        public string PlanningComputer { get; set; }
        public string PlanningUser { get; set; }
        public string PlanningComputerSOM { get; set; }
        public string PlanningDomainController { get; set; }

        class Side { public string Who, Som; public List<(GPMGPO gpo, string som)> Applied = new List<(GPMGPO, string)>(); public List<(string name, string reason)> Denied = new List<(string, string)>(); }
        Side comp, user;
        GPMDomain dom;

        public void CreateQueryResults()
        {
            bool plan = Mode == GPMRSOPMode.rsopPlanning;
            int flags = plan ? PlanningFlags : LoggingFlags;
            dom = new GPMDomain(Dir.Get(null, plan ? PlanningDomainController : null));
            string c = plan ? PlanningComputer : LoggingComputer, u = plan ? PlanningUser : LoggingUser;
            comp = string.IsNullOrEmpty(c) || (flags & 0x10000) != 0 && !plan ? null : Eval(c, true, plan ? PlanningComputerSOM : null);
            user = string.IsNullOrEmpty(u) || (flags & 0x20000) != 0 && !plan ? null : Eval(u, false, null);
            if (comp == null && user == null) throw new COMException("Neither a computer nor a user was given for the resultant set of policy");
        }

        /// <summary>
        /// The result is worked out from the directory alone: no local policy, no site-linked GPOs
        /// and no WMI filter evaluation, and logging mode reads nothing from the target machine,
        /// unlike GPMC, which queries that machine's RSoP data through WMI.
        /// </summary>
        Side Eval(string name, bool computer, string somHint)
        {
            var d = dom.D;
            string bare = name.Contains("\\") ? name.Substring(name.LastIndexOf('\\') + 1) : name;
            var e = d.Search(d.DN, LdapConnection.SCOPE_SUB, computer ? "(&(objectClass=computer)(|(sAMAccountName=" + Dir.Esc(bare.TrimEnd('$')) + "$)(cn=" + Dir.Esc(bare) + ")))"
                : "(&(objectClass=user)(!(objectClass=computer))(sAMAccountName=" + Dir.Esc(bare) + "))", "objectSid").FirstOrDefault();
            if (e == null)
            {
                if (computer) throw new COMException("The RPC server is unavailable");
                throw new COMException("The user " + name + " was not found in the domain " + d.Domain);
            }
            var sids = new HashSet<string> { "S-1-1-0", "S-1-5-11", new SecurityIdentifier(Dir.Bytes(e, "objectSid"), 0).Value };
            var tg = d.Read(e.DN, "tokenGroups")?.getAttribute("tokenGroups");
            if (tg != null) foreach (var v in tg.ByteValueArray) { var b = new byte[v.Length]; Buffer.BlockCopy(v, 0, b, 0, v.Length); sids.Add(new SecurityIdentifier(b, 0).Value); }
            var side = new Side { Who = name, Som = string.IsNullOrEmpty(somHint) ? e.DN.Substring(e.DN.IndexOf(',') + 1) : dom.SomDN(somHint) };
            var chain = new List<GPMSOM>();
            for (string dn = side.Som; ; dn = dn.Substring(dn.IndexOf(',') + 1))
            {
                if (dn.StartsWith("OU=", StringComparison.OrdinalIgnoreCase) || dn.Equals(d.DN, StringComparison.OrdinalIgnoreCase)) chain.Insert(0, dom.GetSOM(dn));
                if (dn.Equals(d.DN, StringComparison.OrdinalIgnoreCase) || !dn.Contains(",")) break;
            }
            int block = chain.FindLastIndex(s => s.GPOInheritanceBlocked);
            var links = chain.Select((s, i) => (s, i, l: s.Read())).ToList();
            var order = links.SelectMany(x => x.l.Where(l => (l.opt & 2) == 0 && x.i >= block).Select(l => (x.s, l)))
                .Concat(Enumerable.Reverse(links).SelectMany(x => x.l.Where(l => (l.opt & 2) != 0).Select(l => (x.s, l)))).ToList();
            foreach (var (s, l) in order)
            {
                GPMGPO g;
                try { g = dom.GetGPO(l.guid); } catch (COMException) { side.Denied.Add((l.guid, "Not found")); continue; }
                string why = (l.opt & 1) != 0 ? "Disabled Link" : !(computer ? g.IsComputerEnabled() : g.IsUserEnabled()) ? "Disabled GPO"
                    : !g.GetSecurityInfo().Cast<GPMPermission>().Any(p => p.Permission == GPMPermissionType.permGPOApply && sids.Contains(p.Trustee.TrusteeSid)) ? "Denied (Security)" : null;
                side.Applied.RemoveAll(x => x.gpo.ID == g.ID);
                if (why == null) side.Applied.Add((g, s.Name)); else side.Denied.Add((g.DisplayName, why));
            }
            return side;
        }

        /// <summary>
        /// The progress and cancel arguments are ignored, so the call always runs to completion
        /// before returning, unlike GPMC, where passing a progress object makes report generation
        /// asynchronous and returns a cancel object.
        /// </summary>
        public GPMResult GenerateReport(GPMReportType gpmReportType, ref object pvarGPMProgress, ref object pvarGPMCancel)
        {
            if (comp == null && user == null) CreateQueryResults();
            if (gpmReportType == GPMReportType.repXML)
                return new GPMResult(new XElement("Rsop", new[] { ("ComputerResults", comp), ("UserResults", user) }.Where(x => x.Item2 != null).Select(x => new XElement(x.Item1,
                    new XElement("Name", x.Item2.Who), new XElement("SOM", x.Item2.Som),
                    x.Item2.Applied.Select(a => new XElement("GPO", new XElement("Name", a.gpo.DisplayName), new XElement("Identifier", a.gpo.ID), new XElement("SOMName", a.som))),
                    x.Item2.Denied.Select(a => new XElement("DeniedGPO", new XElement("Name", a.name), new XElement("Reason", a.reason)))))).ToString());
            var sb = new StringBuilder("<html><head><title>Resultant Set of Policy</title><style>body{font-family:Tahoma,sans-serif;font-size:8pt}table{border-collapse:collapse;margin-bottom:8px}td,th{border:1px solid #ccc;padding:2px 6px;text-align:left}h2{background:#e0e0e0;font-size:10pt}</style></head><body>\r\n");
            sb.Append("<h1>Resultant Set of Policy (" + (Mode == GPMRSOPMode.rsopPlanning ? "planning" : "logging") + ")</h1>\r\n<div class=\"gposummary\">\r\n");
            foreach (var (t, s) in new[] { ("Computer", comp), ("User", user) }.Where(x => x.Item2 != null))
            {
                sb.Append("<h2>" + t + " Details: " + System.Net.WebUtility.HtmlEncode(s.Who) + "</h2>\r\n<p>Scope of management: " + System.Net.WebUtility.HtmlEncode(s.Som) + "</p>\r\n<h3>Applied GPOs</h3>\r\n<table><tr><th>Name</th><th>Link Location</th></tr>\r\n");
                foreach (var a in s.Applied) sb.Append("<tr><td>" + System.Net.WebUtility.HtmlEncode(a.gpo.DisplayName) + "</td><td>" + System.Net.WebUtility.HtmlEncode(a.som) + "</td></tr>\r\n");
                sb.Append("</table>\r\n<h3>Denied GPOs</h3>\r\n<table><tr><th>Name</th><th>Reason Denied</th></tr>\r\n");
                foreach (var a in s.Denied) sb.Append("<tr><td>" + System.Net.WebUtility.HtmlEncode(a.name) + "</td><td>" + a.reason + "</td></tr>\r\n");
                sb.Append("</table>\r\n");
            }
            sb.Append("</div>\r\n");
            foreach (var (t, side, s) in new[] { ("Computer Configuration", "Machine", comp), ("User Configuration", "User", user) }.Where(x => x.Item3 != null))
                foreach (var a in s.Applied) sb.Append(Report.SettingsHtml(new Report.State { Gpt = a.gpo.Gpt }, t + " - " + a.gpo.DisplayName, side, true));
            return new GPMResult(sb.Append("</body></html>").ToString());
        }
    }
}
