/*
 * Works out folder paths from the application's base directory: the directory itself, its parent,
 * and a Temp folder inside the parent. All three are computed once in the constructor, and the two
 * mapping methods then join relative names onto them with a backslash.
 */
using System;

namespace BRIRONIX.Network.IO{
    public class AppServer{
		
		//
		// Used to return the server path
		//
        private string _ServerPath = String.Empty;
		
		//
		// Used to return the outside server path
		//
		private string _OutServerPath = String.Empty;

        /// <summary>
        /// Built from the parent path, so a base directory of C:\app\bin\ gives C:\app\Temp here.
        /// </summary>
        private string _TempPath = String.Empty;

        #region public

        public string ServerPath
        {
            get
            {
                return this._ServerPath;
            }
        }

        public string OutServerPath
        {
            get
            {
                return this._OutServerPath;
            }
        }

        #endregion

        #region construct

        public AppServer()
        {
            this._ServerPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
            // Cuts at the last slash or backslash to get the parent. If the base directory has no
            // separator, LastIndexOfAny returns -1 and Substring throws.
            this._OutServerPath = this._ServerPath.Substring(0, this._ServerPath.LastIndexOfAny(new char[] { '\\', '/' })).TrimEnd('\\', '/');

            this._TempPath = string.Format("{0}\\Temp", this._OutServerPath);
        }

        #endregion

        #region public methods

        public string MapPath(string path, bool useServerPath)
        {
            return String.Format("{0}\\{1}", (useServerPath ? this._ServerPath : this._OutServerPath), path);
        }

        public string MapTempPath(string path)
        {
            return string.Format("{0}\\{1}", this._TempPath, path);
        }
        #endregion
    }
}
