/*
 * Defines the records that carry fax job data through the program: a job record with IDs,
 * addresses, priority and attempt count (QJob), and inbound and outbound fax call details
 * (FaxJobIn with PagesReceived, FaxJobOut with PagesDelivered). It also defines a send request
 * with dial string, header text and TIFF bytes (FaxJobQ), its subclass FJob, and barcode and
 * render records. Each type keeps its state in field-backed properties, and the only logic is the
 * private FilterCSID method in FaxJobIn and FaxJobOut. The four [DataContract] classes expose only
 * their [DataMember] properties to DataContractSerializer. That serializer creates instances
 * without running field initializers, so defaults such as string.Empty, 60 or -1 hold only for
 * objects made with new.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Job
{
	/// <summary>
	/// Strings start as string.Empty except CanonicalAddr, which starts null. UserID starts at -1
	/// rather than 0, so on an object made with new an unassigned UserID reads -1 and can be told
	/// apart from a real ID of 0.
	/// </summary>
	[DataContract]
	public class QJob
	{
		private long _TransmitID;
		[DataMember]
		public long TransmitID
		{
			get { return _TransmitID; }
			set { _TransmitID = value;}
		}


		private long _TransactID;
		[DataMember]
		public long TransactID
		{
			get { return _TransactID; }
			set { _TransactID = value;}
		}


		/// <summary>
		/// There is no initializer, so callers must check for null before calling string methods on
		/// this value.
		/// </summary>
		private string _CanonicalAddr;
		[DataMember]
		public string CanonicalAddr
		{
			get { return _CanonicalAddr; }
			set { _CanonicalAddr = value;}
		}


		private long _DomainID;
		[DataMember]
		public long DomainID
		{
			get { return _DomainID; }
			set { _DomainID = value;}
		}

        private string _SenderName = string.Empty;
        [DataMember]
        public string SenderName
        {
            get { return _SenderName; }
            set { _SenderName = value; }
        }

        private string _RecpName = string.Empty;
        [DataMember]
        public string RecpName
        {
            get { return _RecpName; }
            set { _RecpName = value; }
        }

        /// <summary>
        /// Here is the initializer rule in numbers: new QJob() reports PrioLevel 60, but a QJob
        /// deserialized from data that omits PrioLevel reports 0, because the initializer is
        /// skipped.
        /// </summary>
        private int _PrioLevel = 60;
        [DataMember]
        public int PrioLevel
        {
            get { return _PrioLevel; }
            set { _PrioLevel = value; }
        }


		private int _CurrentAttempt;
		[DataMember]
		public int CurrentAttempt
		{
			get { return _CurrentAttempt; }
			set { _CurrentAttempt = value;}
		}

        /// <summary>
        /// This field and _FilePath have no access modifier, so they are private by default, like
        /// the explicitly private fields around them.
        /// </summary>
        string _FileName = string.Empty;
        [DataMember]
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        string _FilePath = string.Empty;
        [DataMember]
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
                
        private long _UserID = -1;
        [DataMember]
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }


		private int _StorageID;
		[DataMember]
		public int StorageID
		{
			get { return _StorageID; }
			set { _StorageID = value;}
		}

        private string _LocalCSID = string.Empty;
        [DataMember]
        public string LocalCSID
        {
            get { return _LocalCSID; }
            set { _LocalCSID = value; }
        }

        private string _LocalCallerID = string.Empty;
        [DataMember]
        public string LocalCallerID
        {
            get { return _LocalCallerID; }
            set { _LocalCallerID = value; }
        }

        private long _MessageID;
        [DataMember]
        public long MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }

        private string _DisplayAddr = string.Empty;
        [DataMember]
        public string DisplayAddr
        {
            get { return _DisplayAddr; }
            set { _DisplayAddr = value; }
        }

    }

	/// <summary>
	/// DateIn starts as new DateTime(), which equals DateTime.MinValue, so on an object made with
	/// new an unset date compares equal to DateTime.MinValue. Every string field starts as
	/// string.Empty.
	/// </summary>
	[DataContract]
	public class FaxJobIn
	{
		private string calledNumber = string.Empty;

        /// <summary>
        /// Turns a raw CSID into text that can sit inside XML. It trims, escapes the five XML
        /// special characters as entities, deletes a fixed list of control characters, then removes
        /// every character that the pattern in excludeHexStr does not allow. csid must not be null,
        /// since Trim is called on it directly and would throw NullReferenceException. Example: "
        /// A&lt;B " becomes "A&lt;B" after Trim and "A&amp;lt;B" after escaping, and the regex pass
        /// leaves it as is.
        /// </summary>
        private string FilterCSID(string csid)
        {
            Regex nonHexFilter ;
            string tmp;
            // The ^ after [ negates the class, so a match is any single character outside the
            // listed set, and Replace deletes those characters rather than the listed ones.
            string excludeHexStr = @"[^\x09\x0A\x0D\x20-\xD7FF\xE000-\xFFFD\x10000-x10FFFF]";

            // & is escaped first because the later replacements insert entities that begin with &;
            // if it came later, "<" would become "&lt;" and then "&amp;lt;". The H\x1F replacement
            // drops the 0x1F only when it directly follows H, so "AH\x1FB" becomes "AHB". Trim
            // runs before the deletions, so "\x01 AB" ends as " AB" with its leading space kept.
            tmp = (csid.Trim().Replace("&", "&amp;")
                                        .Replace("<", "&lt;")
                                        .Replace(">", "&gt;")
                                        .Replace("\"", "&quot;")
                                        .Replace("'", "&apos;")
                                        .Replace("\x0F", "")
                                        .Replace("H\x1F", "H")
                                        .Replace("\x0B","")
                                        .Replace("\x01","")
                                        .Replace("\x14","")
                                        .Replace("\x10","")
                                        .Replace("\x03","")
                                        .Replace("\x07","")
                                        .Replace("\x04","")
                                        .Replace("\x10", ""));

            nonHexFilter = new Regex(excludeHexStr);

            // With an empty replacement each match is deleted, so a string made only of allowed
            // characters comes back unchanged.
            return (nonHexFilter.Replace(tmp, ""));
        }


		[DataMember]
		public string CalledNumber
		{
			set { calledNumber = value; }
			get { return calledNumber; }
		}
		
		private string callingNumber = string.Empty;
		[DataMember]
		public string CallingNumber
		{
			set { callingNumber = value; }
			get { return callingNumber; }
		}
		
		private int channel;
		[DataMember]
		public int Channel
		{
			set { channel = value; }
			get { return channel; }
		}
		
		private int connectTime;
		[DataMember]
		public int ConnectTime
		{
			set { connectTime = value; }
			get { return connectTime; }
		}
		
		private string encoding = string.Empty;
		[DataMember]
		public string FaxEncoding
		{
			set { encoding = value; }
			get { return encoding; }
		}
		
		private int connectSpeed;
		[DataMember]
		public int ConnectSpeed
		{
			set { connectSpeed = value; }
			get { return connectSpeed; }
		}
		
		private int pageReceived;
		[DataMember]
		public int PagesReceived
		{
			set { pageReceived = value; }
			get { return pageReceived; }
		}
		
		private string faxResult = string.Empty;
		[DataMember]
		public string InFaxResult
		{
			set { faxResult = value; }
			get { return faxResult; }
		}
		
		private string receiveFile = string.Empty;
		[DataMember]
		public string ReceiveFile
		{
			set { receiveFile = value; }
			get { return receiveFile; }
		}

        private string remoteID = string.Empty;
        [DataMember]
        public string RemoteId
        {
            set { remoteID = value; }
            get { return remoteID; }
        }

		
		private string routingInfo = string.Empty;
		[DataMember]
		public string RoutingInfo
		{
			set { routingInfo = value; }
			get { return routingInfo; }
		}
		
		/// <summary>
		/// The data member takes the property name, so serialized data carries BarcodeCount even
		/// though the backing field is named scanResult.
		/// </summary>
		private int scanResult;
		[DataMember]
		public int BarcodeCount
		{
			set { scanResult = value; }
			get { return scanResult; }
		}
		
		private string bcResultFile = string.Empty;
		[DataMember]
		public string BarcodeResultFile
		{
			set { bcResultFile = value; }
			get { return bcResultFile; }
		}
		
        private string bcXML = string.Empty;
        [DataMember]
		public string BarcodeXML
		{
			set { bcXML = value; }
			get { return bcXML; }
		}

		private DateTime dateIN = new DateTime();
		[DataMember]
		public DateTime DateIn
		{
			set { dateIN = value; }
			get { return dateIN; }
		}
		
		private string referrID = string.Empty;
		[DataMember]
		public string ReferredID
		{
			set { referrID = value; }
			get { return referrID; }
		}
	}
	
	/// <summary>
	/// dateOut has no initializer, but default(DateTime) is DateTime.MinValue as well, so FaxJobOut
	/// and FaxJobIn start with the same unset date. The explicit pagesDelivered = 0 likewise equals
	/// the default.
	/// </summary>
	[DataContract]
	public class FaxJobOut
	{
		private int channel;
		[DataMember]
		public int Channel
		{
			set { channel = value; }
			get { return channel; }
		}
		
		private int connectSpeed;
		[DataMember]
		public int ConnectSpeed
		{
			set { connectSpeed = value; }
			get { return connectSpeed; }
		}
		
		private int connectTime;
		[DataMember]
		public int ConnectTime
		{
			set { connectTime = value; }
			get { return connectTime; }
		}

		private int pagesDelivered = 0;
		[DataMember]
		public int  PagesDelivered
		{
			set { pagesDelivered = value; }
			get { return pagesDelivered; }
		}
		
		private string faxResult = string.Empty;
		[DataMember]
		public string OutFaxResult
		{
			set { faxResult = value; }
			get { return faxResult; }
		}
		
		private string remoteID = string.Empty;
		[DataMember]
		public string RemoteId
		{
			set { remoteID = value; }
			get { return remoteID; }
		}
		
		private string encoding = string.Empty;
		[DataMember]
		public string FaxEncoding
		{
			set { encoding = value; }
			get { return encoding; }
		}
		
		/// <summary>
		/// Declared as object, so DataContractSerializer can write it only when the runtime type is
		/// one it can resolve, such as a primitive or a registered known type.
		/// </summary>
		private object tag;
		[DataMember]
		public object TAG
		{
			set { tag = value; }
			get { return tag; }
		}
		
		private int extendedResult;
		[DataMember]
		public int ExtendedResult
		{
			set { extendedResult = value; }
			get { return extendedResult; }
		}
		
		private DateTime dateOut;
		[DataMember]
		public DateTime DateOut
		{
			set { dateOut = value; }
			get { return dateOut; }
		}

        /// <summary>
        /// A separate copy of FaxJobIn.FilterCSID with the same steps, order and pattern. Editing
        /// one copy leaves the other unchanged, so both need the same change to stay in step.
        /// </summary>
        private string FilterCSID(string csid)
        {
            Regex nonHexFilter;
            string tmp;
            string excludeHexStr = @"[^\x09\x0A\x0D\x20-\xD7FF\xE000-\xFFFD\x10000-x10FFFF]";

            tmp = (csid.Trim().Replace("&", "&amp;")
                                        .Replace("<", "&lt;")
                                        .Replace(">", "&gt;")
                                        .Replace("\"", "&quot;")
                                        .Replace("'", "&apos;")
                                        .Replace("\x0F", "")
                                        .Replace("H\x1F", "H")
                                        .Replace("\x0B", "")
                                        .Replace("\x01", "")
                                        .Replace("\x14", "")
                                        .Replace("\x10", "")
                                        .Replace("\x03", "")
                                        .Replace("\x07", "")
                                        .Replace("\x04", "")
                                        .Replace("\x10", ""));

            nonHexFilter = new Regex(excludeHexStr);

            return (nonHexFilter.Replace(tmp, ""));
        }
	}

	/// <summary>
	/// Strings start as string.Empty, TIFF as null, PageStartNo at 1 and IsAutoResumeOn at false.
	/// These hold for objects made with new, while a deserialized instance whose data lacks
	/// PageStartNo gets 0.
	/// </summary>
	[DataContract]
    public class FaxJobQ
	{
        private long transID;
        [DataMember]
        public long TransmissionID
		{
            set { transID = value; }
            get { return transID; }
		}
		
		private int port;
		[DataMember]
		public int PortNo
		{
			set { port = value; }
			get { return port; }
		}
		
		private int attemptNo;
		[DataMember]
		public int AttemptNo
		{
			set { attemptNo = value; }
			get { return attemptNo; }
		}
		
		private string dialString = string.Empty;
		[DataMember]
		public string DialString
		{
			set { dialString = value; }
			get { return dialString; }
		}
		
		private string csid = string.Empty;
		[DataMember]
		public string CSID
		{
			set { csid = value; }
			get { return csid; }
		}

        private string resolution = string.Empty;
        [DataMember]
        public string FaxResolution
		{
			set { resolution = value; }
			get { return resolution; }
		}

        private string callerid = string.Empty;
        [DataMember]
        public string CallerID
        {
            set { callerid = value; }
            get { return callerid; }
        }

		private string filename = string.Empty;
		[DataMember]
		public string FileName
		{
			set { filename = value; }
			get { return filename; }
		}

        /// <summary>
        /// DataContractSerializer writes a byte array as base64 text, four characters for every
        /// three bytes, so a 300,000-byte TIFF becomes 400,000 characters. The setter stores the
        /// array reference it is given.
        /// </summary>
        private byte[] tif;
        [DataMember]
        public byte[] TIFF
        {
            set { tif = value; }
            get { return tif; }
        }


        private string senderName = string.Empty;
        [DataMember]
        public string SenderName
        {
            set { senderName = value; }
            get { return senderName; }
        }
		
        private string recpName = string.Empty;
        [DataMember]
        public string RecipientName
		{
			set { recpName = value; }
			get { return recpName; }
		}
		
        private string customHeaderStr = string.Empty;
        [DataMember]
		public string CustomHeaderString
		{
			set { customHeaderStr = value; }
			get { return customHeaderStr; }
		}

        private int pageStartNo = 1;
        [DataMember]
        public int PageStartNo
		{
			set { pageStartNo = value; }
			get { return pageStartNo; }
		}

        private bool autoResume = false;
        [DataMember]
        public bool IsAutoResumeOn
		{
			set { autoResume = value; }
			get { return autoResume; }
		}

        private int timeZone;
        [DataMember]
        public int TimeZone
        {
            set { timeZone = value; }
            get { return timeZone; }
        }	
	}

    /// <summary>
    /// Adds user, transaction, domain, message and parent IDs, a cleansed address, a final file
    /// path and a creation date to FaxJobQ. None of these added properties carries [DataMember], so
    /// DataContractSerializer does not write them, while the inherited FaxJobQ members remain data
    /// members.
    /// </summary>
    public class FJob : FaxJobQ
    {
        private long _UserID;
        public long UserID
        {
            set { _UserID = value; }
            get { return _UserID; }
        }

        private long _TransactID;
        public long TransactID
        {
            set { _TransactID = value; }
            get { return _TransactID; }
        }

        private long _DomainID;
        public long DomainID
        {
            set { _DomainID = value; }
            get { return _DomainID; }
        }

        private long _MessageID;
        public long MessageID
        {
            set { _MessageID = value; }
            get { return _MessageID; }
        }

        private long _ParentXsactID;
        public long ParentXsactID
        {
            set { _ParentXsactID = value; }
            get { return _ParentXsactID; }
        }

        private string _CleansedAddr = string.Empty;
        public string CleansedAddr
        {
            set { _CleansedAddr = value; }
            get { return _CleansedAddr; }
        }


        private string _FinalFilePath = string.Empty;
        public string FinalFilePath
        {
            set { _FinalFilePath = value; }
            get { return _FinalFilePath; }
        }


        /// <summary>
        /// DateTime.MinValue is the same value default(DateTime) gives, so it stands for a creation
        /// date that has not been set.
        /// </summary>
        private DateTime _CreateDate = DateTime.MinValue;
        public DateTime CreateDate
        {
            set { _CreateDate = value; }
            get { return _CreateDate; }
        }
    }

    /// <summary>
    /// A plain holder with no data contract attributes. All three strings start as string.Empty, so
    /// reading one before it is set yields an empty string, not null.
    /// </summary>
    public class FXBarCode
    {
        private string bcType = string.Empty;
        public string BarCodeType
        {
            set { bcType = value; }
            get { return bcType; }
        }

        private string bcPageLoc = string.Empty;
        public string BarCodePageLocation
        {
            set { bcPageLoc = value; }
            get { return bcPageLoc; }
        }

        private string bcValue = string.Empty;
        public string BarCodeValue
        {
            set { bcValue = value; }
            get { return bcValue; }
        }

    }

    /// <summary>
    /// A plain holder with no data contract attributes. Flags start false, numbers start at 0, and
    /// FinalPath and ErrorInfo start as string.Empty.
    /// </summary>
    public class WFRenderJob
{
    private long _JobID;
    public long JobID
    {
        set { _JobID = value; }
        get { return _JobID; }
    }

    private bool _RenderDoc;
    public bool RenderDoc
    {
        set { _RenderDoc = value; }
        get { return _RenderDoc; }
    }

    private int _PageCount;
    public int PageCount
    {
        set { _PageCount = value; }
        get { return _PageCount; }
    }

    private long _RenderingID;
    public long RenderingID
    {
        set { _RenderingID = value; }
        get { return _RenderingID; }
    }

    private string _FinalPath = string.Empty;
    public string FinalPath
    {
        set { _FinalPath = value; }
        get { return _FinalPath; }
    }

    private int _FileSize;
    public int FileSize
    {
        set { _FileSize = value; }
        get { return _FileSize; }
    }

    private int _StorageID;
    public int StorageID
    {
        set { _StorageID = value; }
        get { return _StorageID; }
    }

    private int _Status;
    public int Status
    {
        set { _Status = value; }
        get { return _Status; }
    }

    private string _ErrorInfo = string.Empty;
    public string ErrorInfo
    {
        set { _ErrorInfo = value; }
        get { return _ErrorInfo; }
    }

    private long _SourceID ;
    public long SourceID
    {
        set { _SourceID = value; }
        get { return _SourceID; }
    }

    private bool _IsReRender ;
    public bool IsReRender
    {
        set { _IsReRender = value; }
        get { return _IsReRender; }
    }

    /// <summary>
    /// Starts as an empty list so callers can Add without a null check. The setter stores whatever
    /// reference it receives, so two jobs given the same list share it, and assigning null brings
    /// back the need for a check.
    /// </summary>
    private List<long> _XsactList = new List<long>();
    public List<long> XsactList
    {
        set { _XsactList = value; }
        get { return _XsactList; }
    }



}
}
