/*
 * Names the fxsp_Duplicate_FaxAddr procedure and its six parameters: a cleansed fax address, a
 * message transmit ID, and the server IP, agent ID, module number and port number.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Duplicate_FaxAddr
	{
		public static string SP_Name { get { return "fxsp_Duplicate_FaxAddr"; } }
		public static string pFaxCleansedAddr { get { return "@xFaxCleansedAddr"; } }
		public static string pMsgTransmitID { get { return "@xMsgTransmitID"; } }
		public static string pServerIP { get { return "@xServerIP"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pModuleNo { get { return "@xModuleNo"; } }
		public static string pPortNo { get { return "@xPortNo"; } }
	}
}
