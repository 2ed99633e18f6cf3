/*
 * Manages purge profiles and runs purges. ExePurge runs by a code and returns a DataTable,
 * ExePurgeByMsg targets one message, and the two log-cleanup methods each return an int.
 */
using System.Data;
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.BL.IF.Cfg
{
    public interface IPurgeBL
    {
        void CreateProfile(PurgeProfile obj);
        void UpdateProfile(PurgeProfile obj);
        void UpdateProfileInclChild(PurgeProfile obj);
        DataTable ExePurge(string sigCode, bool isDebug);
        void ExePurgeByMsg(long userID, long userMsgID, long msgID, bool delPermanent, bool isDebug);
        int PurgeActionTrail();
        int PurgeErrLogs();
    }
}
