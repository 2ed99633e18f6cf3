/*
 * Converts paths on mapped network drives to UNC form and extracts the machine name from a UNC
 * path. GetUNCPath asks the Windows networking API which share a drive letter is mapped to, and
 * returns every other path unchanged. FileManager passes the result on to GetRemotePCName to
 * choose the machine to connect to.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace BRIRONIX.Network.IO
{
    public static class FilePath
    {
        [DllImport("mpr.dll", EntryPoint = "WNetGetConnection", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int WNetGetConnection(
        [MarshalAs(UnmanagedType.LPTStr)] string localName,
        [MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName,
        ref int length);

        public static string GetUNCPath(string originalPath)
        {
            StringBuilder sb = new StringBuilder(2000);
            int size = sb.Capacity;

            // look for the {LETTER}: combination ...
            if (originalPath.Length > 2 && originalPath[1] == ':')
            {
                // don't use char.IsLetter here - as that can be misleading
                // the only valid drive letters are a-z && A-Z.
                char c = originalPath[0];
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
                {
                    // With Z: mapped to "\\srv\share", "Z:\docs\a.txt" gives the share name plus
                    // "docs\a.txt", which is "\\srv\share\docs\a.txt". A non-zero result, as for a
                    // local drive, falls through and the path is returned unchanged.
                    int error = WNetGetConnection(originalPath.Substring(0, 2), sb, ref size);
                    if (error == 0)
                    {
                        DirectoryInfo dir = new DirectoryInfo(originalPath);

                        string path = Path.GetFullPath(originalPath).Substring(Path.GetPathRoot(originalPath).Length);
                        return Path.Combine(sb.ToString().TrimEnd(), path);
                    }
                }
            }

            return originalPath;
        }

        public static string GetRemotePCName(string uncPath)
        {
            string name = string.Empty;
            // Skips the two leading backslashes, so "\\srv\share\x" yields "srv". Non-UNC paths
            // return the local machine name.
            if (uncPath.StartsWith(@"\"))
            {
                string rest = uncPath.Substring(2);
                int sep = rest.IndexOf(@"\");
                name = (sep < 0 ? rest : rest.Substring(0, sep)).Trim();
            }
            else
            {
                name = Environment.MachineName;
            }

            return name;
        }
    }
}
