// Stands in for the ActiveDs interop's SecurityDescriptor (IADsSecurityDescriptor): the owner as NETBIOS\account.
namespace ActiveDs
{
    public class SecurityDescriptor
    {
        public string Owner { get; set; }
    }
}
