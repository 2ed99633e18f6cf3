using System;

namespace BRIRONIX.BP
{
	#region Message direction, dial rule and address type

	/// <summary>
	/// Zero means no direction, so a default value is never read as outbound.
	/// </summary>
	public enum MsgType {
		None     = 0,
		Outbound = 1,
		Inbound  = 2
	}

	// Type of dial rule to apply in sending a fax.
	internal enum DialRule {
		/// <summary>
		/// The two combined values name the order the rules are tried in, agent first for 3 and
		/// domain first for 4.
		/// </summary>
		none              = 0,
		agent             = 1,
		domain            = 2,
		agentthendomain   = 3,
		domainthenagent   = 4
	}

	// Address types mapped to O5DST_ADR.dst_adrT
	internal enum AddressType {
		none        = 0,
		email       = 1,
		fax         = 2,
		http        = 3,
		ftp         = 4,
		file        = 5,
		printer     = 6,
		mobile      = 7,
		addresspath = 8,
		faxraw      = 9,
		phone		= 10,
        internaluser = 11,
        csidorcallerid = 12
	}

	#endregion
}
