/*
 * Holds one dictionary: its ID, name, creation date, domain, user, visibility and active flag,
 * each tagged through DbField, plus the list of its entries. Unlike TrackCfg, it carries no
 * Serializable or DataContract attributes.
 */
using System;
using System.Collections.Generic;

using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.Entity.Cfg
{	
	public class TrackDict	
    {		
		#region Constructors
		public TrackDict()
      {
        _Name = string.Empty;
      }
		#endregion

		#region Properties
        [DbField( "xDictID" )]
		public int DictionaryID
		{
			get
			{ 
				return _DictionaryID; 
			}
			set
			{
				_DictionaryID = value;
			}
        }
        [DbField( "xDictName" )]
		public string Name
		{
			get
			{ 
				return _Name; 
			}
			set
			{
				_Name = value;
			}
        }
        [DbField( "xCrDate" )]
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
        [DbField( "xDomainID" )]
		public long DomainID
		{
			get
			{ 
				return _DomainID; 
			}
			set
			{
				_DomainID = value;
			}
        }
        [DbField( "xUserID" )]
		public long UserID
		{
			get
			{ 
				return _UserID; 
			}
			set
			{
				_UserID = value;
			}
        }
        [DbField( "xVisibilityID" )]
		public int VisibilityID
		{
			get
			{ 
				return _VisibilityID; 
			}
			set
			{
				_VisibilityID = value;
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
        /// <summary>
        /// TrackDictValue has no DbField tag and starts as null, because neither the constructor
        /// nor the field declaration creates the list. Check for null or assign a list before
        /// adding entries.
        /// </summary>
        public List<TrackDictValue> TrackDictValue
        {
            get
            {
                return _TrackDictValue;
            }
            set
            {
                _TrackDictValue = value;
            }
        }

		#endregion
		#region Private Variables
		private int _DictionaryID;	
		private string _Name = string.Empty;	
		private DateTime _CrDate;	
		private long _DomainID;	
		private long _UserID;	
		private int _VisibilityID;	
		/// <summary>
		/// IsActive starts false here, the opposite of TrackCfg, so a new dictionary reads as
		/// inactive until it is set.
		/// </summary>
		private bool _IsActive;
        private List<TrackDictValue> _TrackDictValue;
		#endregion
    }
}
