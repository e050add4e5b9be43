/*
 * Converts the account name to a SID and opens the local LSA policy with create-account and
 * lookup-names access. It then adds the single right named by privilegeName through
 * LsaAddAccountRights. check turns each nonzero NTSTATUS into a Win32 error code and throws it as
 * Win32Exception. The structs mirror the native LSA layouts passed through P/Invoke.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace SoldeVik.GPOAdmin.Common
{
    /// <summary>
    /// Grants a user right (e.g. SeServiceLogonRight) to an account in the local security policy
    /// through the Windows LSA. Any failure throws; where advapi32 does not exist the call throws
    /// too, and the callers log it.
    /// </summary>
    public class LsaWrapper
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_UNICODE_STRING { public ushort Length; public ushort MaximumLength; public IntPtr Buffer; }

        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_OBJECT_ATTRIBUTES { public int Length; public IntPtr RootDirectory; public IntPtr ObjectName; public int Attributes; public IntPtr SecurityDescriptor; public IntPtr SecurityQualityOfService; }

        private const int POLICY_CREATE_ACCOUNT = 0x10;
        private const int POLICY_LOOKUP_NAMES = 0x800;

        [DllImport("advapi32.dll")]
        private static extern uint LsaOpenPolicy(IntPtr systemName, ref LSA_OBJECT_ATTRIBUTES objectAttributes, int desiredAccess, out IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        private static extern uint LsaAddAccountRights(IntPtr policyHandle, byte[] accountSid, LSA_UNICODE_STRING[] userRights, int countOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaClose(IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        private static extern int LsaNtStatusToWinError(uint status);

        public void SetRight(string accountName, string privilegeName)
        {
            // Translate throws when the name does not resolve, which happens before any policy
            // handle or unmanaged memory exists.
            SecurityIdentifier sid = (SecurityIdentifier)new NTAccount(accountName).Translate(typeof(SecurityIdentifier));
            byte[] sidBytes = new byte[sid.BinaryLength];
            sid.GetBinaryForm(sidBytes, 0);

            LSA_OBJECT_ATTRIBUTES attributes = new LSA_OBJECT_ATTRIBUTES();
            // LsaOpenPolicy needs Length set to the struct size, with every other field left zero.
            // A zero system name selects the local machine.
            attributes.Length = Marshal.SizeOf(typeof(LSA_OBJECT_ATTRIBUTES));
            IntPtr policy;
            // If opening fails, this throws before the string is allocated, so nothing has to be
            // freed yet.
            check(LsaOpenPolicy(IntPtr.Zero, ref attributes, POLICY_CREATE_ACCOUNT | POLICY_LOOKUP_NAMES, out policy));
            LSA_UNICODE_STRING[] rights = new LSA_UNICODE_STRING[1];
            rights[0].Buffer = Marshal.StringToHGlobalUni(privilegeName);
            // Length counts bytes without the terminator. For "SeServiceLogonRight", 19 chars give
            // 38 bytes and MaximumLength 40, which covers the null that StringToHGlobalUni writes.
            rights[0].Length = (ushort)(privilegeName.Length * UnicodeEncodingSize);
            rights[0].MaximumLength = (ushort)(rights[0].Length + UnicodeEncodingSize);
            try
            {
                check(LsaAddAccountRights(policy, sidBytes, rights, 1));
            }
            finally
            {
                // The unmanaged string and the policy handle are both released, even when adding
                // the right throws.
                Marshal.FreeHGlobal(rights[0].Buffer);
                LsaClose(policy);
            }
        }

        private const int UnicodeEncodingSize = 2;

        private static void check(uint ntStatus)
        {
            // Zero is STATUS_SUCCESS; any other status becomes an exception carrying the matching
            // Win32 error code.
            if (ntStatus != 0)
                throw new Win32Exception(LsaNtStatusToWinError(ntStatus));
        }
    }
}
