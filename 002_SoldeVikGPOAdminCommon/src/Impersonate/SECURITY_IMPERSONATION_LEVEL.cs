/*
 * Impersonation levels with implicit values 0 to 3, from anonymous to delegation.
 */
namespace Impersonate
{
	public enum SECURITY_IMPERSONATION_LEVEL
	{
		SecurityAnonymous,
		SecurityIdentification,
		SecurityImpersonation,
		SecurityDelegation
	}
}
