/*
 * Gathers string keys in one class so callers refer to names instead of repeating the dotted text.
 * Keys start with SYNC.CTRL for the two filter entries or SYNC.MAP for the per-field entries, and
 * the class holds no state or methods.
 */
namespace BRIRONIX.Entity.Lib
{
    public class SyncDictionary
    {
        /// <summary>
        /// Being const, each value is compiled into every assembly that uses it, so changing a
        /// string means rebuilding those callers too.
        /// </summary>
        public const string SyncCtrlFilter = "SYNC.CTRL.FILTER";
        public const string SyncCtrlFilterGroup = "SYNC.CTRL.FILTER.GROUP";
        public const string SyncMapCompany = "SYNC.MAP.COMPANY";
        public const string SyncMapDesc = "SYNC.MAP.DESC";
        public const string SyncMapDisplayName = "SYNC.MAP.DISPLAYNAME";
        public const string SyncMapEmail = "SYNC.MAP.EMAIL";
        public const string SyncMapFax = "SYNC.MAP.FAX";
        public const string SyncMapFirstName = "SYNC.MAP.FIRSTNAME";
        public const string SyncMapGroup = "SYNC.MAP.GROUP";
        public const string SyncMapLastName = "SYNC.MAP.LASTNAME";
        public const string SyncMapMiddleName = "SYNC.MAP.MIDDLENAME";
        public const string SyncMapPager = "SYNC.MAP.PAGER";
        public const string SyncMapPhone = "SYNC.MAP.PHONE";
        public const string SyncMapRoutingDigits = "SYNC.MAP.ROUTINGDIGITS";
        public const string SyncMapSyncID = "SYNC.MAP.SYNCID";
        public const string SyncMapUserName = "SYNC.MAP.USERNAME";
        public const string SyncMapDistinguishedName = "SYNC.MAP.DISTINGUISHEDNAME";
        public const string SyncMapSyncUserName = "SYNC.MAP.SYNCUSERNAME";
        public const string SyncMapCoverPage = "SYNC.MAP.COVERPAGE";
        public const string SyncMapPriority = "SYNC.MAP.PRIORITY";
    }
}
