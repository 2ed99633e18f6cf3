/*
 * Names the fxsp_ActionTrail_Respond procedure and its three parameters: action ID, error flag and
 * return message.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_ActionTrail_Respond
	{
		public static string SP_Name { get { return "fxsp_ActionTrail_Respond"; } }
		public static string pActionID { get { return "@xActionID"; } }
		public static string pIsActionError { get { return "@xIsActionError"; } }
		public static string pReturnActionMsg { get { return "@xReturnActionMsg"; } }
	}
}
