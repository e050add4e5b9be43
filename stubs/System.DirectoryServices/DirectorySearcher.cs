// Stand-in for System.DirectoryServices.DirectorySearcher and its result types (Windows ADSI IDirectorySearch), over
// Novell.Directory.Ldap: ADSI-typed values, an empty collection for an absent property, ADsPath, client-side Sort.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace System.DirectoryServices
{
    public enum SearchScope { Base = 0, OneLevel = 1, Subtree = 2 }

    public enum SortDirection { Ascending = 0, Descending = 1 }

    public class SortOption
    {
        public SortOption() { }
        public SortOption(string propertyName, SortDirection direction) { PropertyName = propertyName; Direction = direction; }
        public string PropertyName { get; set; }
        public SortDirection Direction { get; set; }
    }

    public class DirectorySearcher : Component
    {
        string filter = "(objectClass=*)";

        public DirectorySearcher() : this(null, null, null, SearchScope.Subtree) { }
        public DirectorySearcher(DirectoryEntry searchRoot) : this(searchRoot, null, null, SearchScope.Subtree) { }
        public DirectorySearcher(DirectoryEntry searchRoot, string filter) : this(searchRoot, filter, null, SearchScope.Subtree) { }
        public DirectorySearcher(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad) : this(searchRoot, filter, propertiesToLoad, SearchScope.Subtree) { }
        public DirectorySearcher(string filter) : this(null, filter, null, SearchScope.Subtree) { }
        public DirectorySearcher(string filter, string[] propertiesToLoad) : this(null, filter, propertiesToLoad, SearchScope.Subtree) { }
        public DirectorySearcher(string filter, string[] propertiesToLoad, SearchScope scope) : this(null, filter, propertiesToLoad, scope) { }
        public DirectorySearcher(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad, SearchScope scope)
        {
            SearchRoot = searchRoot; Filter = filter; SearchScope = scope; Sort = new SortOption();
            PropertiesToLoad = new StringCollection();
            if (propertiesToLoad != null) PropertiesToLoad.AddRange(propertiesToLoad);
        }

        public DirectoryEntry SearchRoot { get; set; }
        public string Filter { get { return filter; } set { filter = string.IsNullOrEmpty(value) ? "(objectClass=*)" : value.Trim().StartsWith("(") ? value : "(" + value + ")"; } }
        public SearchScope SearchScope { get; set; }
        public StringCollection PropertiesToLoad { get; private set; }
        public bool Asynchronous { get; set; }
        public SortOption Sort { get; set; }
        public int PageSize { get; set; }
        public int SizeLimit { get; set; }

        public SearchResult FindOne()
        {
            var r = Find(1);
            return r.Count > 0 ? r[0] : null;
        }

        public SearchResultCollection FindAll() { return Find(SizeLimit); }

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
                results = (Sort.Direction == SortDirection.Descending ? results.OrderByDescending(key, cmp) : results.OrderBy(key, cmp)).ToList();
            }
            if (limit > 0) results = results.Take(limit).ToList();
            return new SearchResultCollection(results, attrs ?? new string[0]);
        }
    }

    public class SearchResult
    {
        readonly DirectoryEntry root;
        internal SearchResult(string path, ResultPropertyCollection properties, DirectoryEntry root) { Path = path; Properties = properties; this.root = root; }
        public string Path { get; private set; }
        public ResultPropertyCollection Properties { get; private set; }
        public DirectoryEntry GetDirectoryEntry() { return new DirectoryEntry(Path, root.Username, root.PasswordValue, root.AuthenticationType); }
    }

    public class SearchResultCollection : MarshalByRefObject, ICollection, IDisposable
    {
        readonly List<SearchResult> items;
        internal SearchResultCollection(List<SearchResult> items, string[] loaded) { this.items = items; PropertiesLoaded = loaded; }
        public SearchResult this[int index] { get { return items[index]; } }
        public int Count { get { return items.Count; } }
        public string[] PropertiesLoaded { get; private set; }
        public bool Contains(SearchResult result) { return items.Contains(result); }
        public int IndexOf(SearchResult result) { return items.IndexOf(result); }
        public void CopyTo(SearchResult[] results, int index) { items.CopyTo(results, index); }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public void Dispose() { }
    }

    public class ResultPropertyCollection : DictionaryBase
    {
        internal void Set(string name, object[] values) { Dictionary[name.ToLowerInvariant()] = new ResultPropertyValueCollection(values); }

        public ResultPropertyValueCollection this[string name]
        {
            get { return (ResultPropertyValueCollection)Dictionary[name.ToLowerInvariant()] ?? new ResultPropertyValueCollection(new object[0]); }
        }

        public ICollection PropertyNames { get { return Dictionary.Keys; } }
        public ICollection Values { get { return Dictionary.Values; } }
        public bool Contains(string propertyName) { return Dictionary.Contains(propertyName.ToLowerInvariant()); }
        public void CopyTo(ResultPropertyValueCollection[] array, int index) { Dictionary.Values.CopyTo(array, index); }
    }

    public class ResultPropertyValueCollection : ReadOnlyCollectionBase
    {
        internal ResultPropertyValueCollection(object[] values) { InnerList.AddRange(values); }
        public object this[int index] { get { return InnerList[index]; } }
        public bool Contains(object value) { return InnerList.Contains(value); }
        public int IndexOf(object value) { return InnerList.IndexOf(value); }
        public void CopyTo(object[] values, int index) { InnerList.CopyTo(values, index); }
    }
}
