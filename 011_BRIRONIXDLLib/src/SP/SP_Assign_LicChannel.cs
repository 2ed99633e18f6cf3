/*
 * Holds an UPDATE text that sets one channel's enable flag and license column, plus the names of
 * its two parameters.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_Assign_LicChannel
	{
		public static string UpdateQuery { get { return 
						@"UPDATE dbo.fxtb_Agents_Channels WITH (ROWLOCK) 
								SET xEnabled = @xEnabled 
								,xChannelLic = dbo.fxfn_Encrypt(@xEnabled) 
								WHERE xChannelID = @xChannelID;"; } }
		public static string pChannelID { get { return "@xChannelID"; } }
		public static string pEnabled { get { return "@xEnabled"; } }
	}
}
