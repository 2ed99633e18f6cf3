/*
 * Abstract base that gives derived managers a caller user ID, an IP address and a database
 * connection string, which each constructor fills in.
 */
using BRIRONIX.DL.DC;
using BRIRONIX.Entity;
using log4net;
using BRIRONIX.Secure;

namespace BRIRONIX.BP
{
    public abstract class BaseManager
    {
        protected long _UserID;
        protected DbConnectionString _ConnStr;
        protected string _IPAddress = string.Empty;
        /// <summary>
        /// Leaves _UserID at 0 and _IPAddress empty.
        /// </summary>
        public BaseManager()
        {
            _ConnStr = new DbConnectionString(true);
            
        }
        public BaseManager(long userID, string ipAddr)
        {
            _ConnStr = new DbConnectionString(true);
            _UserID = userID;
            _IPAddress = ipAddr;
        }

        /// <summary>
        /// Stores the caller's connection string instead of building a new one.
        /// </summary>
        public BaseManager(long userID, string ipAddr, DbConnectionString connStr)
        {
            _ConnStr = connStr;
            _UserID = userID;
            _IPAddress = ipAddr;
        }
    }
}
