using System.Collections.Generic;
using System.Text;
using BRIRONIX.Broadcast;

namespace SelreLio.App_Code
{
    /// <summary>
    /// Message jobs the pages hand on to the fax agents.
    /// </summary>
    public static class Msg
    {
        /// <summary>
        /// Passes each route entry of cancelled messages ("serverIP||channel||messageID||EFDR") to
        /// the fax agent at serverIP, over the agents' notice broadcaster, so the agent ends the
        /// fax session on that channel.
        /// </summary>
        public static void CancelFax(List<string> routes)
        {
            using (UdpBroadcaster broadcaster = new UdpBroadcaster())
            {
                foreach (string route in routes)
                {
                    string serverIP = route.Split(new[] { "||" }, System.StringSplitOptions.None)[0];
                    broadcaster.Send(Encoding.UTF8.GetBytes(route), serverIP);
                }
            }
        }
    }
}
