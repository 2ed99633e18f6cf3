/*
 * Holds one dictionary entry with its own ID, the owning dictionary's ID, a name, a type, a value
 * and auto-number fields, each tagged through DbField. DictID shares the xDictID tag with
 * TrackDict.DictionaryID, and both are int.
 */
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.Entity.Cfg
{	
	public class TrackDictValue	
    {		
		#region Constructors
		/// <summary>
		/// The constructor repeats the empty-string defaults for EntryName and EntryValue, and the
		/// int fields start at 0.
		/// </summary>
		public TrackDictValue()
      {
        _EntryName = string.Empty;
        _EntryValue = string.Empty;
      }
		#endregion

		#region Properties
        [DbField( "xDictValueID" )]
		public int DictValueID
		{
			get
			{ 
				return _DictValueID; 
			}
			set
			{
				_DictValueID = value;
			}
        }
        [DbField( "xDictID" )]
		public int DictID
		{
			get
			{ 
				return _DictID; 
			}
			set
			{
				_DictID = value;
			}
        }
        [DbField( "xEntryName" )]
		public string EntryName
		{
			get
			{ 
				return _EntryName; 
			}
			set
			{
				_EntryName = value;
			}
        }
        [DbField( "xEntryTypeID" )]
		public int EntryTypeID
		{
			get
			{ 
				return _EntryTypeID; 
			}
			set
			{
				_EntryTypeID = value;
			}
        }
        [DbField( "xEntryValue" )]
		public string EntryValue
		{
			get
			{ 
				return _EntryValue; 
			}
			set
			{
				_EntryValue = value;
			}
        }
        /// <summary>
        /// EntryAutoNumber and IncrementBy are only stored here, and nothing here advances one by
        /// the other.
        /// </summary>
        [DbField( "xEntryAutoNumber" )]
		public int EntryAutoNumber
		{
			get
			{ 
				return _EntryAutoNumber; 
			}
			set
			{
				_EntryAutoNumber = value;
			}
        }
        [DbField( "xIncrementBy" )]
		public int IncrementBy
		{
			get
			{ 
				return _IncrementBy; 
			}
			set
			{
				_IncrementBy = value;
			}
        }

		#endregion
		#region Private Variables
		private int _DictValueID;	
		private int _DictID;	
		private string _EntryName = string.Empty;	
		private int _EntryTypeID;	
		private string _EntryValue = string.Empty;	
		private int _EntryAutoNumber;	
		private int _IncrementBy;	
		#endregion
    }
}
