/*
 * Describes one fax port on a module: its enable flags, dial timing, greeting, tone and DTMF
 * settings, dial prefixes and suffixes, group and usage dates. All of these are plain get/set
 * properties over private fields. Every property carries a DbField name, and 13 of them also carry
 * DataMember. Because the class is marked DataContract, the DataContractSerializer writes only
 * those 13. ChannelID, AgentID, PortNo, the prefixes and suffixes and the rest are dropped on that
 * path. They come back as zero, false or null, because that serializer runs neither the
 * constructor nor the field initializers.
 */
using System;
using System.Runtime.Serialization;

using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Fax
{
	/// <summary>
	/// Summary description for FaxChannel.
	/// </summary>
	[DataContract]
	public class FaxChannel
	{
		private int _ChannelID;
		private int _AgentID;
		/// <summary>
		/// IsActive, Enabled, SendEnabled and ReceiveEnabled all start true, so a new channel
		/// reports all four as on; ToneDetectEnabled starts false.
		/// </summary>
		private bool _IsActive = true;
		private string _ModuleNo = string.Empty;
		private int _PortNo;
		private bool _Enabled = true;
		private bool _SendEnabled = true;
		private bool _ReceiveEnabled = true;
		private string _PortStatus = string.Empty;
		/// <summary>
		/// DialTimeOut, ToneWaitTimeOut and DTMFTimeOut are plain ints that start at 0, with no
		/// unit or range check in this class.
		/// </summary>
		private int _DialTimeOut;
		private string _HeaderStyle = string.Empty;
		private int _AnswerRings;
		private string _GreetingType = string.Empty;
		private string _GreetingWavFile = string.Empty;
		private int _ToneDetectDigits;
		private bool _ToneDetectEnabled;
		private int _ToneWaitTimeOut;
		private string _LocalCSID = string.Empty;
		private string _RemoteCSID = string.Empty;
		private int _DIDDigit;
		private int _DTMFDigit;
		private int _DTMFTimeOut;
		/// <summary>
		/// The four prefix fields pair with the four suffix fields below by kind: Intl, Domestic,
		/// Custom and Raw. All eight start empty.
		/// </summary>
		private string _IntlDialPrefix = string.Empty;
		private string _DomesticDialPrefix = string.Empty;
		private string _CustomDialPrefix = string.Empty;
		private string _RawDialPrefix = string.Empty;
		private string _IntlDialSuffix = string.Empty;
		private string _DomesticDialSuffix = string.Empty;
		private string _CustomDialSuffix = string.Empty;
		private string _RawDialSuffix = string.Empty;
		private int _ConnectSpeed;
		private int _ConnectTime;
		private int _CurrentPage;
		/// <summary>
		/// ChannelGrpID has the same name and tag as FaxChannelGroup.ChannelGrpID, and it starts at
		/// 0.
		/// </summary>
		private int _ChannelGrpID;
		private string _Remarks = string.Empty;
		/// <summary>
		/// ObLastUsedDate and IbLastUsedDate stay at DateTime.MinValue until set.
		/// </summary>
		private DateTime _ObLastUsedDate;
		private DateTime _IbLastUsedDate;
		private string _HeaderCustomString = string.Empty;
		private int _ChannelLic;

		public FaxChannel()
		{
		}

		[DbField("xChannelID")]
		public int ChannelID
		{
			get { return _ChannelID; }
			set { _ChannelID = value; }
		}

		[DbField("xAgentID")]
		public int AgentID
		{
			get { return _AgentID; }
			set { _AgentID = value; }
		}

		[DbField("xIsActive")]
		public bool IsActive
		{
			get { return _IsActive; }
			set { _IsActive = value; }
		}

		[DbField("xModuleNo")]
		public string ModuleNo
		{
			get { return _ModuleNo; }
			set { _ModuleNo = value; }
		}

		[DbField("xPortNo")]
		public int PortNo
		{
			get { return _PortNo; }
			set { _PortNo = value; }
		}

		/// <summary>
		/// Enabled is the first DataMember, and the send and receive flags below are members too,
		/// but IsActive above is not. After a data-contract round trip, IsActive therefore reads
		/// false while these keep their values.
		/// </summary>
		[DbField("xEnabled")]
		[DataMember]
		public bool Enabled
		{
			get { return _Enabled; }
			set { _Enabled = value; }
		}

		[DbField("xSendEnabled")]
		[DataMember]
		public bool SendEnabled
		{
			get { return _SendEnabled; }
			set { _SendEnabled = value; }
		}

		[DbField("xReceiveEnabled")]
		[DataMember]
		public bool ReceiveEnabled
		{
			get { return _ReceiveEnabled; }
			set { _ReceiveEnabled = value; }
		}

		[DbField("xPortStatus")]
		public string PortStatus
		{
			get { return _PortStatus; }
			set { _PortStatus = value; }
		}

		[DbField("xDialTimeOut")]
		[DataMember]
		public int DialTimeOut
		{
			get { return _DialTimeOut; }
			set { _DialTimeOut = value; }
		}

		[DbField("xHeaderStyle")]
		[DataMember]
		public string HeaderStyle
		{
			get { return _HeaderStyle; }
			set { _HeaderStyle = value; }
		}

		[DbField("xAnswerRings")]
		[DataMember]
		public int AnswerRings
		{
			get { return _AnswerRings; }
			set { _AnswerRings = value; }
		}

		[DbField("xGreetingType")]
		[DataMember]
		public string GreetingType
		{
			get { return _GreetingType; }
			set { _GreetingType = value; }
		}

		[DbField("xGreetingWavFile")]
		[DataMember]
		public string GreetingWavFile
		{
			get { return _GreetingWavFile; }
			set { _GreetingWavFile = value; }
		}

		[DbField("xToneDetectDigits")]
		[DataMember]
		public int ToneDetectDigits
		{
			get { return _ToneDetectDigits; }
			set { _ToneDetectDigits = value; }
		}

		[DbField("xToneDetectEnabled")]
		[DataMember]
		public bool ToneDetectEnabled
		{
			get { return _ToneDetectEnabled; }
			set { _ToneDetectEnabled = value; }
		}

		[DbField("xToneWaitTimeOut")]
		[DataMember]
		public int ToneWaitTimeOut
		{
			get { return _ToneWaitTimeOut; }
			set { _ToneWaitTimeOut = value; }
		}

		/// <summary>
		/// LocalCSID is a DataMember but RemoteCSID just below is not, so only the local value
		/// survives a data-contract round trip.
		/// </summary>
		[DbField("xLocalCSID")]
		[DataMember]
		public string LocalCSID
		{
			get { return _LocalCSID; }
			set { _LocalCSID = value; }
		}

		[DbField("xRemoteCSID")]
		public string RemoteCSID
		{
			get { return _RemoteCSID; }
			set { _RemoteCSID = value; }
		}

		[DbField("xDIDDigit")]
		public int DIDDigit
		{
			get { return _DIDDigit; }
			set { _DIDDigit = value; }
		}

		[DbField("xDTMFDigit")]
		public int DTMFDigit
		{
			get { return _DTMFDigit; }
			set { _DTMFDigit = value; }
		}

		[DbField("xDTMFTimeOut")]
		public int DTMFTimeOut
		{
			get { return _DTMFTimeOut; }
			set { _DTMFTimeOut = value; }
		}

		[DbField("xIntlDialPrefix")]
		public string IntlDialPrefix
		{
			get { return _IntlDialPrefix; }
			set { _IntlDialPrefix = value; }
		}

		/// <summary>
		/// The tag is shortened to xDomsDialPrefix while the property says Domestic;
		/// DomesticDialSuffix follows the same pattern with xDomsDialSuffix.
		/// </summary>
		[DbField("xDomsDialPrefix")]
		public string DomesticDialPrefix
		{
			get { return _DomesticDialPrefix; }
			set { _DomesticDialPrefix = value; }
		}

		[DbField("xCustomDialPrefix")]
		public string CustomDialPrefix
		{
			get { return _CustomDialPrefix; }
			set { _CustomDialPrefix = value; }
		}

		[DbField("xRawDialPrefix")]
		public string RawDialPrefix
		{
			get { return _RawDialPrefix; }
			set { _RawDialPrefix = value; }
		}

		[DbField("xIntlDialSuffix")]
		public string IntlDialSuffix
		{
			get { return _IntlDialSuffix; }
			set { _IntlDialSuffix = value; }
		}

		[DbField("xDomsDialSuffix")]
		public string DomesticDialSuffix
		{
			get { return _DomesticDialSuffix; }
			set { _DomesticDialSuffix = value; }
		}

		[DbField("xCustomDialSuffix")]
		public string CustomDialSuffix
		{
			get { return _CustomDialSuffix; }
			set { _CustomDialSuffix = value; }
		}

		[DbField("xRawDialSuffix")]
		public string RawDialSuffix
		{
			get { return _RawDialSuffix; }
			set { _RawDialSuffix = value; }
		}

		[DbField("xConnectSpeed")]
		public int ConnectSpeed
		{
			get { return _ConnectSpeed; }
			set { _ConnectSpeed = value; }
		}

		[DbField("xConnectTime")]
		public int ConnectTime
		{
			get { return _ConnectTime; }
			set { _ConnectTime = value; }
		}

		[DbField("xCurrentPage")]
		public int CurrentPage
		{
			get { return _CurrentPage; }
			set { _CurrentPage = value; }
		}

		[DbField("xChannelGrpID")]
		public int ChannelGrpID
		{
			get { return _ChannelGrpID; }
			set { _ChannelGrpID = value; }
		}

		[DbField("xRemarks")]
		public string Remarks
		{
			get { return _Remarks; }
			set { _Remarks = value; }
		}

		[DbField("xObLastUsedDate")]
		public DateTime ObLastUsedDate
		{
			get { return _ObLastUsedDate; }
			set { _ObLastUsedDate = value; }
		}

		[DbField("xIbLastUsedDate")]
		public DateTime IbLastUsedDate
		{
			get { return _IbLastUsedDate; }
			set { _IbLastUsedDate = value; }
		}

		/// <summary>
		/// HeaderCustomString is tagged xHeaderCustomStr. It is the last DataMember in the class,
		/// and together with HeaderStyle it is one of the two header properties that serialization
		/// keeps.
		/// </summary>
		[DbField("xHeaderCustomStr")]
		[DataMember]
		public string HeaderCustomString
		{
			get { return _HeaderCustomString; }
			set { _HeaderCustomString = value; }
		}

		/// <summary>
		/// ChannelLic is a plain int with no range check, and it is left out of data-contract
		/// serialization.
		/// </summary>
		[DbField("xChannelLic")]
		public int ChannelLic
		{
			get { return _ChannelLic; }
			set { _ChannelLic = value; }
		}
	}
}
