/*
 * Names the fxsp_ActionTrailLog_cr procedure and its five parameters: primary and secondary user,
 * action source, action and IP address.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_ActionTrailLog_cr
	{
		/// <summary>
		/// The procedure name has no "@" prefix, while every parameter name below keeps it.
		/// </summary>
		public static string SP_Name { get { return "fxsp_ActionTrailLog_cr"; } }
		public static string pPriUserID { get { return "@xPriUserID"; } }
		public static string pSecUserID { get { return "@xSecUserID"; } }
		public static string pActionSourceID { get { return "@xActionSourceID"; } }
		public static string pActionID { get { return "@xActionID"; } }
		public static string pActionIPAddr { get { return "@xActionIPAddr"; } }
	}
}
