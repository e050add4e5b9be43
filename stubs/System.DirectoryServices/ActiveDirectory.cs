// Stand-in for System.DirectoryServices.ActiveDirectory (Forest, Domain, DomainController, schema partition): answered
// from the logon session's domain (GPOADMIN_DOMAIN, its DC GPOADMIN_DC) by reading RootDSE and the configuration partition.
using System.Collections;
using System.Linq;

namespace System.DirectoryServices.ActiveDirectory
{
    public class ActiveDirectoryOperationException : Exception
    {
        public ActiveDirectoryOperationException() { }
        public ActiveDirectoryOperationException(string message) : base(message) { }
        public ActiveDirectoryOperationException(string message, Exception inner) : base(message, inner) { }
    }

    public abstract class ActiveDirectoryPartition : IDisposable
    {
        public string Name { get; internal set; }
        public override string ToString() { return Name; }
        public abstract DirectoryEntry GetDirectoryEntry();
        public void Dispose() { }
    }

    public class ActiveDirectorySchema : ActiveDirectoryPartition
    {
        internal string host;
        public override DirectoryEntry GetDirectoryEntry() { return new DirectoryEntry("LDAP://" + host + "/" + Name); }
    }

    public abstract class DirectoryServer : IDisposable
    {
        public string Name { get; internal set; }
        public override string ToString() { return Name; }
        public void Dispose() { }
    }

    public class DomainController : DirectoryServer { }

    public class DomainControllerCollection : ReadOnlyCollectionBase
    {
        internal DomainControllerCollection(IEnumerable items) { foreach (object i in items) InnerList.Add(i); }
        public DomainController this[int index] { get { return (DomainController)InnerList[index]; } }
        public bool Contains(DomainController domainController) { return InnerList.Contains(domainController); }
        public int IndexOf(DomainController domainController) { return InnerList.IndexOf(domainController); }
    }

    public class DomainCollection : ReadOnlyCollectionBase
    {
        internal DomainCollection(IEnumerable items) { foreach (object i in items) InnerList.Add(i); }
        public Domain this[int index] { get { return (Domain)InnerList[index]; } }
        public bool Contains(Domain domain) { return InnerList.Contains(domain); }
        public int IndexOf(Domain domain) { return InnerList.IndexOf(domain); }
    }

    public class Domain : ActiveDirectoryPartition
    {
        internal string nc;
        public Forest Forest { get; internal set; }

        public static Domain GetCurrentDomain() { var f = Forest.GetCurrentForest(); return f.Domains.Cast<Domain>().First(d => d.Name.Equals(f.logon, StringComparison.OrdinalIgnoreCase)); }

        public override DirectoryEntry GetDirectoryEntry() { return new DirectoryEntry("LDAP://" + Name + "/" + nc); }

        public DomainControllerCollection DomainControllers
        {
            get
            {
                var s = new DirectorySearcher(new DirectoryEntry("LDAP://" + Ldap.Locate(Name) + "/" + nc),
                    "(&(objectCategory=computer)(userAccountControl:1.2.840.113556.1.4.803:=8192))", new[] { "dNSHostName" });
                return new DomainControllerCollection(s.FindAll().Cast<SearchResult>().Where(r => r.Properties["dNSHostName"].Count > 0)
                    .Select(r => new DomainController { Name = r.Properties["dNSHostName"][0].ToString() }));
            }
        }

        public DomainCollection Children
        {
            get { return new DomainCollection(Forest.Domains.Cast<Domain>().Where(d => d.Name.EndsWith("." + Name, StringComparison.OrdinalIgnoreCase) && d.Name.Count(c => c == '.') == Name.Count(c => c == '.') + 1)); }
        }
    }

    public class Forest : IDisposable
    {
        internal string logon, host, config, schema;

        public static Forest GetCurrentForest()
        {
            string domain = Ldap.Env("GPOADMIN_DOMAIN");
            if (domain == "") throw new ActiveDirectoryOperationException("Current security context is not associated with an Active Directory domain or forest.");
            var f = new Forest { logon = domain, host = Ldap.Locate(domain) };
            var rootDse = new DirectoryEntry("LDAP://" + f.host + "/RootDSE").Properties;
            f.Name = Ldap.DomainOf((string)rootDse["rootDomainNamingContext"].Value);
            f.config = (string)rootDse["configurationNamingContext"].Value;
            f.schema = (string)rootDse["schemaNamingContext"].Value;
            return f;
        }

        public string Name { get; private set; }
        public override string ToString() { return Name; }
        public void Dispose() { }

        public DomainCollection Domains
        {
            get
            {
                var s = new DirectorySearcher(new DirectoryEntry("LDAP://" + host + "/CN=Partitions," + config),
                    "(&(objectClass=crossRef)(systemFlags:1.2.840.113556.1.4.803:=2))", new[] { "dnsRoot", "nCName" });
                return new DomainCollection(s.FindAll().Cast<SearchResult>().Select(r => new Domain
                {
                    Name = r.Properties["dnsRoot"][0].ToString(), nc = r.Properties["nCName"][0].ToString(), Forest = this
                }));
            }
        }

        public DomainController NamingRoleOwner
        {
            get
            {
                var ntds = new DirectoryEntry("LDAP://" + host + "/CN=Partitions," + config).Properties["fSMORoleOwner"].Value.ToString();
                var server = new DirectoryEntry("LDAP://" + host + "/" + ntds).Parent;
                return new DomainController { Name = server.Properties["dNSHostName"].Value.ToString() };
            }
        }

        public ActiveDirectorySchema Schema { get { return new ActiveDirectorySchema { Name = schema, host = host }; } }
    }
}
