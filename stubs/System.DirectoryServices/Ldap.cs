// Stand-in for the plumbing of Windows ADSI's LDAP provider (System.DirectoryServices): ADsPath parsing, the logon
// session (GPOADMIN_DOMAIN/_DC/_USER/_PASSWORD), cached binds, schema-typed values and COM-style errors, over Novell.Directory.Ldap.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Novell.Directory.Ldap;

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.DirectoryServices
{
    internal static class Ldap
    {
        static readonly Dictionary<string, LdapConnection> pool = new Dictionary<string, LdapConnection>();
        static readonly Dictionary<string, Dictionary<string, string>> schemas = new Dictionary<string, Dictionary<string, string>>();

        internal static string Env(string name) { return Environment.GetEnvironmentVariable(name) ?? ""; }

        // "LDAP://host[:port]/DN", "LDAP://host", "LDAP://DN" (serverless), "LDAP://host/RootDSE"
        internal static void ParsePath(string path, out string server, out string dn)
        {
            string p = path ?? "";
            int i = p.IndexOf("://");
            p = i >= 0 ? p.Substring(i + 3) : Regex.Replace(p, "^[A-Za-z]+:", "");
            int slash = p.IndexOf('/');
            string first = slash < 0 ? p : p.Substring(0, slash);
            if (first == "") { server = null; dn = slash < 0 ? "" : p.Substring(slash + 1); }
            else if (first.Contains("=") || (slash < 0 && first.Equals("RootDSE", StringComparison.OrdinalIgnoreCase))) { server = null; dn = p; }
            else { server = first; dn = slash < 0 ? "" : p.Substring(slash + 1); }
            dn = dn.Replace("\\/", "/");
        }

        internal static string DomainOf(string dn)
        {
            return string.Join(".", SplitDn(dn ?? "").Where(r => r.StartsWith("DC=", StringComparison.OrdinalIgnoreCase)).Select(r => r.Substring(3)));
        }

        internal static List<string> SplitDn(string dn)
        {
            var parts = new List<string>(); var sb = new StringBuilder();
            for (int i = 0; i < dn.Length; i++)
            {
                if (dn[i] == '\\' && i + 1 < dn.Length) { sb.Append(dn[i]).Append(dn[++i]); continue; }
                if (dn[i] == ',') { parts.Add(sb.ToString().Trim()); sb.Clear(); continue; }
                sb.Append(dn[i]);
            }
            if (sb.Length > 0) parts.Add(sb.ToString().Trim());
            return parts;
        }

        // The DC of a domain: the logon session's DC for the logon domain, else the domain name itself (DNS).
        internal static string Locate(string domain)
        {
            string logon = Env("GPOADMIN_DOMAIN");
            // In the library, serverless paths are resolved by the Windows domain controller
            // locator. Here the host is GPOADMIN_DC for the logon domain or an empty domain,
            // otherwise the domain name used as a DNS host, otherwise the logon domain, otherwise
            // localhost.
            if (Env("GPOADMIN_DC") != "" && (domain == "" || domain.Equals(logon, StringComparison.OrdinalIgnoreCase))) return Env("GPOADMIN_DC");
            return domain != "" ? domain : logon != "" ? logon : "localhost";
        }

        internal static LdapConnection Open(string server, string dn, string user, string password)
        {
            // With no user name, the library binds as the current Windows security context. This
            // stub instead falls back to GPOADMIN_USER and GPOADMIN_PASSWORD, and when those are
            // empty too it connects without binding at all.
            if (string.IsNullOrEmpty(user)) { user = Env("GPOADMIN_USER"); password = Env("GPOADMIN_PASSWORD"); }
            string host = server ?? Locate(DomainOf(dn)), domain = DomainOf(dn);
            int port = 389, c = host.LastIndexOf(':');
            if (c > 0) { port = int.Parse(host.Substring(c + 1)); host = host.Substring(0, c); }
            string key = host + ":" + port + "\n" + user + "\n" + password + "\n" + domain;
            LdapConnection lc;
            lock (pool) if (pool.TryGetValue(key, out lc) && lc.Connected) return lc;
            lc = new LdapConnection();
            try
            {
                lc.Connect(host, port);
                if (user != "")
                {
                    if (string.IsNullOrEmpty(password)) throw new LdapException("Invalid Credentials", LdapException.INVALID_CREDENTIALS, null);
                    if (domain == "") domain = DomainOf(RootDse(lc, "defaultNamingContext"));
                    // ADSI binds a bare logon name as that account of the server's domain, and a DNS prefix as user@domain
                    int slash = user.IndexOf('\\');
                    if (slash > 0 && user.Substring(0, slash).Contains(".")) user = user.Substring(slash + 1) + "@" + user.Substring(0, slash);
                    lc.Bind(3, user.IndexOfAny(new[] { '\\', '@', '=' }) >= 0 ? user : user + "@" + domain, password);
                }
            }
            catch (Exception e) { try { lc.Disconnect(); } catch { } throw Error(e); }
            lock (pool) pool[key] = lc;
            return lc;
        }

        internal static void Drop(LdapConnection lc)
        {
            lock (pool) foreach (var k in pool.Where(p => p.Value == lc).Select(p => p.Key).ToList()) pool.Remove(k);
            try { lc.Disconnect(); } catch { }
        }

        internal static bool IsConnectionLoss(Exception e)
        {
            var le = e as LdapException;
            return le == null ? e is System.IO.IOException || e is System.Net.Sockets.SocketException || e is ObjectDisposedException
                : le.ResultCode == LdapException.CONNECT_ERROR || le.ResultCode == LdapException.SERVER_DOWN;
        }

        internal static string RootDse(LdapConnection lc, string attr)
        {
            var e = Search(lc, "", 0, "(objectClass=*)", new[] { attr }).FirstOrDefault();
            var a = e == null ? null : e.getAttribute(attr);
            return a == null ? "" : a.StringValue;
        }

        internal static LdapSearchConstraints Constraints(LdapConnection lc)
        {
            var k = new LdapSearchConstraints(lc.SearchConstraints) { MaxResults = 0 };
            k.setControls(new LdapControl("1.2.840.113556.1.4.801", false, new sbyte[] { 0x30, 3, 2, 1, 7 })); // SD flags: owner|group|dacl
            return k;
        }

        internal static List<LdapEntry> Search(LdapConnection lc, string dn, int scope, string filter, string[] attrs)
        {
            var list = new List<LdapEntry>();
            var r = lc.Search(dn, scope, filter, attrs, false, Constraints(lc));
            while (r.hasMore())
            {
                try { list.Add(r.next()); }
                catch (LdapReferralException) { }
            }
            return list;
        }

        // Attribute syntaxes from the server's subschema entry, once per server.
        static Dictionary<string, string> Schema(LdapConnection lc)
        {
            string key = lc.Host + ":" + lc.Port;
            lock (schemas)
            {
                Dictionary<string, string> s;
                if (schemas.TryGetValue(key, out s)) return s;
                s = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                try
                {
                    var e = Search(lc, RootDse(lc, "subschemaSubentry"), 0, "(objectClass=*)", new[] { "attributeTypes" }).FirstOrDefault();
                    foreach (string t in e.getAttribute("attributeTypes").StringValueArray)
                    {
                        var m = Regex.Match(t, @"NAME '([^']+)'.*?SYNTAX '?([0-9.]+)");
                        if (m.Success) s[m.Groups[1].Value] = m.Groups[2].Value;
                    }
                }
                catch { }
                return schemas[key] = s;
            }
        }

        internal static Dictionary<string, object[]> Convert(LdapConnection lc, LdapEntry e)
        {
            var map = new Dictionary<string, object[]>(StringComparer.OrdinalIgnoreCase);
            var schema = Schema(lc);
            foreach (LdapAttribute a in e.getAttributeSet())
            {
                string syntax, name = a.Name.Split(';')[0];
                schema.TryGetValue(name, out syntax);
                map[name] = Values(a, syntax);
            }
            return map;
        }

        static object[] Values(LdapAttribute a, string syntax)
        {
            switch (syntax)
            {
                case "1.3.6.1.4.1.1466.115.121.1.40": case "1.2.840.113556.1.4.907": case "1.3.6.1.4.1.1466.115.121.1.5":
                    return a.ByteValueArray.Select(Bytes).ToArray();
                case "1.3.6.1.4.1.1466.115.121.1.27":
                    return a.StringValueArray.Select(v => { int i; return int.TryParse(v, out i) ? (object)i : long.Parse(v); }).ToArray();
                case "1.2.840.113556.1.4.906":
                    return a.StringValueArray.Select(v => (object)long.Parse(v)).ToArray();
                case "1.3.6.1.4.1.1466.115.121.1.7":
                    return a.StringValueArray.Select(v => (object)v.Equals("TRUE", StringComparison.OrdinalIgnoreCase)).ToArray();
                case "1.3.6.1.4.1.1466.115.121.1.24": case "1.3.6.1.4.1.1466.115.121.1.53":
                    return a.StringValueArray.Select(v => (object)DateTime.SpecifyKind(DateTime.ParseExact(v,
                        new[] { "yyyyMMddHHmmss.0Z", "yyyyMMddHHmmss.fZ", "yyyyMMddHHmmssZ", "yyMMddHHmmssZ" }, CultureInfo.InvariantCulture,
                        DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal), DateTimeKind.Unspecified)).ToArray();
            }
            var strict = new UTF8Encoding(false, true);
            return a.ByteValueArray.Select(b => { try { return (object)strict.GetString(Bytes(b)); } catch (ArgumentException) { return Bytes(b); } }).ToArray();
        }

        internal static byte[] Bytes(sbyte[] s) { var b = new byte[s.Length]; Buffer.BlockCopy(s, 0, b, 0, s.Length); return b; }

        internal static LdapAttribute Attribute(string name, IEnumerable<object> values)
        {
            var a = new LdapAttribute(name);
            foreach (object v in values)
            {
                if (v is byte[]) { var b = (byte[])v; var s = new sbyte[b.Length]; Buffer.BlockCopy(b, 0, s, 0, b.Length); a.addValue(s); }
                else if (v is bool) a.addValue((bool)v ? "TRUE" : "FALSE");
                else if (v is DateTime) a.addValue(((DateTime)v).ToString("yyyyMMddHHmmss.0Z", CultureInfo.InvariantCulture));
                else a.addValue(System.Convert.ToString(v, CultureInfo.InvariantCulture));
            }
            return a;
        }

        internal static Exception Error(Exception e)
        {
            var le = e as LdapException;
            if (le == null) return IsConnectionLoss(e) ? new DirectoryServicesCOMException("The server is not operational.", unchecked((int)0x8007203A), e) : e;
            switch (le.ResultCode)
            {
                case 32: return new DirectoryServicesCOMException("There is no such object on the server.", unchecked((int)0x80072030), e);
                case 49: return new DirectoryServicesCOMException("The user name or password is incorrect.", unchecked((int)0x8007052E), e);
                case 50: return new DirectoryServicesCOMException("Access is denied.", unchecked((int)0x80070005), e);
                case 68: return new DirectoryServicesCOMException("The object already exists.", unchecked((int)0x80071392), e);
                case 81: case 91: return new DirectoryServicesCOMException("The server is not operational.", unchecked((int)0x8007203A), e);
            }
            return new DirectoryServicesCOMException(le.Message + (string.IsNullOrEmpty(le.LdapErrorMessage) ? "" : " (" + le.LdapErrorMessage + ")"),
                unchecked((int)0x80072000) + 16 + le.ResultCode, e);
        }
    }

    /// <summary>
    /// The library's class has public constructors and also reports ExtendedError and
    /// ExtendedErrorMessage. This one is made only inside the stub, from a message, an HRESULT and
    /// the inner exception.
    /// </summary>
    public class DirectoryServicesCOMException : System.Runtime.InteropServices.COMException
    {
        internal DirectoryServicesCOMException(string message, int hresult, Exception inner) : base(message, inner) { HResult = hresult; }
    }
}
