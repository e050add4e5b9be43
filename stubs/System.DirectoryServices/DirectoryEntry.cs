// Stand-in for System.DirectoryServices.DirectoryEntry, DirectoryEntries, PropertyCollection and PropertyValueCollection
// (Windows ADSI LDAP provider), doing the work over Novell.Directory.Ldap with ADSI's value types and write semantics.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    /// <summary>
    /// Binds lazily: the first property read loads every attribute into a cache, and names missing
    /// from it are then fetched one by one. PropertyValueCollection records adds, deletes and
    /// replaces, which CommitChanges sends as one LDAP modify, or as one add for an entry made by
    /// Children.Add. The cache is then dropped, so the next read reloads.
    /// </summary>
    public class DirectoryEntry : Component
    {
        string path = "", user, password;
        internal string server, dn;
        internal Dictionary<string, object[]> cache;
        HashSet<string> fetched;
        LdapEntry native;
        PropertyCollection properties;
        bool justCreated, deleted;
        string newClass;

        internal DirectoryEntry() { }
        public DirectoryEntry(string path) { Path = path; }
        public DirectoryEntry(string path, string username, string password) { Path = path; user = username; this.password = password; }

        internal DirectoryEntry(DirectoryEntry like, string childDn) : this(like.PathOf(childDn), like.user, like.password) { }

        public string Path
        {
            get { return path; }
            set { path = value ?? ""; Ldap.ParsePath(path, out server, out dn); cache = null; properties = null; }
        }
        internal string Username { get { return user; } }
        internal string PasswordValue { get { return password; } }

        bool IsRootDse { get { return dn.Equals("RootDSE", StringComparison.OrdinalIgnoreCase); } }

        internal string PathOf(string childDn) { return "LDAP://" + (server != null ? server + "/" : "") + childDn.Replace("/", "\\/"); }

        // Runs an operation on this entry's bound connection; a dropped cached connection is re-opened once.
        internal T Do<T>(Func<LdapConnection, T> op)
        {
            for (int attempt = 0; ; attempt++)
            {
                LdapConnection lc = Ldap.Open(server, dn, user, password);
                try
                {
                    if (dn == "" && !justCreated) dn = Ldap.RootDse(lc, "defaultNamingContext");
                    return op(lc);
                }
                catch (Exception e) when (attempt == 0 && Ldap.IsConnectionLoss(e)) { Ldap.Drop(lc); }
                catch (Exception e) { throw Ldap.Error(e); }
            }
        }

        internal Dictionary<string, object[]> Load(string[] attrs)
        {
            return Do(lc =>
            {
                var e = Ldap.Search(lc, IsRootDse ? "" : dn, 0, "(objectClass=*)", attrs).FirstOrDefault();
                if (e == null) throw new LdapException("No Such Object", 32, null);
                if (attrs == null) native = e;
                return Ldap.Convert(lc, e);
            });
        }

        internal void Fill(Dictionary<string, object[]> values) { cache = values; fetched = new HashSet<string>(StringComparer.OrdinalIgnoreCase); }

        void Bind() { if (cache == null && !justCreated) RefreshCache(); }

        internal void RefreshCache()
        {
            if (justCreated) return;
            Fill(Load(null));
            if (properties != null) properties.map.Clear();
        }

        // Values of one attribute; an attribute not returned by "*" (nTSecurityDescriptor, constructed ones) is asked for by name.
        internal object[] Values(string name)
        {
            if (justCreated) return new object[0];
            Bind();
            object[] v;
            if (!cache.TryGetValue(name, out v) && fetched.Add(name))
            {
                Load(new[] { name }).TryGetValue(name, out v);
                cache[name] = v = v ?? new object[0];
            }
            return v ?? new object[0];
        }

        public string Name
        {
            get { Bind(); return IsRootDse ? "RootDSE" : Ldap.SplitDn(dn).FirstOrDefault() ?? ""; }
        }

        public string SchemaClassName
        {
            get { if (justCreated) return newClass; var c = Values("objectClass"); return c.Length > 0 ? c[c.Length - 1].ToString() : ""; }
        }

        /// <summary>
        /// Gives the Novell LdapEntry from a full load, or else the value dictionary, where the
        /// library gives the ADSI COM object. Reading it still forces the bind, which
        /// ValidateCredentials uses to test a password.
        /// </summary>
        public object NativeObject { get { Bind(); return (object)native ?? cache; } }

        public PropertyCollection Properties { get { return properties ?? (properties = new PropertyCollection(this)); } }

        public DirectoryEntries Children { get { return new DirectoryEntries(this); } }

        internal DirectoryEntry Parent
        {
            get { Bind(); return new DirectoryEntry(this, string.Join(",", Ldap.SplitDn(dn).Skip(1))); }
        }

        internal static DirectoryEntry Create(DirectoryEntry parent, string rdn, string schemaClassName)
        {
            string parentDn = parent.dn == "" ? parent.Do(lc => parent.dn) : parent.dn;
            return new DirectoryEntry(parent, rdn + "," + parentDn) { justCreated = true, newClass = schemaClassName };
        }

        public void CommitChanges()
        {
            if (deleted) return;
            try
            {
                if (justCreated)
                {
                    var set = new LdapAttributeSet { new LdapAttribute("objectClass", newClass) };
                    if (properties != null)
                        foreach (var p in properties.map.Values.Where(p => p.Count > 0 && !p.PropertyName.Equals("objectClass", StringComparison.OrdinalIgnoreCase)))
                            set.Add(Ldap.Attribute(p.PropertyName, p.Cast<object>()));
                    Do(lc => { lc.Add(new LdapEntry(dn, set), Ldap.Constraints(lc)); return 0; });
                    justCreated = false;
                    return;
                }
                if (properties == null) return;
                var mods = new List<LdapModification>();
                foreach (var p in properties.map.Values) mods.AddRange(p.Modifications());
                if (mods.Count > 0) Do(lc => { lc.Modify(dn, mods.ToArray(), Ldap.Constraints(lc)); return 0; });
            }
            finally { cache = null; properties = null; }
        }

        public void DeleteTree()
        {
            Do(lc =>
            {
                // Deletes the subtree one entry at a time, deepest DNs first, so each parent is
                // empty when it is removed; the library asks the server for a single tree delete
                // instead.
                foreach (var e in Ldap.Search(lc, dn, 2, "(objectClass=*)", new[] { "1.1" }).OrderByDescending(e => Ldap.SplitDn(e.DN).Count))
                    lc.Delete(e.DN);
                return 0;
            });
            deleted = true;
        }

        public static bool Exists(string path)
        {
            try { new DirectoryEntry(path).Bind(); return true; }
            catch (DirectoryServicesCOMException e) when (e.ErrorCode == unchecked((int)0x80072030)) { return false; }
        }

        public void Close() { cache = null; properties = null; }

        protected override void Dispose(bool disposing) { Close(); base.Dispose(disposing); }
    }

    public class DirectoryEntries : IEnumerable
    {
        readonly DirectoryEntry parent;
        internal DirectoryEntries(DirectoryEntry parent) { this.parent = parent; }

        public DirectoryEntry Add(string name, string schemaClassName) { return DirectoryEntry.Create(parent, name, schemaClassName); }

        public IEnumerator GetEnumerator()
        {
            return parent.Do(lc => Ldap.Search(lc, parent.dn, 1, "(objectClass=*)", null).Select(e =>
            {
                var child = new DirectoryEntry(parent, e.DN);
                child.Fill(Ldap.Convert(lc, e));
                return child;
            }).ToList()).GetEnumerator();
        }
    }

    public class PropertyCollection
    {
        readonly DirectoryEntry entry;
        internal readonly Dictionary<string, PropertyValueCollection> map = new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);
        internal PropertyCollection(DirectoryEntry entry) { this.entry = entry; }

        public PropertyValueCollection this[string propertyName]
        {
            get
            {
                PropertyValueCollection p;
                if (!map.TryGetValue(propertyName, out p)) map[propertyName] = p = new PropertyValueCollection(propertyName, entry.Values(propertyName));
                return p;
            }
        }
    }

    public class PropertyValueCollection : CollectionBase
    {
        readonly List<KeyValuePair<int, object[]>> changes = new List<KeyValuePair<int, object[]>>();
        readonly bool present;
        bool quiet;

        internal PropertyValueCollection(string name, object[] values)
        {
            PropertyName = name;
            present = values.Length > 0;
            Reset(values);
        }

        internal string PropertyName { get; private set; }

        void Reset(IEnumerable values) { quiet = true; InnerList.Clear(); foreach (object v in values) InnerList.Add(v); quiet = false; }

        void Note(int op, params object[] values) { changes.Add(new KeyValuePair<int, object[]>(op, values)); }

        public object Value
        {
            get { return Count == 0 ? null : Count == 1 ? InnerList[0] : InnerList.ToArray(); }
            set
            {
                Reset(value == null ? new object[0] : value is object[] ? (object[])value : new[] { value });
                changes.Clear();
                Note(LdapModification.REPLACE, InnerList.ToArray());
            }
        }

        public object this[int index] { get { return InnerList[index]; } }
        public int Add(object value) { return List.Add(value); }
        public void Remove(object value)
        {
            int i = InnerList.Cast<object>().ToList().FindIndex(v => v is string && value is string ? string.Equals((string)v, (string)value, StringComparison.OrdinalIgnoreCase) : Equals(v, value));
            if (i >= 0) RemoveAt(i); else Note(LdapModification.DELETE, value);
        }

        protected override void OnInsertComplete(int index, object value) { if (!quiet) Note(LdapModification.ADD, value); }
        protected override void OnRemoveComplete(int index, object value) { if (!quiet) Note(LdapModification.DELETE, value); }

        // Add/Remove of single values become LDAP add/delete of those values; Value = x a replace; clearing an absent attribute is a no-op.
        internal IEnumerable<LdapModification> Modifications()
        {
            bool has = present;
            foreach (var c in changes)
            {
                if (c.Key == LdapModification.REPLACE && c.Value.Length == 0)
                {
                    if (has) yield return new LdapModification(LdapModification.DELETE, new LdapAttribute(PropertyName));
                    has = false;
                    continue;
                }
                has |= c.Key != LdapModification.DELETE;
                yield return new LdapModification(c.Key, Ldap.Attribute(PropertyName, c.Value));
            }
        }
    }
}
