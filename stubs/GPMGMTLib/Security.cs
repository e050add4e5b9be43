// Stands in for GPMC's GPMSecurityInfo, GPMPermission and GPMTrustee: GPMC permission levels read from and written to nTSecurityDescriptor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace GPMGMTLib
{
    /// <summary>
    /// GPMC's trustee also exposes TrusteeDSPath; this one has only the SID, name, domain and type.
    /// </summary>
    public class GPMTrustee
    {
        internal GPMTrustee(Dir d, string sid)
        {
            TrusteeSid = sid;
            var n = d.SidName(sid);
            TrusteeName = n[0];
            TrusteeDomain = n[1].Contains("\\") ? n[1].Substring(0, n[1].IndexOf('\\')) : "";
            TrusteeType = int.Parse(n[2]);
        }
        public string TrusteeSid { get; }
        public string TrusteeName { get; }
        public string TrusteeDomain { get; }
        public int TrusteeType { get; }
    }

    /// <summary>
    /// The interface has no Denied property, unlike GPMC's IGPMPermission, which also exposes
    /// Denied and Inheritable; deny ACEs here turn a GPO permission into permGPOCustom instead.
    /// </summary>
    public interface IGPMPermission { bool Inherited { get; } GPMPermissionType Permission { get; } GPMTrustee Trustee { get; } }
    public class GPMPermission : IGPMPermission
    {
        internal List<GenericAce> Original;
        internal GPMPermission(GPMTrustee t, GPMPermissionType p, bool inherited, bool inheritable) { Trustee = t; Permission = p; Inherited = inherited; Inheritable = inheritable; }
        public bool Inherited { get; }
        public bool Inheritable { get; }
        public GPMPermissionType Permission { get; }
        public GPMTrustee Trustee { get; }
        internal bool Same(IGPMPermission o) => o.Trustee.TrusteeSid == Trustee.TrusteeSid && o.Permission == Permission && o.Inherited == Inherited;
    }

    /// <summary>
    /// GPMC's IGPMSecurityInfo also has Count, Item and RemoveTrustee; this one can only be
    /// enumerated, with Add and Remove on the class.
    /// </summary>
    public interface IGPMSecurityInfo : IEnumerable { }

    public class GPMSecurityInfo : IGPMSecurityInfo
    {
        const int RC = 0x20000, LC = 4, RP = 0x10, LO = 0x80, WP = 0x20, CC = 1, DC = 2, CR = 0x100, READ = RC | LC | RP | LO,
            EDIT = READ | WP | CC | DC, FULL = 0xF00FF, FULLDS = 0xF01FF;
        static readonly Guid Apply = new Guid("edacfd8f-ffb3-11d1-b41d-00a0c968f939"), GpLink = new Guid("f30e3bbe-9ff0-11d1-b603-0000f80367c1"),
            GpOptions = new Guid("f30e3bbf-9ff0-11d1-b603-0000f80367c1"), RsopLogging = new Guid("b7b1b3de-ab09-4242-9e30-9980e5d322f7"),
            RsopPlanning = new Guid("b7b1b3dd-ab09-4242-9e30-9980e5d322f7");

        readonly List<GPMPermission> perms = new List<GPMPermission>();
        readonly List<GPMPermission> added = new List<GPMPermission>(), removed = new List<GPMPermission>();
        string source;

        public IEnumerator GetEnumerator() => perms.ToList().GetEnumerator();

        public void Add(IGPMPermission pPerm)
        {
            var p = (GPMPermission)pPerm;
            if (perms.Any(x => x.Same(p))) return;
            perms.Add(p); added.Add(p);
        }
        public void Remove(IGPMPermission pPerm)
        {
            foreach (var p in perms.Where(x => x.Same(pPerm) && !x.Inherited).ToList()) { perms.Remove(p); removed.Add(p); }
        }

        static string[] Targets(Dir d, bool som, string dn) => !som ? new[] { dn } : !dn.Equals(d.DN, StringComparison.OrdinalIgnoreCase) ? new[] { dn }
            : new[] { dn, "CN=Policies,CN=System," + d.DN, "CN=SOM,CN=WMIPolicy,CN=System," + d.DN };

        static int Map(int m)
        {
            if ((m & 0x10000000) != 0) m |= FULLDS;
            if ((m & unchecked((int)0x80000000)) != 0) m |= READ;
            if ((m & 0x40000000) != 0) m |= WP | 8 | RC;
            return m;
        }

        // The ACEs a permission level stands for: (target index, ACE).
        static IEnumerable<(int, GenericAce)> Template(GPMPermissionType p, SecurityIdentifier sid, bool inheritable)
        {
            var f = AceFlags.ContainerInherit;
            var fi = inheritable ? AceFlags.ContainerInherit : AceFlags.None;
            CommonAce A(int m, AceFlags fl) => new CommonAce(fl, AceQualifier.AccessAllowed, m, sid, false, null);
            ObjectAce O(int m, Guid g, AceFlags fl) => new ObjectAce(fl, AceQualifier.AccessAllowed, m, sid, ObjectAceFlags.ObjectAceTypePresent, g, Guid.Empty, false, null);
            switch (p)
            {
                case GPMPermissionType.permGPOApply: yield return (0, A(READ, f)); yield return (0, O(CR, Apply, f)); break;
                case GPMPermissionType.permGPORead: yield return (0, A(READ, f)); break;
                case GPMPermissionType.permGPOEdit: yield return (0, A(EDIT, f)); break;
                case GPMPermissionType.permGPOEditSecurityAndDelete: yield return (0, A(FULL, f)); break;
                case GPMPermissionType.permSOMLink: yield return (0, O(RP | WP, GpLink, fi)); yield return (0, O(RP | WP, GpOptions, fi)); break;
                case GPMPermissionType.permSOMLogging: yield return (0, O(CR, RsopLogging, fi)); break;
                case GPMPermissionType.permSOMPlanning: yield return (0, O(CR, RsopPlanning, fi)); break;
                case GPMPermissionType.permSOMGPOCreate: yield return (1, A(CC, AceFlags.None)); break;
                case GPMPermissionType.permSOMWMICreate: yield return (2, A(CC, AceFlags.None)); break;
                case GPMPermissionType.permSOMWMIFullControl: yield return (2, A(FULLDS, f)); break;
                default: throw Dir.Fail("The permission " + p + " cannot be set here");
            }
        }

        static bool Covers(GenericAce t, GenericAce a)
        {
            if (!(a is KnownAce k) || !(t is KnownAce tk) || k.SecurityIdentifier != tk.SecurityIdentifier || a.AceQualifierOf() != AceQualifier.AccessAllowed) return false;
            Guid ta = t is ObjectAce to && (to.ObjectAceFlags & ObjectAceFlags.ObjectAceTypePresent) != 0 ? to.ObjectAceType : Guid.Empty;
            Guid aa = a is ObjectAce ao && (ao.ObjectAceFlags & ObjectAceFlags.ObjectAceTypePresent) != 0 ? ao.ObjectAceType : Guid.Empty;
            return (ta == aa || aa == Guid.Empty && !(a is ObjectAce)) && (Map(k.AccessMask) & tk.AccessMask) == tk.AccessMask;
        }

        internal static GPMSecurityInfo Load(Dir d, bool som, string dn, RawSecurityDescriptor given = null)
        {
            var info = new GPMSecurityInfo { source = dn };
            var t = Targets(d, som, dn);
            var acls = t.Select(x => (given ?? d.ReadSD(x)).DiscretionaryAcl?.Cast<GenericAce>().ToList() ?? new List<GenericAce>()).ToArray();
            foreach (var g in acls[0].OfType<KnownAce>().GroupBy(a => (a.SecurityIdentifier.Value, (a.AceFlags & AceFlags.Inherited) != 0)))
            {
                var tr = new GPMTrustee(d, g.Key.Value);
                var list = g.Cast<GenericAce>().ToList();
                if (!som)
                {
                    int mask = list.OfType<CommonAce>().Where(a => a.AceQualifier == AceQualifier.AccessAllowed).Aggregate(0, (m, a) => m | Map(a.AccessMask));
                    bool apply = list.OfType<ObjectAce>().Any(a => a.AceQualifier == AceQualifier.AccessAllowed && (a.AccessMask & CR) != 0 &&
                        ((a.ObjectAceFlags & ObjectAceFlags.ObjectAceTypePresent) == 0 || a.ObjectAceType == Apply)) || (mask & CR) != 0 && (mask & FULL) != FULL;
                    bool odd = list.Any(a => a.AceQualifierOf() != AceQualifier.AccessAllowed);
                    var lv = odd ? GPMPermissionType.permGPOCustom : (mask & FULL) == FULL ? GPMPermissionType.permGPOEditSecurityAndDelete
                        : (mask & EDIT) == EDIT ? GPMPermissionType.permGPOEdit : (mask & READ) == READ ? (apply ? GPMPermissionType.permGPOApply : GPMPermissionType.permGPORead)
                        : GPMPermissionType.permGPOCustom;
                    info.perms.Add(new GPMPermission(tr, lv, g.Key.Item2, true) { Original = list });
                    if (apply && !odd && lv != GPMPermissionType.permGPOApply && lv != GPMPermissionType.permGPOCustom)
                        info.perms.Add(new GPMPermission(tr, GPMPermissionType.permGPOApply, g.Key.Item2, true) { Original = new List<GenericAce>() });
                    continue;
                }
                var sid = new SecurityIdentifier(g.Key.Value);
                foreach (GPMPermissionType p in new[] { GPMPermissionType.permSOMLink, GPMPermissionType.permSOMLogging, GPMPermissionType.permSOMPlanning,
                    GPMPermissionType.permSOMGPOCreate, GPMPermissionType.permSOMWMIFullControl, GPMPermissionType.permSOMWMICreate })
                {
                    var tpl = Template(p, sid, false).ToList();
                    if (tpl.Any(x => x.Item1 >= acls.Length)) continue;
                    if (!tpl.All(x => acls[x.Item1].Any(a => Covers(x.Item2, a) && ((a.AceFlags & AceFlags.Inherited) != 0) == g.Key.Item2))) continue;
                    if (p == GPMPermissionType.permSOMWMICreate && info.perms.Any(x => x.Trustee.TrusteeSid == sid.Value && x.Permission == GPMPermissionType.permSOMWMIFullControl)) continue;
                    info.perms.Add(new GPMPermission(tr, p, g.Key.Item2, true));
                }
            }
            return info;
        }

        /// <summary>
        /// Only the nTSecurityDescriptor of the directory objects is written, unlike GPMC, which
        /// also keeps the GPO's SYSVOL folder permissions in step when GPO security is set.
        /// </summary>
        internal void Save(Dir d, bool som, string dn)
        {
            try
            {
                var t = Targets(d, som, dn);
                var sds = t.Select(d.ReadSD).ToArray();
                var acls = sds.Select(s => s.DiscretionaryAcl?.Cast<GenericAce>().Where(a => (a.AceFlags & AceFlags.Inherited) == 0).ToList() ?? new List<GenericAce>()).ToArray();
                var changed = new bool[t.Length];
                if (!som)
                {
                    bool all = !string.Equals(source, dn, StringComparison.OrdinalIgnoreCase);
                    var touched = new HashSet<string>(added.Concat(removed).Select(p => p.Trustee.TrusteeSid));
                    var keep = all ? new List<GenericAce>() : acls[0].Where(a => !(a is KnownAce k) || !touched.Contains(k.SecurityIdentifier.Value)).ToList();
                    foreach (var p in perms.Where(p => !p.Inherited && (all || touched.Contains(p.Trustee.TrusteeSid))))
                        keep.AddRange(p.Original ?? Template(p.Permission, new SecurityIdentifier(p.Trustee.TrusteeSid), p.Inheritable).Select(x => x.Item2));
                    acls[0] = keep; changed[0] = true;
                }
                else
                {
                    foreach (var p in removed)
                        foreach (var (i, ace) in Template(p.Permission, new SecurityIdentifier(p.Trustee.TrusteeSid), true))
                            if (i < t.Length) changed[i] |= acls[i].RemoveAll(a => Covers(ace, a) && (a is KnownAce k) && (k.AccessMask & ~((KnownAce)ace).AccessMask) == 0) > 0;
                    foreach (var p in added)
                        foreach (var (i, ace) in Template(p.Permission, new SecurityIdentifier(p.Trustee.TrusteeSid), p.Inheritable))
                            if (i < t.Length) { acls[i].Add(ace); changed[i] = true; }
                }
                for (int i = 0; i < t.Length; i++)
                {
                    if (!changed[i]) continue;
                    var acl = new RawAcl(GenericAcl.AclRevisionDS, acls[i].Count);
                    int n = 0;
                    foreach (var a in acls[i].Where(a => a.AceQualifierOf() == AceQualifier.AccessDenied)) acl.InsertAce(n++, a);
                    foreach (var a in acls[i].Where(a => a.AceQualifierOf() != AceQualifier.AccessDenied)) acl.InsertAce(n++, a);
                    var sd = new RawSecurityDescriptor(sds[i].ControlFlags | ControlFlags.DiscretionaryAclPresent, sds[i].Owner, sds[i].Group, sds[i].SystemAcl, acl);
                    d.WriteSD(t[i], sd, 4);
                }
                added.Clear(); removed.Clear(); source = dn;
            }
            catch (Exception e) { throw Dir.Fail("The security settings of " + dn + " could not be saved", e); }
        }
    }

    internal static class AceExt
    {
        internal static AceQualifier AceQualifierOf(this GenericAce a) => a is QualifiedAce q ? q.AceQualifier : AceQualifier.SystemAudit;
    }
}
