// Stands in for PowerShell (System.Management.Automation), which does not run under Mono: reads the scripts it is given,
// skips what they define, and carries out the Group Policy WMI-filter commands (New-/Set-/Remove-GPWmiFilter) as
// msWMI-Som objects on the DC, over LDAP (GPOADMIN_DC:389, GPOADMIN_USER@GPOADMIN_DOMAIN / GPOADMIN_PASSWORD).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Novell.Directory.Ldap;

namespace System.Management.Automation
{
    /// <summary>
    /// This class has no members here, whereas PowerShell's PSObject wraps a base object and
    /// exposes its properties and methods.
    /// </summary>
    public class PSObject
    {
    }

    public class ErrorRecord
    {
        /// <summary>
        /// PowerShell's public ErrorRecord constructor also takes an error id, a category and a
        /// target object; this one keeps only the exception.
        /// </summary>
        internal ErrorRecord(Exception exception) { Exception = exception; }

        public Exception Exception { get; }
    }

    public class PSDataCollection<T> : Collection<T>
    {
    }

    public class PSDataStreams
    {
        public PSDataCollection<ErrorRecord> Error { get; } = new PSDataCollection<ErrorRecord>();
    }

    public sealed class PowerShell : IDisposable
    {
        private readonly List<string> scripts = new List<string>();

        private PowerShell() { }

        public static PowerShell Create() { return new PowerShell(); }

        public PSDataStreams Streams { get; } = new PSDataStreams();

        public PowerShell AddScript(string script)
        {
            scripts.Add(script ?? "");
            return this;
        }

        public Collection<PSObject> Invoke()
        {
            foreach (string script in scripts)
                foreach (List<string> words in Statements(script))
                {
                    try { WmiFilter.Run(words); }
                    catch (Exception ex) { Streams.Error.Add(new ErrorRecord(ex)); }
                }
            // This always returns an empty collection, whereas PowerShell's Invoke returns the
            // objects the pipeline wrote.
            return new Collection<PSObject>();
        }

        public void Dispose() { }

        // Splits a script into its top-level statements (newline or ';'), each a list of words; a quoted word keeps a
        // leading "'" as its mark. Comments are dropped; blocks in (), {} and [] stay inside their statement unread.
        private static List<List<string>> Statements(string t)
        {
            var all = new List<List<string>>();
            var words = new List<string>();
            var word = new StringBuilder();
            int depth = 0;
            Action flush = () => { if (word.Length > 0 && depth == 0) words.Add(word.ToString()); word.Clear(); };
            for (int i = 0; i < t.Length; i++)
            {
                char c = t[i];
                if (c == '#' && word.Length == 0 || c == '<' && i + 1 < t.Length && t[i + 1] == '#')
                {
                    int end = c == '#' ? t.IndexOf('\n', i) : t.IndexOf("#>", i + 2);
                    i = end < 0 ? t.Length : (c == '#' ? end - 1 : end + 1);
                }
                else if (c == '@' && word.Length == 0 && i + 2 < t.Length && (t[i + 1] == '\'' || t[i + 1] == '"') && (t[i + 2] == '\n' || t[i + 2] == '\r'))
                {
                    int end = t.IndexOf("\n" + t[i + 1] + "@", i + 2);
                    string s = t.Substring(i + 2, (end < 0 ? t.Length : end) - i - 2).TrimStart('\r').TrimStart('\n').TrimEnd('\r');
                    if (depth == 0) words.Add("'" + s);
                    i = end < 0 ? t.Length : end + 2;
                }
                else if (c == '\'' || c == '"')
                {
                    flush();
                    var s = new StringBuilder();
                    for (i++; i < t.Length; i++)
                    {
                        if (t[i] == c && i + 1 < t.Length && t[i + 1] == c) s.Append(t[++i]);
                        else if (t[i] == c) break;
                        else if (c == '"' && t[i] == '`' && i + 1 < t.Length) s.Append(t[++i]);
                        else s.Append(t[i]);
                    }
                    if (depth == 0) words.Add("'" + s);
                }
                else if (c == '`' && i + 1 < t.Length) { if (!char.IsWhiteSpace(t[++i])) word.Append(t[i]); }
                else if (c == '(' || c == '{' || c == '[') { flush(); depth++; }
                else if (c == ')' || c == '}' || c == ']') { flush(); if (depth > 0) depth--; }
                else if (depth == 0 && (c == '\n' || c == ';'))
                {
                    flush();
                    if (words.Count > 0) all.Add(words);
                    words = new List<string>();
                }
                else if (char.IsWhiteSpace(c)) flush();
                else if (depth == 0) word.Append(c);
            }
            flush();
            if (words.Count > 0) all.Add(words);
            return all;
        }
    }

    // The Group Policy WMI-filter commands; any other command is a definition or setup line and is skipped.
    internal static class WmiFilter
    {
        internal static void Run(List<string> w)
        {
            var p = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < w.Count; i++)
                if (w[i].StartsWith("-"))
                    p[w[i].Substring(1)] = i + 1 < w.Count && !w[i + 1].StartsWith("-") ? w[++i].TrimStart('\'') : "True";
            string cmd = w[0].ToLowerInvariant();
            if (cmd != "new-gpwmifilter" && cmd != "set-gpwmifilter" && cmd != "remove-gpwmifilter") return;

            string domain = Environment.GetEnvironmentVariable("GPOADMIN_DOMAIN");
            string som = "CN=SOM,CN=WMIPolicy,CN=System,DC=" + domain.Replace(".", ",DC=");
            string now = DateTime.UtcNow.ToString("yyyyMMddHHmmss.ffffff") + "-000";
            var c = new LdapConnection();
            try
            {
                c.Connect(Environment.GetEnvironmentVariable("GPOADMIN_DC"), 389);
                c.Bind(LdapConnection.Ldap_V3, Environment.GetEnvironmentVariable("GPOADMIN_USER") + "@" + domain, Environment.GetEnvironmentVariable("GPOADMIN_PASSWORD"));
                if (cmd == "new-gpwmifilter")
                {
                    if (!p.ContainsKey("Name") || !p.ContainsKey("Expression")) throw new ArgumentException("New-GPWmiFilter needs -Name and -Expression.");
                    string id = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
                    var set = new LdapAttributeSet();
                    set.Add(new LdapAttribute("objectClass", "msWMI-Som"));
                    set.Add(new LdapAttribute("msWMI-Name", p["Name"]));
                    if (p.TryGetValue("Description", out string desc) && desc != "") set.Add(new LdapAttribute("msWMI-Parm1", desc));
                    set.Add(new LdapAttribute("msWMI-Parm2", Parm2(p["Expression"])));
                    set.Add(new LdapAttribute("msWMI-ID", id));
                    set.Add(new LdapAttribute("msWMI-Author", Environment.GetEnvironmentVariable("GPOADMIN_USER") + "@" + domain));
                    set.Add(new LdapAttribute("msWMI-CreationDate", now));
                    set.Add(new LdapAttribute("msWMI-ChangeDate", now));
                    set.Add(new LdapAttribute("showInAdvancedViewOnly", "TRUE"));
                    c.Add(new LdapEntry("CN=" + id + "," + som, set));
                    return;
                }
                if (!p.ContainsKey("Guid")) throw new ArgumentException(w[0] + " needs -Guid.");
                string guid = "{" + Guid.Parse(p["Guid"]).ToString().ToUpperInvariant() + "}";
                LdapSearchResults r = c.Search(som, LdapConnection.SCOPE_ONE, "(&(objectClass=msWMI-Som)(msWMI-ID=" + guid + "))", new[] { "msWMI-ID" }, false);
                if (!r.hasMore()) throw new ArgumentException("WMI filter " + guid + " was not found in " + domain + ".");
                string dn = r.next().DN;
                if (cmd == "remove-gpwmifilter")
                {
                    c.Delete(dn);
                    return;
                }
                var mods = new List<LdapModification>();
                if (p.ContainsKey("Name")) mods.Add(new LdapModification(LdapModification.REPLACE, new LdapAttribute("msWMI-Name", p["Name"])));
                if (p.ContainsKey("Description"))
                    mods.Add(new LdapModification(LdapModification.REPLACE, p["Description"] == "" ? new LdapAttribute("msWMI-Parm1") : new LdapAttribute("msWMI-Parm1", p["Description"])));
                if (p.ContainsKey("Expression")) mods.Add(new LdapModification(LdapModification.REPLACE, new LdapAttribute("msWMI-Parm2", Parm2(p["Expression"]))));
                mods.Add(new LdapModification(LdapModification.REPLACE, new LdapAttribute("msWMI-ChangeDate", now)));
                c.Modify(dn, mods.ToArray());
            }
            finally
            {
                if (c.Connected) c.Disconnect();
            }
        }

        // One WQL query in the root\CIMv2 namespace: count, then the lengths and texts of language, namespace and query.
        private static string Parm2(string query)
        {
            const string ns = "root\\CIMv2";
            return "1;3;" + ns.Length + ";" + query.Length + ";WQL;" + ns + ";" + query + ";";
        }
    }
}

namespace System.Management.Automation.Runspaces
{
    /// <summary>
    /// This class is empty here, whereas in PowerShell Runspace is a public abstract class that
    /// hosts pipelines.
    /// </summary>
    internal static class Runspace
    {
    }
}
