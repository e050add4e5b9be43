// Stands in for GPMC's GPMSOM and GPMGPOLink: the gPLink / gPOptions attributes of the domain, OUs and sites.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Novell.Directory.Ldap;

namespace GPMGMTLib
{
    public interface IGPMSOM
    {
        string Name { get; }
        string Path { get; }
        GPMGPOLink CreateGPOLink(int lLinkPos, IGPMGPO pGPO);
        GPMGPOLinksCollection GetGPOLinks();
        GPMSecurityInfo GetSecurityInfo();
        void SetSecurityInfo(IGPMSecurityInfo pSecurityInfo);
    }

    /// <summary>
    /// GPMC's SOM also offers GetInheritedGPOLinks. This stub has no such method, so only the links
    /// set directly on this object can be read.
    /// </summary>
    public class GPMSOM : IGPMSOM
    {
        internal static readonly string[] Attrs = { "objectClass", "name", "gPLink", "gPOptions" };
        internal readonly GPMDomain Dom;
        readonly LdapEntry e;
        internal GPMSOM(GPMDomain dom, LdapEntry entry) { Dom = dom; e = entry; }

        public string Path => e.DN;
        public int Type => Dir.Strs(e, "objectClass").Any(c => c.Equals("domainDNS", StringComparison.OrdinalIgnoreCase)) ? 1
            : Dir.Strs(e, "objectClass").Any(c => c.Equals("site", StringComparison.OrdinalIgnoreCase)) ? 0 : 2;
        public string Name => Type == 1 ? Dom.D.Domain : Dir.Str(e, "name");
        public bool GPOInheritanceBlocked
        {
            get => (Dir.Int(Dom.D.Read(Path, "gPOptions"), "gPOptions") & 1) != 0;
            set => Dom.D.Set(Path, "gPOptions", value ? "1" : "0");
        }

        // gPLink lists links lowest precedence first: the last bracket is link order 1.
        internal static List<(string dn, string guid, int opt)> Parse(string gplink) =>
            Regex.Matches(gplink ?? "", @"\[LDAP://([^;\]]+);(\d+)\]", RegexOptions.IgnoreCase).Cast<Match>()
                .Select(m => (m.Groups[1].Value, Regex.Match(m.Groups[1].Value, @"\{[0-9A-Fa-f-]{36}\}").Value.ToUpperInvariant(), int.Parse(m.Groups[2].Value))).ToList();

        internal List<(string dn, string guid, int opt)> Read() => Parse(Dir.Str(Dom.D.Read(Path, "gPLink"), "gPLink"));

        internal void Write(List<(string dn, string guid, int opt)> links) =>
            Dom.D.Set(Path, "gPLink", string.Concat(links.Select(l => "[LDAP://" + l.dn + ";" + l.opt + "]")));

        internal List<GPMGPOLink> Links()
        {
            var l = Read();
            return l.Select((x, i) => new GPMGPOLink(this, x.guid, l.Count - i)).Reverse().ToList();
        }

        public GPMGPOLinksCollection GetGPOLinks() => new GPMGPOLinksCollection(Links());

        public GPMGPOLink CreateGPOLink(int lLinkPos, IGPMGPO pGPO)
        {
            try
            {
                var l = Read();
                if (l.Any(x => x.guid == pGPO.ID)) throw Dir.Fail("The GPO " + pGPO.ID + " is already linked to " + Path);
                int idx = lLinkPos < 1 || lLinkPos > l.Count ? 0 : l.Count - lLinkPos + 1;
                l.Insert(idx, (pGPO.Path, pGPO.ID, 0));
                Write(l);
                return Links().First(x => x.GPOID == pGPO.ID);
            }
            catch (Exception ex) { throw Dir.Fail("The link to " + Path + " could not be created", ex); }
        }

        public GPMSecurityInfo GetSecurityInfo() => GPMSecurityInfo.Load(Dom.D, true, Path);
        public void SetSecurityInfo(IGPMSecurityInfo pSecurityInfo) => ((GPMSecurityInfo)pSecurityInfo).Save(Dom.D, true, Path);
    }

    public interface IGPMGPOLink
    {
        string GPOID { get; }
        bool Enabled { get; set; }
        bool Enforced { get; set; }
        void Delete();
    }

    /// <summary>
    /// GPMC's link also exposes the SOM it sits on and the GPO's domain (GPODomain). This stub
    /// keeps only the GPO ID, the link order, Enabled, Enforced and Delete.
    /// </summary>
    public class GPMGPOLink : IGPMGPOLink
    {
        readonly GPMSOM som;
        internal GPMGPOLink(GPMSOM s, string guid, int order) { som = s; GPOID = guid; SOMLinkOrder = order; }
        public string GPOID { get; }
        public int SOMLinkOrder { get; }
        int Opt => som.Read().FirstOrDefault(x => x.guid == GPOID).opt;
        void Change(Func<int, int> f)
        {
            try
            {
                var l = som.Read();
                int i = l.FindIndex(x => x.guid == GPOID);
                if (i < 0) throw Dir.Fail("The link of " + GPOID + " no longer exists on " + som.Path);
                l[i] = (l[i].dn, l[i].guid, f(l[i].opt));
                som.Write(l);
            }
            catch (Exception e) { throw Dir.Fail("The link could not be changed", e); }
        }
        public bool Enabled { get => (Opt & 1) == 0; set => Change(o => value ? o & ~1 : o | 1); }
        public bool Enforced { get => (Opt & 2) != 0; set => Change(o => value ? o | 2 : o & ~2); }
        public void Delete()
        {
            try { var l = som.Read(); l.RemoveAll(x => x.guid == GPOID); som.Write(l); }
            catch (Exception e) { throw Dir.Fail("The link could not be deleted", e); }
        }
    }
}
