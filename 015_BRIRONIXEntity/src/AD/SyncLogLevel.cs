/*
 * Levels are numbered from 1, so default(SyncLogLevel), which is 0, has no name.
 */
namespace BRIRONIX.Entity.AD
{
    public enum SyncLogLevel
    {
        Info = 1,
        Error = 2,
        Debug = 3,
        All = 4,
    }
}
