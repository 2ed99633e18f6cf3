/*
 * Ties a subscriber, given by a numeric ID plus type and term strings, to a blacklist through
 * BLpID, and carries the BlackListEntry items for that subscription. Scalar properties carry
 * DbField names, while BlackListEntryList has none and starts as an empty list.
 */
using System;
using System.Collections.Generic;

using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Cfg
{
	/// <summary>
	/// Summary description for BlackListSub.
	/// </summary>
	public class BlackListSub
	{
		private long _BLsID;
		private long _SubscriberID;
		/// <summary>
		/// SubscriberTypeID and SubscriberTermID are strings, unlike the numeric SubscriberID, and
		/// start empty rather than null.
		/// </summary>
		private string _SubscriberTypeID = string.Empty;
		private string _SubscriberTermID = string.Empty;
		private long _BLpID;
		private bool _IsActive = true;
		private DateTime _CrDate;
		private DateTime _LastChgDate;
		/// <summary>
		/// The list is created empty, so Add works without a null check. The setter stores whatever
		/// is passed, null included. The getter hands back this same list instance, so changes made
		/// through it alter this object.
		/// </summary>
		private List<BlackListEntry> _BlackListEntryList = new List<BlackListEntry>();

		public BlackListSub()
		{
		}

		[DbField("xBLsID")]
		public long BLsID
		{
			get { return _BLsID; }
			set { _BLsID = value; }
		}

		[DbField("xSubscriberID")]
		public long SubscriberID
		{
			get { return _SubscriberID; }
			set { _SubscriberID = value; }
		}

		[DbField("xSubscriberTypeID")]
		public string SubscriberTypeID
		{
			get { return _SubscriberTypeID; }
			set { _SubscriberTypeID = value; }
		}

		[DbField("xSubscriberTermID")]
		public string SubscriberTermID
		{
			get { return _SubscriberTermID; }
			set { _SubscriberTermID = value; }
		}

		[DbField("xBLpID")]
		public long BLpID
		{
			get { return _BLpID; }
			set { _BLpID = value; }
		}

		[DbField("xIsActive")]
		public bool IsActive
		{
			get { return _IsActive; }
			set { _IsActive = value; }
		}

		[DbField("xCrDate")]
		public DateTime CrDate
		{
			get { return _CrDate; }
			set { _CrDate = value; }
		}

		[DbField("xLastChgDate")]
		public DateTime LastChgDate
		{
			get { return _LastChgDate; }
			set { _LastChgDate = value; }
		}

		public List<BlackListEntry> BlackListEntryList
		{
			get { return _BlackListEntryList; }
			set { _BlackListEntryList = value; }
		}
	}
}
