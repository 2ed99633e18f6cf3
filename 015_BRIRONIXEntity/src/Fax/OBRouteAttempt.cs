/*
 * Holds one numbered attempt tied to an OBRoute through OBRouteID. It has its own creation, update
 * and last-use dates and an active flag. It also carries the same connection settings as OBRoute:
 * server type, agent, server IP, port assignment, board, port and two remote username and password
 * pairs. Every property is a plain get/set over a private field, tagged with the same DbField
 * names OBRoute uses for the shared settings. Nothing here keeps those values in step with the
 * parent route, so they can differ once either side is changed.
 */
using System;

using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Fax
{
	/// <summary>
	/// Summary description for OBRouteAttempt.
	/// </summary>
	public class OBRouteAttempt
	{
		private int _AttemptID;
		private int _OBRouteID;
		/// <summary>
		/// AttemptNo is a plain int that starts at 0, with no range or uniqueness check in this
		/// class.
		/// </summary>
		private int _AttemptNo;
		private DateTime _CrDate;
		private DateTime _LastUpdDate;
		/// <summary>
		/// CrDate, LastUpdDate and LastUsedDate all stay at DateTime.MinValue until set, while
		/// IsActive starts true.
		/// </summary>
		private DateTime _LastUsedDate;
		private bool _IsActive = true;
		/// <summary>
		/// ServerType starts at 0 here rather than the 1 that OBRoute uses, so an attempt built
		/// without setting it reports 0.
		/// </summary>
		private int _ServerType;
		private int _AgentID;
		private string _ServerIP = string.Empty;
		private string _PortAssignMethod = string.Empty;
		private string _BoardID = string.Empty;
		private int _PortID;
		/// <summary>
		/// The credential pairs are held exactly as given and are tagged xRmtUsn1, xRmtPwd1,
		/// xRmtUsn2 and xRmtPwd2, matching OBRoute.
		/// </summary>
		private string _RemoteUsername1 = string.Empty;
		private string _RemotePassword1 = string.Empty;
		private string _RemoteUsername2 = string.Empty;
		private string _RemotePassword2 = string.Empty;

		public OBRouteAttempt()
		{
		}

		[DbField("xAttemptID")]
		public int AttemptID
		{
			get
			{
				return _AttemptID;
			}

			set
			{
				_AttemptID = value;
			}
		}

		[DbField("xOBRouteID")]
		public int OBRouteID
		{
			get
			{
				return _OBRouteID;
			}

			set
			{
				_OBRouteID = value;
			}
		}

		[DbField("xAttemptNo")]
		public int AttemptNo
		{
			get
			{
				return _AttemptNo;
			}

			set
			{
				_AttemptNo = value;
			}
		}

		[DbField("xCrDate")]
		public DateTime CrDate
		{
			get
			{
				return _CrDate;
			}

			set
			{
				_CrDate = value;
			}
		}

		[DbField("xLastUpdDate")]
		public DateTime LastUpdDate
		{
			get
			{
				return _LastUpdDate;
			}

			set
			{
				_LastUpdDate = value;
			}
		}

		[DbField("xLastUsedDate")]
		public DateTime LastUsedDate
		{
			get
			{
				return _LastUsedDate;
			}

			set
			{
				_LastUsedDate = value;
			}
		}

		[DbField("xIsActive")]
		public bool IsActive
		{
			get
			{
				return _IsActive;
			}

			set
			{
				_IsActive = value;
			}
		}

		[DbField("xServerType")]
		public int ServerType
		{
			get
			{
				return _ServerType;
			}

			set
			{
				_ServerType = value;
			}
		}

		[DbField("xAgentID")]
		public int AgentID
		{
			get
			{
				return _AgentID;
			}

			set
			{
				_AgentID = value;
			}
		}

		[DbField("xServerIP")]
		public string ServerIP
		{
			get
			{
				return _ServerIP;
			}

			set
			{
				_ServerIP = value;
			}
		}

		[DbField("xPortAssignMethod")]
		public string PortAssignMethod
		{
			get
			{
				return _PortAssignMethod;
			}

			set
			{
				_PortAssignMethod = value;
			}
		}

		[DbField("xBoardID")]
		public string BoardID
		{
			get
			{
				return _BoardID;
			}

			set
			{
				_BoardID = value;
			}
		}

		[DbField("xPortID")]
		public int PortID
		{
			get
			{
				return _PortID;
			}

			set
			{
				_PortID = value;
			}
		}

		[DbField("xRmtUsn1")]
		public string RemoteUsername1
		{
			get
			{
				return _RemoteUsername1;
			}

			set
			{
				_RemoteUsername1 = value;
			}
		}

		[DbField("xRmtPwd1")]
		public string RemotePassword1
		{
			get
			{
				return _RemotePassword1;
			}

			set
			{
				_RemotePassword1 = value;
			}
		}

		[DbField("xRmtUsn2")]
		public string RemoteUsername2
		{
			get
			{
				return _RemoteUsername2;
			}

			set
			{
				_RemoteUsername2 = value;
			}
		}

		[DbField("xRmtPwd2")]
		public string RemotePassword2
		{
			get
			{
				return _RemotePassword2;
			}

			set
			{
				_RemotePassword2 = value;
			}
		}
	}
}
