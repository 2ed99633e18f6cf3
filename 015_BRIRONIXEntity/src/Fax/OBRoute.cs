/*
 * Holds one routing rule made of a match string and its expression, a priority with an optional
 * override, server type, agent, server IP, port assignment method, board and port, an optional day
 * and time window, and two remote username and password pairs. Every property is a plain get/set
 * over a private field, with no validation. Each property except DialString carries a DbField
 * name. OBRouteAttempt repeats the server, agent, board, port and remote credential properties
 * under the same tag names.
 */
using System;

using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Fax
{
	/// <summary>
	/// Summary description for OBRoute.
	/// </summary>
	public class OBRoute
	{
		private int _OBRouteID;
		private DateTime _CrDate;
		private bool _IsActive = true;
		/// <summary>
		/// Priority and OverridePriority both default to 60, but OverridePriorityEnable defaults to
		/// false, so a new route holds an override value with its flag off.
		/// </summary>
		private int _Priority = 60;
		private string _RouteByString = string.Empty;
		private string _RouteByStringExpr = string.Empty;
		/// <summary>
		/// ServerType starts at 1 here, while the matching property in OBRouteAttempt starts at 0,
		/// so an attempt built without setting it does not match this default.
		/// </summary>
		private int _ServerType = 1;
		private int _AgentID;
		private string _ServerIP = string.Empty;
		private string _PortAssignMethod = string.Empty;
		private string _BoardID = string.Empty;
		/// <summary>
		/// PortID is an int, while BoardID and PortAssignMethod are strings; all three start at
		/// zero or empty.
		/// </summary>
		private int _PortID;
		private bool _IsRestrict;
		/// <summary>
		/// ValidDay, ValidBeginTime and ValidEndTime are free strings that start empty, and no day
		/// or time parsing happens in this class.
		/// </summary>
		private string _ValidDay = string.Empty;
		private string _ValidBeginTime = string.Empty;
		private string _ValidEndTime = string.Empty;
		/// <summary>
		/// The two username and password pairs are held exactly as given, with no transformation
		/// here. Their tags are shortened to xRmtUsn1, xRmtPwd1, xRmtUsn2 and xRmtPwd2.
		/// </summary>
		private string _RemoteUsername1 = string.Empty;
		private string _RemotePassword1 = string.Empty;
		private string _RemoteUsername2 = string.Empty;
		private string _RemotePassword2 = string.Empty;
		private bool _OverridePriorityEnable;
		private int _OverridePriority = 60;
		/// <summary>
		/// DialString starts empty, and having no DbField tag it is the one property in this class
		/// not named by a tag.
		/// </summary>
		private string _DialString = string.Empty;

		public OBRoute()
		{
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

		[DbField("xPriority")]
		public int Priority
		{
			get
			{
				return _Priority;
			}
			set
			{
				_Priority = value;
			}
		}

		[DbField("xRouteByString")]
		public string RouteByString
		{
			get
			{
				return _RouteByString;
			}
			set
			{
				_RouteByString = value;
			}
		}

		[DbField("xRouteByStringExpr")]
		public string RouteByStringExpr
		{
			get
			{
				return _RouteByStringExpr;
			}
			set
			{
				_RouteByStringExpr = value;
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

		[DbField("xIsRestrict")]
		public bool IsRestrict
		{
			get
			{
				return _IsRestrict;
			}
			set
			{
				_IsRestrict = value;
			}
		}

		[DbField("xValidDay")]
		public string ValidDay
		{
			get
			{
				return _ValidDay;
			}
			set
			{
				_ValidDay = value;
			}
		}

		[DbField("xValidBeginTime")]
		public string ValidBeginTime
		{
			get
			{
				return _ValidBeginTime;
			}
			set
			{
				_ValidBeginTime = value;
			}
		}

		[DbField("xValidEndTime")]
		public string ValidEndTime
		{
			get
			{
				return _ValidEndTime;
			}
			set
			{
				_ValidEndTime = value;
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

		[DbField("xOverridePriorityEnable")]
		public bool OverridePriorityEnable
		{
			get
			{
				return _OverridePriorityEnable;
			}
			set
			{
				_OverridePriorityEnable = value;
			}
		}

		[DbField("xOverridePriority")]
		public int OverridePriority
		{
			get
			{
				return _OverridePriority;
			}
			set
			{
				_OverridePriority = value;
			}
		}

		public string DialString
		{
			get
			{
				return _DialString;
			}
			set
			{
				_DialString = value;
			}
		}
	}
}
