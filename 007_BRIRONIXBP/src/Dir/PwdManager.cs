using BRIRONIX.BL;
using BRIRONIX.BP.Helper;
using BRIRONIX.BP.IF.Dir;
using BRIRONIX.Log;

namespace BRIRONIX.BP.Dir
{
    /// <summary>
    /// Forgotten password: RetrievePwd mails the user a reset-password notice (its link carries
    /// the user ID and the time, encrypted with the reset key; ObjRetrieval.CheckResetExpiry reads
    /// it back), and ResetPassword then stores the new password. A blank user name or new
    /// password is refused before the database is asked.
    /// </summary>
    public class PwdManager : BaseManager, IPwdManager
    {
        #region Constructor logic

        public PwdManager(string ipAddr)
            : base(0, ipAddr)
        {
        }

        #endregion

        #region Public logic

        /// <returns>false when no user has the name.</returns>
        public bool RetrievePwd(string username)
        {
            if (string.IsNullOrWhiteSpace(username))
                throw new GARTEVIOException(ErrorCodeRef.LoginInvalidUsn, ErrorDescRef.LoginInvalidUsn);

            try
            {
                long userID = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetUserIDByName(username.Trim());
                if (userID <= 0)
                    return false;

                ProviderBP.CreateXporter(_ConnStr).SendAdhocEmail(userID, userID, AdhocType.RESETPASSWORD, 0, false);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.USER, ErrorLevel.NOTIFY);
                throw new GARTEVIOException(ErrorCodeRef.RetrievePwd, ErrorDescRef.RetrievePwd, ex);
            }

            return true;
        }

        public void ResetPassword(long userID, string newPwd)
        {
            if (string.IsNullOrEmpty(newPwd))
                throw new GARTEVIOException(ErrorCodeRef.ResetPwdError, ErrorDescRef.ResetPwdError);

            try
            {
                ProviderBL.CreateUserProvider(userID, _IPAddress, _ConnStr).ResetPassword(userID, newPwd);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.USER, ErrorLevel.UPDATE);
                throw new GARTEVIOException(ErrorCodeRef.ResetPwdError, ErrorDescRef.ResetPwdError, ex);
            }
        }

        #endregion
    }
}
