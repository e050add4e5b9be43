// Stand-in for System.DirectoryServices.AccountManagement (PrincipalContext, GroupPrincipal, Principal): domain contexts
// answered over LDAP through the System.DirectoryServices stand-in, as the logon session (or simple binds for ValidateCredentials).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType { Machine = 0, Domain = 1, ApplicationDirectory = 2 }

    public enum IdentityType { SamAccountName = 0, Name = 1, UserPrincipalName = 2, DistinguishedName = 3, Sid = 4, Guid = 5 }

    public class PrincipalException : Exception
    {
        public PrincipalException(string message, Exception inner) : base(message, inner) { }
    }

    public class PrincipalServerDownException : PrincipalException
    {
        public PrincipalServerDownException(string message, Exception inner) : base(message, inner) { }
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType) : this(contextType, null) { }
        public PrincipalContext(ContextType contextType, string name)
        {
            ContextType = contextType;
            Name = string.IsNullOrEmpty(name) ? Environment.GetEnvironmentVariable("GPOADMIN_DOMAIN") ?? "" : name;
        }

        public ContextType ContextType { get; private set; }
        public string Name { get; private set; }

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

    public abstract class Principal : IDisposable
    {
        public PrincipalContext Context { get; internal set; }
        public string Name { get; internal set; }
        public string DistinguishedName { get; internal set; }
        public override string ToString() { return Name; }
        public void Dispose() { }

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
            string v = identityValue;
            switch (identityType)
            {
                case IdentityType.SamAccountName: v = "(sAMAccountName=" + Escape(v.Substring(v.IndexOf('\\') + 1)) + ")"; break;
                case IdentityType.Name: v = "(name=" + Escape(v) + ")"; break;
                case IdentityType.UserPrincipalName: v = "(userPrincipalName=" + Escape(v) + ")"; break;
                case IdentityType.DistinguishedName: v = "(distinguishedName=" + Escape(v) + ")"; break;
                case IdentityType.Sid: var sid = new SecurityIdentifier(v); var b = new byte[sid.BinaryLength]; sid.GetBinaryForm(b, 0); v = "(objectSid=" + Hex(b) + ")"; break;
                case IdentityType.Guid: v = "(objectGUID=" + Hex(new Guid(v).ToByteArray()) + ")"; break;
            }
            var r = new DirectorySearcher(new DirectoryEntry(context.RootPath), "(&(objectClass=group)" + v + ")").FindOne();
            return r == null ? null : (GroupPrincipal)From(context, r.GetDirectoryEntry());
        }

        static string Escape(string s)
        {
            return string.Concat(s.Select(c => "\\*()\0".IndexOf(c) >= 0 ? "\\" + ((int)c).ToString("x2") : c.ToString()));
        }

        static string Hex(byte[] b) { return string.Concat(b.Select(x => "\\" + x.ToString("x2"))); }

        // Direct members (the group's member values), each read from the directory.
        public PrincipalSearchResult<Principal> GetMembers()
        {
            var group = new DirectoryEntry("LDAP://" + DistinguishedName);
            return new PrincipalSearchResult<Principal>(group.Properties["member"].Cast<object>()
                .Select(m => From(Context, new DirectoryEntry("LDAP://" + m.ToString().Replace("/", "\\/")))).ToList());
        }
    }

    public class PrincipalSearchResult<T> : IEnumerable<T>, IDisposable
    {
        readonly List<T> items;
        internal PrincipalSearchResult(List<T> items) { this.items = items; }
        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
        public void Dispose() { }
    }
}
