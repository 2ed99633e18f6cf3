/*
 * Holds one set of track configuration values: identifiers, sequence, timestamps, label, data
 * format, length limits, required and active flags, a dictionary reference and a custom format.
 * Each property is tagged with an x-prefixed name through DbField and exposed as a DataMember for
 * data contract serialization. Getters and setters pass values through unchanged.
 */
using System;
using System.Runtime.Serialization;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Cfg
{
    [Serializable]
    [DataContract]
    public class TrackCfg
    {		
		#region Constructors
		/// <summary>
		/// The constructor gives a new instance an empty label, an empty custom format and IsActive
		/// true, the same values as the field initializers. DataContractSerializer runs neither
		/// constructors nor field initializers when it deserializes, so members missing from the
		/// payload come back as null strings and IsActive false.
		/// </summary>
		public TrackCfg()
      { 
        
        _DisplayLabel = string.Empty;
        _IsActive = true;
        _CustomFormat = string.Empty;
      }
		#endregion
        #region Properties
        [DbField( "xTrackCfgID" )]
        [DataMember]
		public long TrackCfgID 
		{
			get
			{ 
				return _TrackCfgID; 
			}
			set
			{
				_TrackCfgID = value;
			}
        }
        [DbField( "xDomainID" )]
        [DataMember]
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
        /// <summary>
        /// The data contract name is Seq but the DbField name is xTrackSeq, so the two names differ
        /// for this property.
        /// </summary>
        [DbField( "xTrackSeq" )]
        [DataMember]
		public int Seq 
		{
			get
			{ 
				return _Seq; 
			}
			set
			{
				_Seq = value;
			}
        }
        /// <summary>
        /// CrDate and EditDate are never set here, and an unset DateTime reads as
        /// DateTime.MinValue.
        /// </summary>
        [DbField( "xCrDate" )]
        [DataMember]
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
        [DbField( "xEditDate" )]
        [DataMember]
        public DateTime EditDate
        {
            get
            {
                return _EditDate;
            }
            set
            {
                _EditDate = value;
            }
        }
        [DbField( "xDisplayLabel" )]
        [DataMember]
		public string DisplayLabel 
		{
			get
			{ 
				return _DisplayLabel; 
			}
			set
			{
				_DisplayLabel = value;
			}
        }

        [DbField( "xDataFormat" )]
        [DataMember]
        public int DataFormat
		{
			get
			{ 
				return _DataFormat; 
			}
			set
			{
				_DataFormat = value;
			}
        }
        /// <summary>
        /// Nothing here relates ValueMinLen to ValueMaxLen, so a pair such as 10 and 5 is stored as
        /// given.
        /// </summary>
        [DbField( "xValueMinLen" )]
        [DataMember]
        public int ValueMinLen
        {
            get
            {
                return _ValueMinLen;
            }
            set
            {
                _ValueMinLen = value;
            }
        }
        [DbField( "xValueMaxLen" )]
        [DataMember]
        public int ValueMaxLen
        {
            get
            {
                return _ValueMaxLen;
            }
            set
            {
                _ValueMaxLen = value;
            }
        }
        /// <summary>
        /// MinLenSet and MaxLenSet are ints, not bools, so they can hold any value, not just 0 or
        /// 1.
        /// </summary>
        [DbField( "xMinLenSet" )]
        [DataMember]
		public int MinLenSet 
		{
			get
			{ 
				return _MinLenSet; 
			}
			set
			{
				_MinLenSet = value;
			}
        }
        [DbField("xMaxLenSet")]
        [DataMember]
        public int MaxLenSet
		{
			get
			{ 
				return _MaxLenSet; 
			}
			set
			{
				_MaxLenSet = value;
			}
        }   
        [DbField( "xIsRequired" )]
        [DataMember]
        public bool IsRequired
        {
            get
            {
                return _IsRequired;
            }
            set
            {
                _IsRequired = value;
            }
        }
        [DbField( "xIsActive" )]
        [DataMember]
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
        [DbField( "xSetDictID" )]
        [DataMember]
		public int SetDictID 
		{
			get
			{ 
				return _SetDictID; 
			}
			set
			{
				_SetDictID = value;
			}
        }
        [DbField("xCustomFormat")]
        [DataMember]
        public string CustomFormat
        {
            get
            {
                return _CustomFormat;
            }
            set
            {
                _CustomFormat = value;
            }
        }

		#endregion

		#region Private Variables
		private long _TrackCfgID;	
		private long _DomainID;	
		private int _Seq;	
		private DateTime _CrDate;	
		private DateTime _EditDate;	
		private string _DisplayLabel = string.Empty;	
		private int _DataFormat;	
		private int _ValueMinLen;	
		private int _ValueMaxLen;	
		private int _MinLenSet;	
		private int _MaxLenSet;	
		private bool _IsRequired;	
		private bool _IsActive = true;	
		private int _SetDictID;	
		private string _CustomFormat = string.Empty;
		#endregion
    }
}
