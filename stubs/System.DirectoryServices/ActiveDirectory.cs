// Stand-in for System.DirectoryServices.ActiveDirectory (Forest, Domain, DomainController, schema partition): answered
// from the logon session's domain (GPOADMIN_DOMAIN, its DC GPOADMIN_DC) by reading RootDSE and the configuration partition.
using System.Collections;
using System.Linq;

namespace System.DirectoryServices.ActiveDirectory
{
    /// <summary>
    /// Builds forest and domain objects from LDAP reads. GetCurrentForest locates a DC for
    /// GPOADMIN_DOMAIN and reads the forest name and the configuration and schema contexts from its
    /// RootDSE. Domains lists domain crossRef entries under CN=Partitions. A domain's controllers
    /// are computers that match a userAccountControl bit filter, and its children are forest
    /// domains one label longer. NamingRoleOwner follows the Partitions role owner to its server's
    /// host name.
    /// </summary>
    public class ActiveDirectoryOperationException : Exception
    {
        internal ActiveDirectoryOperationException(string message) : base(message) { }
    }

    public abstract class ActiveDirectoryPartition
    {
        public string Name { get; internal set; }
    }

    public class ActiveDirectorySchema : ActiveDirectoryPartition { }

    public abstract class DirectoryServer
    {
        internal string Name { get; set; }
        public override string ToString() { return Name; }
    }

    public class DomainController : DirectoryServer { }

    public class DomainControllerCollection : ReadOnlyCollectionBase
    {
        internal DomainControllerCollection(IEnumerable items) { foreach (object i in items) InnerList.Add(i); }
    }

    public class DomainCollection : ReadOnlyCollectionBase
    {
        internal DomainCollection(IEnumerable items) { foreach (object i in items) InnerList.Add(i); }
    }

    public class Domain : ActiveDirectoryPartition
    {
        internal string nc;
        public Forest Forest { get; internal set; }

        public DirectoryEntry GetDirectoryEntry() { return new DirectoryEntry("LDAP://" + Name + "/" + nc); }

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

    public class Forest
    {
        internal string host, config, schema;

        public static Forest GetCurrentForest()
        {
            string domain = Ldap.Env("GPOADMIN_DOMAIN");
            if (domain == "") throw new ActiveDirectoryOperationException("Current security context is not associated with an Active Directory domain or forest.");
            var f = new Forest { host = Ldap.Locate(domain) };
            var rootDse = new DirectoryEntry("LDAP://" + f.host + "/RootDSE").Properties;
            f.Name = Ldap.DomainOf((string)rootDse["rootDomainNamingContext"].Value);
            f.config = (string)rootDse["configurationNamingContext"].Value;
            f.schema = (string)rootDse["schemaNamingContext"].Value;
            return f;
        }

        public string Name { get; private set; }
        public override string ToString() { return Name; }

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

        public ActiveDirectorySchema Schema { get { return new ActiveDirectorySchema { Name = schema }; } }
    }
}
