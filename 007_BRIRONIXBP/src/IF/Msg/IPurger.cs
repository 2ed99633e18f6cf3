/*
 * Declares purge calls: items by a string id returned as an ArrayList, plus error logs and action
 * trails, which each report a bool.
 */
using System.Collections;

namespace BRIRONIX.BP.IF.Msg
{
    public interface IPurger
    {
        ArrayList PurgeItems(string id, bool debug);
        bool PurgeErrorLogs();
        bool PurgeActionTrails();
    }
}
