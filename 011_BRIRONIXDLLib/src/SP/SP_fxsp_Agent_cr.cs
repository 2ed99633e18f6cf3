/*
 * Names the fxsp_Agent_cr procedure and its eleven parameters. These cover server IP, name, label
 * and port, country and area codes, fax driver type, pPLK, pEFDR, agent ID and result ID, with the
 * server port declared last.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_cr
	{	
		public static string SP_Name { get { return "fxsp_Agent_cr"; } }
		public static string pServerIP { get { return "@xServerIP"; } }
		public static string pServerName { get { return "@xServerName"; } }
		public static string pServerLabel { get { return "@xServerLabel"; } }
		public static string pCountryCode { get { return "@xCountryCode"; } }
		public static string pAreaCode { get { return "@xAreaCode"; } }
		public static string pFaxDriverType { get { return "@xFaxDriverType"; } }
		public static string pPLK { get { return "@xPLK"; } }
		public static string pEFDR { get { return "@xEFDR"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pResultID { get { return "@xResultID"; } }
		public static string pServerPort { get { return "@xServerPort"; } }
	}
}
