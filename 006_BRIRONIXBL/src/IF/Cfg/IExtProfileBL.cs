/*
 * Creates and updates external profiles. CreateSyncRecord returns a long identifier, and
 * UpdateSyncRecord takes that identifier with a status and error text.
 */
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.BL.IF.Cfg
{
    public interface IExtProfileBL
    {
        void Create(ExtProfile obj);
        void Update(ExtProfile obj);

        long CreateSyncRecord(ExtProfile obj, bool isAutoSync);
        void UpdateSyncRecord(long syncRecordID, int statusID, string errorInfo);
    }
}
