// Stands in for Microsoft.GroupPolicy.Management (GPDomain, GPSearchCriteria, GpoCollection, Gpo), over the GPMC stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using GPMGMTLib;

namespace Microsoft.GroupPolicy
{
    /// <summary>
    /// Turns a GPO-ID criterion into a GPMC search value as a braced GUID string, and wraps each
    /// GPO found so Description reads and writes its comment.
    /// </summary>
    public enum SearchProperty { GpoId }
    public enum SearchOperator { Equals }

    public class GPSearchCriteria
    {
        internal readonly GPMSearchCriteria Inner = new GPMSearchCriteria();
        public void Add(SearchProperty searchProperty, SearchOperator searchOperator, object value)
        {
            Inner.Add(GPMSearchProperty.gpoID, GPMSearchOperation.opEquals, value is Guid g ? g.ToString("B") : value?.ToString());
        }
    }

    public class GPDomain
    {
        readonly GPMDomain dom;
        public GPDomain(string domainName) { dom = new GPM().GetDomain(domainName, null, 1); }
        public GpoCollection SearchGpos(GPSearchCriteria criteria) => new GpoCollection(dom.SearchGPOs(criteria?.Inner ?? new GPMSearchCriteria()).Cast<GPMGPO>().Select(g => new Gpo(g)));
    }

    public class GpoCollection
    {
        readonly List<Gpo> items;
        internal GpoCollection(IEnumerable<Gpo> i) { items = i.ToList(); }
        public int Count => items.Count;
        public Gpo this[int index] => items[index];
    }

    public class Gpo
    {
        readonly GPMGPO g;
        internal Gpo(GPMGPO gpo) { g = gpo; }
        public string Description { get => g.Comment; set => g.Comment = value; }
    }
}
