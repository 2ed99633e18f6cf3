/*
 * Names a group of fax channels for an agent, with ID, name and description as plain get/set
 * properties. FaxChannel has a ChannelGrpID property with the same xChannelGrpID tag.
 */
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Fax
{
	/// <summary>
	/// Summary description for FaxChannelGroup.
	/// </summary>
	public class FaxChannelGroup
	{
		private int _ChannelGrpID;
		private int _AgentID;
		/// <summary>
		/// Name and description start empty rather than null.
		/// </summary>
		private string _ChannelGrpName = string.Empty;
		private string _ChannelGrpDesc = string.Empty;

		public FaxChannelGroup()
		{
		}

		[DbField("xChannelGrpID")]
		public int ChannelGrpID
		{
			get { return _ChannelGrpID; }
			set { _ChannelGrpID = value; }
		}

		[DbField("xAgentID")]
		public int AgentID
		{
			get { return _AgentID; }
			set { _AgentID = value; }
		}

		[DbField("xChannelGrpName")]
		public string ChannelGrpName
		{
			get { return _ChannelGrpName; }
			set { _ChannelGrpName = value; }
		}

		[DbField("xChannelGrpDesc")]
		public string ChannelGrpDesc
		{
			get { return _ChannelGrpDesc; }
			set { _ChannelGrpDesc = value; }
		}
	}
}
