/*
 * Describes a named blacklist with its creator, description, active flag, change dates and message
 * type, as plain get/set properties over private fields. Every property carries a DbField name.
 * Unlike BlackListEntry, this class has no Serializable attribute.
 */
using System;

using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Cfg
{
	/// <summary>
	/// Summary description for BlackListPub.
	/// </summary>
	public class BlackListPub
	{
		private long _BLpID;
		private long _CreatorID;
		private string _Creator = string.Empty;
		private string _Name = string.Empty;
		private string _Description = string.Empty;
		private bool _IsActive = true;
		private DateTime _CrDate;
		private DateTime _LastChgDate;
		/// <summary>
		/// MsgTypeID starts at 1 rather than 0, so a new object reports message type 1 until it is
		/// changed.
		/// </summary>
		private int _MsgTypeID = 1;

		public BlackListPub()
		{
		}

		[DbField("xBLpID")]
		public long BLpID
		{
			get { return _BLpID; }
			set { _BLpID = value; }
		}

		[DbField("xCreatorID")]
		public long CreatorID
		{
			get { return _CreatorID; }
			set { _CreatorID = value; }
		}

		/// <summary>
		/// The tag here is xUserName, not a Creator-based name, and Description below is tagged
		/// xDesc, so code that matches on tag names must use these.
		/// </summary>
		[DbField("xUserName")]
		public string Creator
		{
			get { return _Creator; }
			set { _Creator = value; }
		}

		[DbField("xName")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		[DbField("xDesc")]
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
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

		[DbField("xMsgTypeID")]
		public int MsgTypeID
		{
			get { return _MsgTypeID; }
			set { _MsgTypeID = value; }
		}
	}
}
