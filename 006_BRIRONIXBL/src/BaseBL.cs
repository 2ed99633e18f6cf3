using BRIRONIX.DL.DC;

using BRIRONIX.Log;

namespace BRIRONIX.BL
{
    /// <summary>
    /// BL Base
    /// </summary>
    public abstract class BaseBL
    {
        #region Fields

        protected long _UserID;
        protected int _ResultID;
        protected DbConnectionString _ConnStr;

        protected string _IPAddr = string.Empty;

        #endregion

        /// <summary>
        /// BL Constructor
        /// </summary>
        /// <param name="userID">User ID</param>
        /// <param name="ipAddr">IP Address</param>
        /// <param name="connStr">DB Connection</param>
        public BaseBL(long userID, string ipAddr, DbConnectionString connStr)
        {
            // These values are set once at construction and used by derived classes for auditing
            // and data access.
            this._UserID = userID;
            this._IPAddr = ipAddr;
            // Zero means no result yet; ApprovalBL writes the action trail only when this becomes
            // positive.
            this._ResultID = 0;
            this._ConnStr = connStr;
        }
    }
}
