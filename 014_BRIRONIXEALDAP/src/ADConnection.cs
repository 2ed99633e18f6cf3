/*
 * Holds the settings for binding to a directory server through System.DirectoryServices and makes
 * DirectoryEntry objects from them. The header, provider, server, credentials and authentication
 * type are set in the constructor. Path is rebuilt from the provider and server each time it is
 * read. Authentication opens an entry at that path and forces a bind, returns the result as a bool
 * and keeps any failure text in AuthError.
 */
using System;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;

namespace BRIRONIX.EA.LDAP
{
	public class ADConnection
	{
		#region Property Decliration
		private string _UserName = string.Empty;
		private string _Password = string.Empty;
		private string _Server = string.Empty;

		private string _AuthError = string.Empty;
        private AuthenticationTypes _AuthType;
        private ADProvider _Provider;
        private DirectoryHeader _DirHeader;

        public String UserName
        {
            get {
                return this._UserName;
            }
            set
            {
                this._UserName = value;
            }
        }

        public AuthenticationTypes AuthType
        {
            get
            {
                return _AuthType;
            }
            set
            {
                _AuthType = value;
            }
        }

        public String Server
        {
            get
            {
                return _Server;
            }
            set
            {
                this._Server = value;
            }
        }

        public ADProvider Provider
        {
            get
            {
                return _Provider;
            }
            set
            {
                this._Provider = value;
            }
        }

        /// <summary>
        /// Each read builds a new DirectoryServer context, so changes to Server or UserName show up
        /// in the next read.
        /// </summary>
        public DirectoryContext Context
        {
            get
            {

                return new DirectoryContext(DirectoryContextType.DirectoryServer,
                                    Server, UserName, Password);
            }
        }

        /// <summary>
        /// The password has no setter and can only be given through the constructor.
        /// </summary>
        public String Password
        {
            get { return this._Password; }
        }

        public String AuthError
		{
			get { return this._AuthError; }
		}

        public DirectoryHeader DirHeader
        {
            get
            {
                return this._DirHeader;
            }
        }

        public string Path
        {
            get
            {
                string serverPath = Server;
                if (Server.Contains("://"))
                {
                    serverPath = Server.Substring(Server.IndexOf("://") + "://".Length).Trim();
                }
                return Provider.ToString() + "://" + serverPath;
            }
        }
		#endregion

		#region Constructor & Destructor

        public ADConnection(DirectoryHeader header, ADProvider provider, string server, string userName, String password, AuthenticationTypes authType)
        {
            _DirHeader = header;
            _Provider = provider;
            _Server = server;
            _UserName = userName;

            _Password = password;
            _AuthType = authType;
        }

		#endregion

		#region Method Declaration

		public DirectoryEntry CreateADConnection(string path)
		{
			try
			{
                return new DirectoryEntry(path, UserName, Password, AuthType);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        public DirectoryEntry CreateADConnection()
        {
            return CreateADConnection(Path);
        }

		public bool Authentication()
		{
			bool isSuccess = true;
			try
			{
				// Creating a DirectoryEntry does not contact the server, but reading NativeObject
				// forces the bind, so bad credentials or an unreachable server raise exceptions
				// here.
				Object connection = CreateADConnection().NativeObject;
			}
			catch (DirectoryServicesCOMException DSCOMex)
			{
                // AuthError is only written on failure, so after a later successful call it still
                // holds the earlier text.
                _AuthError = DSCOMex.Message;
				isSuccess = false;
			}
			catch (Exception ex)
			{
				_AuthError = ex.Message;
				isSuccess = false;
			}

			return isSuccess;
        }
		#endregion

    }

}
