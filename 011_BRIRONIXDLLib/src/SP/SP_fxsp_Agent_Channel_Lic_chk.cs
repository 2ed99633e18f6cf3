/*
 * Names the fxsp_Agent_Channel_Lic_chk procedure and its agent ID and licensed port count
 * parameters.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_Channel_Lic_chk
	{
		public static string SP_Name { get { return "fxsp_Agent_Channel_Lic_chk"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pLicPortCount { get { return "@xLicPortCount"; } }
	}
}
