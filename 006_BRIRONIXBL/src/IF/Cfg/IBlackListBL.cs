/*
 * Write operations for blacklist entries, subscriptions and publications. Create returns a long
 * identifier, update takes the whole object, and delete takes only the identifier; subscriptions
 * have no update.
 */
using BRIRONIX.Entity;
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.BL.IF.Cfg
{
    public interface IBlackListBL
    {
        long CreateEntry(BlackListEntry obj);
        void UpdateEntry(BlackListEntry obj);
        void DeleteEntry(long bleID);

        long CreateBLSubs(BlackListSub obj);
        void DeleteBLSubs(long blsID);

        long CreateBLPub(BlackListPub obj);
        void UpdateBLPub(BlackListPub obj);
        void DeleteBLPub(long blpID);
    }
}
