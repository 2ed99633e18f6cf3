/*
 * Holds one record of a dial string under a parent given by BLpID. Every property is a plain
 * get/set over its private field, with no validation. Serializable lets binary serialization copy
 * all seven private fields, Seq included, even though Seq alone has no DbField name. BLpID uses
 * the same xBLpID tag as BlackListPub and BlackListSub.
 */
using System;

using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Cfg
{
	/// <summary>
	/// Summary description for BlackListEntry.
	/// </summary>
	[Serializable]
	public class BlackListEntry
	{
		private long _BLeID;
		private long _BLpID;
		private string _DialString = string.Empty;
		/// <summary>
		/// New entries start active, while CrDate and LastChgDate stay at DateTime.MinValue until a
		/// caller sets them.
		/// </summary>
		private bool _IsActive = true;
		private DateTime _CrDate;
		private DateTime _LastChgDate;
		private int _Seq;

		public BlackListEntry()
		{
		}

		[DbField("xBLeID")]
		public long BLeID
		{
			get { return _BLeID; }
			set { _BLeID = value; }
		}

		[DbField("xBLpID")]
		public long BLpID
		{
			get { return _BLpID; }
			set { _BLpID = value; }
		}

		[DbField("xDialString")]
		public string DialString
		{
			get { return _DialString; }
			set { _DialString = value; }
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

		public int Seq
		{
			get { return _Seq; }
			set { _Seq = value; }
		}
	}
}
