/*
 * Holds one routing rule: a priority, a destination type with its expression, a match string with
 * its expression, an optional day and time window, and restriction and loop-back flags. Every
 * property is a plain get/set over a private field, tagged with a DbField name. Nothing here
 * checks that the strings are well formed or that the window's begin comes before its end.
 */
using System;

using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Fax
{
	/// <summary>
	/// Summary description for IBRoute.
	/// </summary>
	public class IBRoute
	{
		private int _IBRouteID;
		private DateTime _CrDate;
		private bool _IsActive = true;
		/// <summary>
		/// Priority defaults to 60 and IsActive to true, so a new route is active at priority 60;
		/// IsRestrict and AllowLoopBack default to false.
		/// </summary>
		private int _Priority = 60;
		private int _DestTypeID;
		private string _DestExpr = string.Empty;
		private string _DestExprID = string.Empty;
		private string _RouteByString = string.Empty;
		private string _RouteByStringExpr = string.Empty;
		private bool _IsRestrict;
		private string _SyncObjectID = string.Empty;
		private string _ValidDay = string.Empty;
		private string _ValidBeginTime = string.Empty;
		private string _ValidEndTime = string.Empty;
		private bool _AllowLoopBack;

		public IBRoute()
		{
		}

		[DbField("xIBRouteID")]
		public int IBRouteID
		{
			get
			{
				return _IBRouteID;
			}
			set
			{
				_IBRouteID = value;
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

		[DbField("xDestTypeID")]
		public int DestTypeID
		{
			get
			{
				return _DestTypeID;
			}
			set
			{
				_DestTypeID = value;
			}
		}

		/// <summary>
		/// The tags cross the names. DestExpr is tagged xDestExprValue, while DestExprID is tagged
		/// xDestExpr, so code that matches on tag names must pair xDestExpr with DestExprID.
		/// </summary>
		[DbField("xDestExprValue")]
		public string DestExpr
		{
			get
			{
				return _DestExpr;
			}
			set
			{
				_DestExpr = value;
			}
		}

		[DbField("xDestExpr")]
		public string DestExprID
		{
			get
			{
				return _DestExprID;
			}
			set
			{
				_DestExprID = value;
			}
		}

		/// <summary>
		/// RouteByStringExpr and RouteByString are separate strings, and nothing here keeps one
		/// derived from the other.
		/// </summary>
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

		[DbField("xSyncObjectID")]
		public string SyncObjectID
		{
			get
			{
				return _SyncObjectID;
			}
			set
			{
				_SyncObjectID = value;
			}
		}

		/// <summary>
		/// ValidDay, ValidBeginTime and ValidEndTime are free strings that start empty; no parsing
		/// of days or times happens in this class.
		/// </summary>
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

		[DbField("xAllowLoopBack")]
		public bool AllowLoopBack
		{
			get
			{
				return _AllowLoopBack;
			}
			set
			{
				_AllowLoopBack = value;
			}
		}
	}
}
