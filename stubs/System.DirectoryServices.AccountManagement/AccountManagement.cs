// Stand-in for System.DirectoryServices.AccountManagement (PrincipalContext, GroupPrincipal, Principal): domain contexts
// answered over LDAP through the System.DirectoryServices stand-in, as the logon session (or simple binds for ValidateCredentials).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType { Domain = 1 }

    public enum IdentityType { Name = 1 }

    public class PrincipalException : Exception
    {
        internal PrincipalException(string message, Exception inner) : base(message, inner) { }
    }

    public class PrincipalServerDownException : PrincipalException
    {
        internal PrincipalServerDownException(string message, Exception inner) : base(message, inner) { }
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType, string name)
        {
            // A null or empty name takes GPOADMIN_DOMAIN from the environment, or empty if that is
            // unset, where the library would use the running security context's domain.
            Name = string.IsNullOrEmpty(name) ? Environment.GetEnvironmentVariable("GPOADMIN_DOMAIN") ?? "" : name;
        }

        internal string Name { get; private set; }

        // Serverless path of the domain root: the directory stand-in finds the domain's DC.
        internal string RootPath { get { return "LDAP://DC=" + string.Join(",DC=", Name.Split('.')); } }

        public bool ValidateCredentials(string userName, string password)
        {
            try
            {
                string bind = userName.IndexOfAny(new[] { '\\', '@' }) >= 0 ? userName : userName + "@" + Name;
                using (var e = new DirectoryEntry(RootPath, bind, password)) { object o = e.NativeObject; }
                return true;
            }
            catch (DirectoryServicesCOMException e) when (e.ErrorCode == unchecked((int)0x8007052E)) { return false; }
            catch (DirectoryServicesCOMException e) when (e.ErrorCode == unchecked((int)0x8007203A)) { throw new PrincipalServerDownException(e.Message, e); }
        }

        public void Dispose() { }
    }

    public abstract class Principal
    {
        internal PrincipalContext Context { get; set; }
        public string Name { get; internal set; }
        public string DistinguishedName { get; internal set; }

        internal static Principal From(PrincipalContext context, DirectoryEntry e)
        {
            var classes = e.Properties["objectClass"].Cast<object>().Select(c => c.ToString());
            Principal p = classes.Contains("group", StringComparer.OrdinalIgnoreCase) ? new GroupPrincipal() : (Principal)new UserPrincipal();
            p.Context = context;
            p.Name = (string)e.Properties["name"].Value;
            p.DistinguishedName = (string)e.Properties["distinguishedName"].Value;
            return p;
        }
    }

    public class UserPrincipal : Principal { }

    public class GroupPrincipal : Principal
    {
        public static GroupPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            var r = new DirectorySearcher(new DirectoryEntry(context.RootPath), "(&(objectClass=group)(name=" + Escape(identityValue) + "))").FindOne();
            return r == null ? null : (GroupPrincipal)From(context, r.GetDirectoryEntry());
        }

        static string Escape(string s)
        {
            return string.Concat(s.Select(c => "\\*()\0".IndexOf(c) >= 0 ? "\\" + ((int)c).ToString("x2") : c.ToString()));
        }

        // Direct members (the group's member values), each read from the directory.
        public PrincipalSearchResult<Principal> GetMembers()
        {
            var group = new DirectoryEntry("LDAP://" + DistinguishedName);
            return new PrincipalSearchResult<Principal>(group.Properties["member"].Cast<object>()
                .Select(m => From(Context, new DirectoryEntry("LDAP://" + m.ToString().Replace("/", "\\/")))).ToList());
        }
    }

    public class PrincipalSearchResult<T> : IEnumerable<T>
    {
        readonly List<T> items;
        internal PrincipalSearchResult(List<T> items) { this.items = items; }
        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
