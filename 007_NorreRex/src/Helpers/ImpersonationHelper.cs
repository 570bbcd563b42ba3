/*
 * Impersonates a Windows account on the calling thread. ImpersonateValidUser logs on and keeps the
 * resulting context in a per-thread field, and UndoImpersonation reverts it, so both calls must
 * come from the same thread.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace NorreRex.Helpers
{
    /// <summary>
    /// Runs the current thread as another Windows account (LogonUser) until UndoImpersonation.
    /// </summary>
    public static class ImpersonationHelper
    {
        /// <summary>
        /// New-credentials logon: the given account is used only for outgoing network access, while
        /// local access keeps the process identity.
        /// </summary>
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        /// <summary>
        /// Each thread holds its own context, so an undo on another thread finds null and does
        /// nothing.
        /// </summary>
        [ThreadStatic]
        private static WindowsImpersonationContext m_context;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string _user, string _domain, string _password, int _logonType,
            int _logonProvider, out IntPtr _token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr _handle);

        public static void ImpersonateValidUser(string _user, string _domain, string _password)
        {
            // Reverts any earlier impersonation first, so its context is not overwritten and left
            // active.
            UndoImpersonation();
            IntPtr token;
            // SetLastError on the import lets GetLastWin32Error report why the logon failed.
            if (!LogonUser(_user, _domain, _password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out token))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            try
            {
                m_context = new WindowsIdentity(token).Impersonate();
            }
            finally
            {
                // The logon token is closed even when Impersonate throws.
                CloseHandle(token);
            }
        }

        public static void UndoImpersonation()
        {
            if (m_context != null)
            {
                m_context.Undo();
                m_context = null;
            }
        }
    }
}
