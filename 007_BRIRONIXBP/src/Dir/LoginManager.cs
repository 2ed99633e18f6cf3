using BRIRONIX.BL;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BP.Helper;
using BRIRONIX.BP.IF.Dir;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Log;

namespace BRIRONIX.BP.Dir
{
    /// <summary>
    /// Signs a user in. A blank user name or password is refused before the database is asked.
    /// The user is then looked up by user name or sync user name; an internal user's password is
    /// checked by the database, an externally authenticated user's by a bind to the directory
    /// server of the user's domain. Unknown user or wrong password: Login gives false; a user that
    /// is not active is refused with UserPermInactive. After a successful login the
    /// login date is stored and UserID, UserName and AllowAutoLogin hold the user. Any other failure
    /// (the database) is logged and given as InternalErr.
    /// </summary>
    public class LoginManager : BaseManager, ILoginManager
    {
        #region Private declare
        private string _UserName = string.Empty;
        private bool _AllowAutoLogin;
        #endregion

        #region Constructor logic

        public LoginManager(string ipAddress, DbConnectionString connStr)
            : base(0, ipAddress, connStr)
        {
        }

        #endregion

        #region Public logic

        public long UserID
        {
            get { return _UserID; }
        }

        public string UserName
        {
            get { return _UserName; }
        }

        public bool AllowAutoLogin
        {
            get { return _AllowAutoLogin; }
        }

        public bool Login(string userName, string password)
        {
            if (string.IsNullOrWhiteSpace(userName))
                throw new GARTEVIOException(ErrorCodeRef.LoginInvalidUsn, ErrorDescRef.LoginInvalidUsn);
            if (string.IsNullOrEmpty(password))
                throw new GARTEVIOException(ErrorCodeRef.LoginInvalid, ErrorDescRef.LoginInvalid);

            try
            {
                IUsrRetrieval usrRetr = ProviderBL.CreateUsrRetrProvider(_ConnStr);
                LoggedUser user = usrRetr.GetLoggedUser(userName.Trim());
                if (user == null)
                    return false;
                if (!user.IsUserActive)
                    throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, ErrorDescRef.UserPermInactive);

                bool isValid;
                if (user.IsExternalAuth)
                {
                    ExtProfile profile = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetExtProfileByID(user.DomainID);
                    isValid = profile != null && ADSync.CreateConnection(profile.Provider, profile.Server,
                        string.IsNullOrWhiteSpace(user.SyncUserName) ? userName.Trim() : user.SyncUserName, password, profile.AuthType).Authentication();
                }
                else
                {
                    isValid = usrRetr.ValidateUser(user.UserName, password);
                }

                if (!isValid)
                    return false;

                _UserID = user.UserID;
                _UserName = user.UserName;
                _AllowAutoLogin = user.IsAutoLogin;
                ProviderBL.CreateUserProvider(_UserID, _IPAddress, _ConnStr).CreateLoginDate();
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.USER, ErrorLevel.AUTHENTICATE);
                throw ex;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.USER, ErrorLevel.AUTHENTICATE);
                throw new GARTEVIOException(ErrorCodeRef.InternalErr, ErrorDescRef.InternalErr, ex);
            }

            return true;
        }

        public LoggedUser GetLoggedUser(string username)
        {
            if (string.IsNullOrWhiteSpace(username))
                throw new GARTEVIOException(ErrorCodeRef.LoginInvalidUsn, ErrorDescRef.LoginInvalidUsn);

            try
            {
                return ProviderBL.CreateUsrRetrProvider(_ConnStr).GetLoggedUser(username.Trim());
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUser, ErrorDescRef.GetUser, ex);
            }
        }

        /// <summary>
        /// Ends the session of the user signed in here; the user stays unknown until the next
        /// Login.
        /// </summary>
        public void Logoff(long userID)
        {
            if (userID == _UserID)
            {
                _UserID = 0;
                _UserName = string.Empty;
                _AllowAutoLogin = false;
            }
        }

        #endregion
    }
}
