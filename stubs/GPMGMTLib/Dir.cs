// Stands in for what GPMC gets from the Windows logon session: LDAP to the DC (Novell.Directory.Ldap), SID names, SYSVOL and folder helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using Novell.Directory.Ldap;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Microsoft.GroupPolicy.Management")]

namespace GPMGMTLib
{
    internal class Dir
    {
        public string Domain, NetBios, Host, User, Password, DN;
        LdapConnection conn;
        readonly object gate = new object();
        static readonly Dictionary<string, Dir> cache = new Dictionary<string, Dir>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string[]> sidNames = new Dictionary<string, string[]>();

        static string Env(string n, string d) { var s = Environment.GetEnvironmentVariable(n); return string.IsNullOrEmpty(s) ? d : s; }

        public static Dir Get(string domain, string dcHint)
        {
            if (string.IsNullOrEmpty(domain)) domain = Env("GPOADMIN_DOMAIN", "");
            string host = Env("GPOADMIN_DC", string.IsNullOrEmpty(dcHint) ? domain : dcHint), user = Env("GPOADMIN_USER", "Administrator");
            lock (cache)
            {
                if (!cache.TryGetValue(domain + "|" + host + "|" + user, out var d))
                {
                    d = new Dir { Domain = domain.ToLowerInvariant(), Host = host, User = user, Password = Env("GPOADMIN_PASSWORD", ""),
                        NetBios = Env("GPOADMIN_NETBIOS", domain.Split('.')[0].ToUpperInvariant()),
                        DN = string.Join(",", domain.Split('.').Select(p => "DC=" + p)) };
                    d.Run(c => 0);
                    cache[domain + "|" + host + "|" + user] = d;
                }
                return d;
            }
        }

        public static COMException Fail(string msg, Exception inner = null)
        {
            if (inner is COMException ce) return ce;
            if (inner is LdapException le) msg += ": " + le.Message + (string.IsNullOrEmpty(le.LdapErrorMessage) ? "" : " (" + le.LdapErrorMessage.Trim('\0', ' ') + ")");
            else if (inner != null) msg += ": " + inner.Message;
            return new COMException(msg, inner);
        }

        public T Run<T>(Func<LdapConnection, T> f)
        {
            lock (gate)
                for (int i = 0; ; i++)
                {
                    try
                    {
                        if (conn == null || !conn.Connected)
                        {
                            conn = new LdapConnection();
                            conn.Connect(Host, 389);
                            // The connection uses an LDAP v3 simple bind on port 389, with the
                            // user and password taken from environment variables, whereas GPMC
                            // works under the caller's Windows logon credentials.
                            conn.Bind(3, User.Contains("@") || User.Contains("\\") || User.Contains("=") ? User : User + "@" + Domain, Password);
                        }
                        return f(conn);
                    }
                    catch (LdapException e) when (i == 0 && (e.ResultCode == LdapException.CONNECT_ERROR || e.ResultCode == LdapException.SERVER_DOWN || e.ResultCode == LdapException.OTHER))
                    {
                        try { conn?.Disconnect(); } catch { }
                        conn = null;
                    }
                    catch (LdapException e) { throw Fail("The directory operation failed on " + Host, e); }
                }
        }

        static LdapSearchConstraints Cons(int sdFlags)
        {
            var c = new LdapSearchConstraints { MaxResults = 0, ReferralFollowing = false };
            if (sdFlags > 0) c.setControls(new LdapControl("1.2.840.113556.1.4.801", true, new sbyte[] { 0x30, 3, 2, 1, (sbyte)sdFlags }));
            return c;
        }

        public List<LdapEntry> Search(string b, int scope, string filter, params string[] attrs) => Run(c =>
        {
            var l = new List<LdapEntry>();
            var r = c.Search(b, scope, filter, attrs.Length == 0 ? null : attrs, false, Cons(attrs.Contains("nTSecurityDescriptor") ? 7 : 0));
            while (r.hasMore())
            {
                try { l.Add(r.next()); }
                catch (LdapReferralException) { }
                catch (LdapException e) when (e.ResultCode == LdapException.NO_SUCH_OBJECT) { break; }
            }
            return l;
        });

        public LdapEntry Read(string dn, params string[] attrs)
        {
            try { return Search(dn, LdapConnection.SCOPE_BASE, "(objectClass=*)", attrs).FirstOrDefault(); }
            catch (COMException e) when (e.InnerException is LdapException le && le.ResultCode == LdapException.NO_SUCH_OBJECT) { return null; }
        }

        public void Modify(string dn, params LdapModification[] mods) => Run(c => { c.Modify(dn, mods); return 0; });

        public void Set(string dn, string attr, string value)
        {
            if (!string.IsNullOrEmpty(value)) { Modify(dn, new LdapModification(LdapModification.REPLACE, new LdapAttribute(attr, value))); return; }
            if (Str(Read(dn, attr), attr) != null) Modify(dn, new LdapModification(LdapModification.DELETE, new LdapAttribute(attr)));
        }

        public void Add(string dn, params (string, string)[] attrs)
        {
            var set = new LdapAttributeSet();
            foreach (var (n, v) in attrs) set.Add(new LdapAttribute(n, v));
            Run(c => { c.Add(new LdapEntry(dn, set)); return 0; });
        }

        public void DeleteTree(string dn)
        {
            foreach (var e in Search(dn, LdapConnection.SCOPE_ONE, "(objectClass=*)", "1.1")) DeleteTree(e.DN);
            Run(c => { c.Delete(dn); return 0; });
        }

        public static string Str(LdapEntry e, string a) => e?.getAttribute(a)?.StringValue;
        public static string[] Strs(LdapEntry e, string a) => e?.getAttribute(a)?.StringValueArray ?? new string[0];
        public static byte[] Bytes(LdapEntry e, string a)
        {
            var v = e?.getAttribute(a)?.ByteValue;
            if (v == null) return null;
            var b = new byte[v.Length]; Buffer.BlockCopy(v, 0, b, 0, v.Length); return b;
        }
        public static int Int(LdapEntry e, string a) => int.TryParse(Str(e, a), out var i) ? i : 0;
        public static DateTime Time(string s) =>
            s == null ? DateTime.MinValue : DateTime.ParseExact(s.Split('.')[0].TrimEnd('Z'), "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.AssumeUniversal).ToLocalTime();

        public static string Esc(string v)
        {
            var sb = new StringBuilder();
            foreach (char ch in v ?? "") sb.Append(ch == '*' || ch == '(' || ch == ')' || ch == '\\' || ch == '\0' ? "\\" + ((int)ch).ToString("x2") : ch.ToString());
            return sb.ToString();
        }
        public static string EscBytes(byte[] b) => string.Concat(b.Select(x => "\\" + x.ToString("x2")));

        public RawSecurityDescriptor ReadSD(string dn)
        {
            var b = Bytes(Read(dn, "nTSecurityDescriptor"), "nTSecurityDescriptor");
            if (b == null) throw Fail("Cannot read the security descriptor of " + dn);
            return new RawSecurityDescriptor(b, 0);
        }

        public void WriteSD(string dn, RawSecurityDescriptor sd, int flags)
        {
            var b = new byte[sd.BinaryLength]; sd.GetBinaryForm(b, 0);
            var sb = new sbyte[b.Length]; Buffer.BlockCopy(b, 0, sb, 0, b.Length);
            var cons = new LdapConstraints();
            cons.setControls(new LdapControl("1.2.840.113556.1.4.801", true, new sbyte[] { 0x30, 3, 2, 1, (sbyte)flags }));
            Run(c => { c.Modify(dn, new LdapModification(LdapModification.REPLACE, new LdapAttribute("nTSecurityDescriptor", sb)), cons); return 0; });
        }

        static readonly Dictionary<string, string> WellKnown = new Dictionary<string, string> {
            ["S-1-1-0"] = "Everyone", ["S-1-3-0"] = "CREATOR OWNER", ["S-1-3-1"] = "CREATOR GROUP", ["S-1-5-9"] = "ENTERPRISE DOMAIN CONTROLLERS",
            ["S-1-5-10"] = "SELF", ["S-1-5-11"] = "Authenticated Users", ["S-1-5-18"] = "SYSTEM", ["S-1-5-7"] = "ANONYMOUS LOGON",
            ["S-1-5-2"] = "NETWORK", ["S-1-5-4"] = "INTERACTIVE", ["S-1-5-19"] = "LOCAL SERVICE", ["S-1-5-20"] = "NETWORK SERVICE" };

        // Returns { bare name, NETBIOS\name style, SID_NAME_USE }
        public string[] SidName(string sid)
        {
            lock (sidNames) if (sidNames.TryGetValue(sid, out var n)) return n;
            string[] r;
            // Only the twelve SIDs in this fixed English table count as well known here, whereas
            // Windows LookupAccountSid resolves every well-known SID and returns localized names.
            if (WellKnown.TryGetValue(sid, out var w)) r = new[] { w, sid.StartsWith("S-1-5-") ? "NT AUTHORITY\\" + w : w, "5" };
            else
            {
                var bin = new byte[new SecurityIdentifier(sid).BinaryLength]; new SecurityIdentifier(sid).GetBinaryForm(bin, 0);
                var e = Search(DN, LdapConnection.SCOPE_SUB, "(objectSid=" + EscBytes(bin) + ")", "sAMAccountName", "cn", "objectClass").FirstOrDefault();
                // A SID that matches no directory object gives the SID itself as both names, with
                // type 8 (SidTypeUnknown), whereas LookupAccountSid fails with ERROR_NONE_MAPPED
                // in that case.
                if (e == null) r = new[] { sid, sid, "8" };
                else
                {
                    string name = Str(e, "sAMAccountName") ?? Str(e, "cn"), cls = string.Join(" ", Strs(e, "objectClass")).ToLowerInvariant();
                    bool builtin = sid.StartsWith("S-1-5-32-");
                    r = new[] { name, (builtin ? "BUILTIN" : NetBios) + "\\" + name, builtin ? "4" : cls.Contains("group") ? "2" : cls.Contains("computer") ? "9" : "1" };
                }
            }
            lock (sidNames) sidNames[sid] = r;
            return r;
        }

        public string NameToSid(string name)
        {
            if (string.IsNullOrEmpty(name)) throw Fail("No trustee given");
            if (name.StartsWith("S-1-", StringComparison.OrdinalIgnoreCase)) return new SecurityIdentifier(name).Value;
            string bare = name.Contains("\\") ? name.Substring(name.LastIndexOf('\\') + 1) : name.Contains("@") ? name.Substring(0, name.IndexOf('@')) : name;
            var wk = WellKnown.FirstOrDefault(k => string.Equals(k.Value, bare, StringComparison.OrdinalIgnoreCase));
            if (wk.Key != null) return wk.Key;
            var e = Search(DN, LdapConnection.SCOPE_SUB, "(|(sAMAccountName=" + Esc(bare) + ")(cn=" + Esc(bare) + ")(userPrincipalName=" + Esc(name) + "))", "objectSid")
                .FirstOrDefault(x => Bytes(x, "objectSid") != null);
            if (e == null) throw Fail("The trustee '" + name + "' could not be found in the domain " + Domain);
            return new SecurityIdentifier(Bytes(e, "objectSid"), 0).Value;
        }

        // --- files: Windows-style paths (UNC, backslashes) mapped onto this machine, matched case-insensitively
        public static string Local(string p)
        {
            if (Path.DirectorySeparatorChar == '\\' || p == null) return p;
            p = p.Replace('\\', '/');
            if (p.Length > 1 && p[1] == ':') p = p.Substring(2);
            while (p.StartsWith("//")) p = p.Substring(1);
            if (!p.StartsWith("/")) p = Path.GetFullPath(p);
            string cur = "/";
            foreach (var part in p.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string next = Path.Combine(cur, part);
                if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(cur))
                    next = Directory.EnumerateFileSystemEntries(cur).FirstOrDefault(x => string.Equals(Path.GetFileName(x), part, StringComparison.OrdinalIgnoreCase)) ?? next;
                cur = next;
            }
            return cur;
        }

        public static string Sub(string dir, string name) => Local(Path.Combine(dir, name));

        public static void CopyDir(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var f in Directory.GetFiles(from)) File.Copy(f, Sub(to, Path.GetFileName(f)), true);
            foreach (var d in Directory.GetDirectories(from)) CopyDir(d, Sub(to, Path.GetFileName(d)));
        }

        public static void ClearDir(string dir, params string[] keep)
        {
            foreach (var f in Directory.GetFiles(dir)) if (!keep.Contains(Path.GetFileName(f), StringComparer.OrdinalIgnoreCase)) File.Delete(f);
            foreach (var d in Directory.GetDirectories(dir)) Directory.Delete(d, true);
        }

        public static int GptVersion(string gpt)
        {
            try
            {
                var ini = Sub(gpt, "GPT.INI");
                if (!File.Exists(ini)) return 0;
                var l = File.ReadAllLines(ini).FirstOrDefault(x => x.Trim().StartsWith("Version", StringComparison.OrdinalIgnoreCase) && x.Contains("="));
                return l == null ? 0 : int.Parse(l.Split('=')[1].Trim());
            }
            catch (IOException) { return 0; }
        }

        public static void SetGptVersion(string gpt, int v, string displayName)
        {
            var ini = Sub(gpt, "GPT.INI");
            var lines = File.Exists(ini) ? File.ReadAllLines(ini).ToList() : new List<string> { "[General]" };
            int i = lines.FindIndex(x => x.Trim().StartsWith("Version", StringComparison.OrdinalIgnoreCase) && x.Contains("="));
            if (i >= 0) lines[i] = "Version=" + v; else lines.Insert(Math.Min(1, lines.Count), "Version=" + v);
            if (displayName != null)
            {
                i = lines.FindIndex(x => x.Trim().StartsWith("displayName", StringComparison.OrdinalIgnoreCase) && x.Contains("="));
                if (i >= 0) lines[i] = "displayName=" + displayName;
            }
            File.WriteAllText(ini, string.Join("\r\n", lines) + "\r\n");
        }
    }
}
