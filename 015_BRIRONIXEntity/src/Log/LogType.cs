/*
 * One log type code, UserViewMsg, whose value is fixed at 960.
 */
namespace BRIRONIX.Entity.Log
{
    public enum LogType
    {
        UserViewMsg = 960,
    }
}
