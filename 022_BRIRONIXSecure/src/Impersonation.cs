using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace BRIRONIX.Secure
{
    /// <summary>
    /// Runs the calling thread as another Windows user. ImpersonateUserWithNewCredential uses the
    /// credentials for network access only (remote shares, printers) and is ended with
    /// TerminateImpersonation; ImpersonateLoggedUser logs the user on to this machine and is ended
    /// with RevertToSelf. Each returns false when the logon fails, and always on a system that is
    /// not Windows.
    /// </summary>
    public class Impersonation
    {
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_DEFAULT = 0;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool ImpersonateLoggedOnUser(IntPtr token);

        [DllImport("advapi32.dll", EntryPoint = "RevertToSelf", SetLastError = true)]
        private static extern bool Win32RevertToSelf();

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        private string _UserName = string.Empty;
        private string _Domain = string.Empty;
        private string _Password = string.Empty;

        private IntPtr _Token = IntPtr.Zero;
        private WindowsImpersonationContext _Context = null;

        public Impersonation(string userName, string domain, string password)
        {
            _UserName = userName;
            _Domain = string.IsNullOrWhiteSpace(domain) ? "." : domain;
            _Password = password;
        }

        /// <summary>
        /// Logon type NEW_CREDENTIALS: local work keeps the current identity, remote work uses the
        /// given user.
        /// </summary>
        public bool ImpersonateUserWithNewCredential()
        {
            if (!LogOn(LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50))
            {
                return false;
            }
            _Context = WindowsIdentity.Impersonate(_Token);
            return true;
        }

        /// <summary>
        /// Interactive logon on this machine; the thread takes the user's token until RevertToSelf.
        /// </summary>
        public bool ImpersonateLoggedUser()
        {
            if (!LogOn(LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT))
            {
                return false;
            }
            return ImpersonateLoggedOnUser(_Token);
        }

        /// <summary>
        /// Ends ImpersonateLoggedUser.
        /// </summary>
        public void RevertToSelf()
        {
            if (_Token != IntPtr.Zero)
            {
                Win32RevertToSelf();
                CloseToken();
            }
        }

        /// <summary>
        /// Ends ImpersonateUserWithNewCredential.
        /// </summary>
        public void TerminateImpersonation()
        {
            if (_Context != null)
            {
                _Context.Undo();
                _Context.Dispose();
                _Context = null;
            }
            CloseToken();
        }

        private bool LogOn(int logonType, int logonProvider)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return false;
            }
            return LogonUser(_UserName, _Domain, _Password, logonType, logonProvider, out _Token);
        }

        private void CloseToken()
        {
            if (_Token != IntPtr.Zero)
            {
                CloseHandle(_Token);
                _Token = IntPtr.Zero;
            }
        }
    }
}
