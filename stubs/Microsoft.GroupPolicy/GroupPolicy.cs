// Stands in for Microsoft.GroupPolicy.Management (GPDomain, GPSearchCriteria, GpoCollection, Gpo), over the GPMC stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GPMGMTLib;

namespace Microsoft.GroupPolicy
{
    public enum SearchProperty { GpoId, DisplayName, GpoDomain, ComputerExtensions, UserExtensions, WmiFilter }
    public enum SearchOperator { Equals, NotEquals, Contains, NotContains }

    public class GPSearchCriteria
    {
        internal readonly GPMSearchCriteria Inner = new GPMSearchCriteria();
        public void Add(SearchProperty searchProperty, SearchOperator searchOperator, object value)
        {
            var p = searchProperty == SearchProperty.GpoId ? GPMSearchProperty.gpoID : searchProperty == SearchProperty.DisplayName ? GPMSearchProperty.gpoDisplayName
                : searchProperty == SearchProperty.ComputerExtensions ? GPMSearchProperty.gpoComputerExtensions : searchProperty == SearchProperty.UserExtensions ? GPMSearchProperty.gpoUserExtensions
                : searchProperty == SearchProperty.WmiFilter ? GPMSearchProperty.gpoWMIFilter : GPMSearchProperty.gpoDomain;
            var op = searchOperator == SearchOperator.Equals ? GPMSearchOperation.opEquals : searchOperator == SearchOperator.NotEquals ? GPMSearchOperation.opNotEquals
                : searchOperator == SearchOperator.Contains ? GPMSearchOperation.opContains : GPMSearchOperation.opNotContains;
            Inner.Add(p, op, value is Guid g ? g.ToString("B") : value?.ToString());
        }
    }

    public class GPDomain
    {
        readonly GPMDomain dom;
        public GPDomain() : this(null, null) { }
        public GPDomain(string domainName) : this(domainName, null) { }
        public GPDomain(string domainName, string domainController) { dom = new GPM().GetDomain(domainName, domainController, 1); }
        public GpoCollection SearchGpos(GPSearchCriteria criteria) => new GpoCollection(dom.SearchGPOs(criteria?.Inner ?? new GPMSearchCriteria()).Cast<GPMGPO>().Select(g => new Gpo(g)));
    }

    public class GpoCollection : IEnumerable<Gpo>
    {
        readonly List<Gpo> items;
        internal GpoCollection(IEnumerable<Gpo> i) { items = i.ToList(); }
        public int Count => items.Count;
        public Gpo this[int index] => items[index];
        public IEnumerator<Gpo> GetEnumerator() => items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Gpo
    {
        readonly GPMGPO g;
        internal Gpo(GPMGPO gpo) { g = gpo; }
        public Guid Id => new Guid(g.ID);
        public string DisplayName { get => g.DisplayName; set => g.DisplayName = value; }
        public string DomainName => g.DomainName;
        public DateTime CreationTime => g.CreationTime;
        public DateTime ModificationTime => g.ModificationTime;
        public string Description { get => g.Comment; set => g.Comment = value; }
    }
}
