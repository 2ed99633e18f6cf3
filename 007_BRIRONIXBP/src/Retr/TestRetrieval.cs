/*
 * Builds an outbound dial string for a user and a given fax agent, board and port by loading the
 * user and their language setting and passing them to a router. Failures come back as text
 * starting with "ERROR: " instead of an exception.
 */
using System;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Dir;
using BRIRONIX.BP.Helper;

namespace BRIRONIX.BP.Retr
{
    public static class TestRetrieval
    {
        public static string GetDialString(long userID, bool isRawFax, string routeDigit, int faxAgentID, string boardID, int portID)
        {
            String dialString = String.Empty;
            try
            {
                // One connection object serves the user lookup, the config lookup and the router.
                DbConnectionString dbcs = new DbConnectionString(true);
                User user = Retrieval.GetUserByID(userID, dbcs);
                var router = new Router(userID, Retrieval.GetConfigValue(userID, "CULTURE.LANGUAGE", dbcs), dbcs);
                OBRoute route = new OBRoute() { AgentID = faxAgentID, BoardID = boardID, PortID = portID };
                dialString = router.GetDialString(isRawFax, routeDigit, route, user.DomainID);
            }
            catch (GARTEVIOException fxo)
            {
                dialString = String.Format("ERROR: {0}", fxo.Description);
            }
            catch (Exception e)
            {
                dialString = String.Format("ERROR: {0}", e.Message);
            }
            // Callers must check for the "ERROR: " prefix to tell failures from real dial strings.
            return dialString;
        }
    }
}
