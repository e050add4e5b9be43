// Stand-in for System.DirectoryServices.DirectorySearcher and its result types (Windows ADSI IDirectorySearch), over
// Novell.Directory.Ldap: ADSI-typed values, an empty collection for an absent property, ADsPath, client-side Sort.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace System.DirectoryServices
{
    /// <summary>
    /// Runs the search on the root entry's connection and builds results whose property names are
    /// lower-cased, adding adspath to each. Sorting is done client-side once all entries are in,
    /// and FindOne takes the first result after that. A property list holding only adspath asks the
    /// server for no attributes.
    /// </summary>
    public enum SearchScope { OneLevel = 1, Subtree = 2 }

    public enum SortDirection { Ascending = 0 }

    public class SortOption
    {
        /// <summary>
        /// The direction is dropped, so this stub sorts ascending only.
        /// </summary>
        public SortOption(string propertyName, SortDirection direction) { PropertyName = propertyName; }
        internal string PropertyName { get; }
    }

    public class DirectorySearcher : Component
    {
        string filter = "(objectClass=*)";

        public DirectorySearcher(DirectoryEntry searchRoot) : this(searchRoot, null, null) { }
        public DirectorySearcher(DirectoryEntry searchRoot, string filter) : this(searchRoot, filter, null) { }
        internal DirectorySearcher(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad)
        {
            SearchRoot = searchRoot; Filter = filter; SearchScope = SearchScope.Subtree;
            PropertiesToLoad = new StringCollection();
            if (propertiesToLoad != null) PropertiesToLoad.AddRange(propertiesToLoad);
        }

        internal DirectoryEntry SearchRoot { get; set; }
        public string Filter { set { filter = string.IsNullOrEmpty(value) ? "(objectClass=*)" : value.Trim().StartsWith("(") ? value : "(" + value + ")"; } }
        public SearchScope SearchScope { get; set; }
        internal StringCollection PropertiesToLoad { get; private set; }
        /// <summary>
        /// Stored but never read by Find, so every search here runs synchronously, unlike the
        /// library.
        /// </summary>
        public bool Asynchronous { get; set; }
        public SortOption Sort { get; set; }

        public SearchResult FindOne()
        {
            var r = Find(1);
            return r.Count > 0 ? r[0] : null;
        }

        public SearchResultCollection FindAll() { return Find(0); }

        SearchResultCollection Find(int limit)
        {
            DirectoryEntry root = SearchRoot ?? new DirectoryEntry();
            string[] attrs = PropertiesToLoad.Count == 0 ? null
                : PropertiesToLoad.Cast<string>().Where(p => !p.Equals("adspath", StringComparison.OrdinalIgnoreCase)).DefaultIfEmpty("1.1").ToArray();
            var results = root.Do(lc => Ldap.Search(lc, root.dn, (int)SearchScope, filter, attrs).Select(e =>
            {
                string path = root.PathOf(e.DN);
                var props = new ResultPropertyCollection();
                foreach (var a in Ldap.Convert(lc, e)) props.Set(a.Key, a.Value);
                props.Set("adspath", new object[] { path });
                return new SearchResult(path, props, root);
            }).ToList());
            if (Sort != null && !string.IsNullOrEmpty(Sort.PropertyName))
            {
                Func<SearchResult, object> key = r => r.Properties[Sort.PropertyName].Count > 0 ? r.Properties[Sort.PropertyName][0] : null;
                var cmp = Comparer<object>.Create((a, b) => a is IComparable && b != null && a.GetType() == b.GetType() ? ((IComparable)a).CompareTo(b)
                    : string.Compare(a == null ? null : a.ToString(), b == null ? null : b.ToString(), StringComparison.CurrentCultureIgnoreCase));
                results = results.OrderBy(key, cmp).ToList();
            }
            if (limit > 0) results = results.Take(limit).ToList();
            return new SearchResultCollection(results);
        }
    }

    public class SearchResult
    {
        readonly DirectoryEntry root;
        internal SearchResult(string path, ResultPropertyCollection properties, DirectoryEntry root) { Path = path; Properties = properties; this.root = root; }
        public string Path { get; private set; }
        public ResultPropertyCollection Properties { get; private set; }
        public DirectoryEntry GetDirectoryEntry() { return new DirectoryEntry(Path, root.Username, root.PasswordValue); }
    }

    public class SearchResultCollection : MarshalByRefObject, IEnumerable
    {
        readonly List<SearchResult> items;
        internal SearchResultCollection(List<SearchResult> items) { this.items = items; }
        internal SearchResult this[int index] { get { return items[index]; } }
        internal int Count { get { return items.Count; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ResultPropertyCollection : DictionaryBase
    {
        internal void Set(string name, object[] values) { Dictionary[name.ToLowerInvariant()] = new ResultPropertyValueCollection(values); }

        public ResultPropertyValueCollection this[string name]
        {
            get { return (ResultPropertyValueCollection)Dictionary[name.ToLowerInvariant()] ?? new ResultPropertyValueCollection(new object[0]); }
        }
    }

    public class ResultPropertyValueCollection : ReadOnlyCollectionBase
    {
        internal ResultPropertyValueCollection(object[] values) { InnerList.AddRange(values); }
        public object this[int index] { get { return InnerList[index]; } }
    }
}
