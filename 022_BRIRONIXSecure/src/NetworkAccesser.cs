/*
 * Holds a Windows network connection for the lifetime of an object. Access checks the platform,
 * asks mpr.dll's WNetAddConnection2 to connect to the computer's name and returns an instance that
 * remembers that name. Dispose cancels the connection by the same name, so a using block ties the
 * connection to its scope.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BRIRONIX.Secure
{
    /// <summary>
    /// Opens a connection to \\computer with the given user (Windows networking) until disposed.
    /// An empty user connects with the current credentials. Throws when the connection is refused,
    /// and on a system that is not Windows.
    /// </summary>
    public class NetworkAccesser : IDisposable
    {
        private const int RESOURCETYPE_ANY = 0;

        /// <summary>
        /// Sequential layout with Unicode strings matches the Win32 NETRESOURCE that the
        /// wide-character API reads. Being a class, it is marshalled as the pointer that
        /// WNetAddConnection2 takes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NETRESOURCE
        {
            public int dwScope = 0;
            public int dwType = RESOURCETYPE_ANY;
            public int dwDisplayType = 0;
            public int dwUsage = 0;
            /// <summary>
            /// A null local name makes a connection without redirecting a drive letter or device.
            /// </summary>
            public string lpLocalName = null;
            public string lpRemoteName = null;
            public string lpComment = null;
            public string lpProvider = null;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NETRESOURCE netResource, string password, string userName, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);

        private string _RemoteName = string.Empty;

        private NetworkAccesser(string remoteName)
        {
            _RemoteName = remoteName;
        }

        public static NetworkAccesser Access(string computerName, string userName, string password)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                throw new PlatformNotSupportedException("Network share access needs Windows networking!");
            }

            // A computer name of server1 gives the remote name \\server1; Dispose later cancels
            // that same string.
            string remoteName = string.Format(@"\\{0}", computerName);
            NETRESOURCE resource = new NETRESOURCE { lpRemoteName = remoteName };
            // A blank or whitespace password or user becomes null, which makes Windows use the
            // current user's name or password. Flags 0 keeps the connection from being remembered
            // for later logons.
            int result = WNetAddConnection2(resource,
                string.IsNullOrWhiteSpace(password) ? null : password,
                string.IsNullOrWhiteSpace(userName) ? null : userName,
                0);
            if (result != 0)
            {
                // A non-zero result is a Win32 error code. Win32Exception keeps it in
                // NativeErrorCode and takes its system message.
                throw new Win32Exception(result);
            }
            return new NetworkAccesser(remoteName);
        }

        public void Dispose()
        {
            // Emptying the name after the cancel makes a second Dispose do nothing. Force true
            // cancels the connection even with files open on it, and the cancel's return code is
            // not read.
            if (!string.IsNullOrEmpty(_RemoteName))
            {
                WNetCancelConnection2(_RemoteName, 0, true);
                _RemoteName = string.Empty;
            }
        }
    }
}
