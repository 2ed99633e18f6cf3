/*
 * Defines data holders for configuration records: serial numbers with their licensed modules,
 * license entries, per-domain settings, email domain mappings, external authentication profiles,
 * printers, purge schedules, sync maps and providers, and templates with their components. Nearly
 * every property is a plain get/set over a private field, and most carry a DbField attribute
 * giving the column name the value is bound to. Every string field starts as string.Empty, so a
 * new object returns no null string unless a caller assigns one. License is the only class with
 * logic: its Status getter decrypts the stored EncStatus on each read. SysSerial and Template each
 * own a list of child records that nothing here fills.
 */
using System;
using System.Collections.Generic;
using BRIRONIX.DL.DC;
	
namespace BRIRONIX.Entity.Cfg
{
	/// <summary>
	/// Holds one serial record. The four scalar properties carry column names, while ModuleList
	/// carries no DbField attribute and is filled separately with License entries. InstallDate has
	/// no initializer, so it reads as DateTime.MinValue until set.
	/// </summary>
	public class SysSerial
	{
		#region Self Define Attribute
		private string _SerialType = string.Empty;
		private string _SerialName = string.Empty;
		private DateTime _InstallDate;
		private string _SerialCode = string.Empty;
		/// <summary>
		/// Starts as an empty list rather than null, so callers can add modules at once. The getter
		/// returns this same list object, so adding to the returned list changes this serial's
		/// state.
		/// </summary>
		private List<License> _ModuleList = new List<License>();

		#endregion
		
		#region Public Methods
		[DbField("xSerialType")]
		public string SerialType
		{
			get { return _SerialType; }
			set { _SerialType = value; }
		}
		[DbField("xSerialName")]
		public string SerialName
		{
			get { return _SerialName; }
			set { _SerialName = value; }
		}
		[DbField("xInstallDate")]
		public DateTime InstallDate
		{
			get { return _InstallDate; }
			set { _InstallDate = value; }
		}
		[DbField("xSerialCode")]
		public string SerialCode
		{
			get { return _SerialCode; }
			set { _SerialCode = value; }
		}

		/// <summary>
		/// The setter swaps in the caller's list object, and it will also accept null. After that,
		/// reads of ModuleList return null instead of an empty list.
		/// </summary>
		public List<License> ModuleList
		{
			get { return _ModuleList; }
			set { _ModuleList = value; }
		}
		#endregion
	}
	/// <summary>
	/// Holds one license row. The status is stored only in its encrypted form (EncStatus). The
	/// readable form is worked out on demand by Status, so the object holds no plain copy that
	/// could drift from the stored value.
	/// </summary>
	public class License
	{
		#region Self Define Attribute
		private string _Type = string.Empty;
		private string _Status = string.Empty;
		private string _Code = string.Empty;
		#endregion
		#region Public Methods
		[DbField("xLicType")]
		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}

        /// <summary>
        /// Holds the raw encrypted status exactly as bound to xLicStatus. This is the only way to
        /// change a license's status, because Status has no setter. Callers must assign an already
        /// encrypted value here.
        /// </summary>
        [DbField("xLicStatus")]
        public string EncStatus
        {
            get { return _Status; }
            set { _Status = value; }
        }

		/// <summary>
		/// Read-only property that decrypts EncStatus each time it is read. The result is not
		/// cached, so a change to EncStatus shows up on the next read. Code that reads it in a loop
		/// pays for one decryption per read.
		/// </summary>
		public string Status
		{
            get
            {
                try
                {
                    // Passes the encrypted status and a fixed key to InfoSecure.GARTEVIODecrypt
                    // and returns its result unchanged. Any other key would not give back the
                    // stored status.
                    return BRIRONIX.Secure.InfoSecure.GARTEVIODecrypt(EncStatus, "LICENSE-STATUS-KEY-PLACEHOLDER");
                }
                catch (Exception)
                {
                    // Any exception thrown while decrypting is swallowed and turned into an empty
                    // string. A caller therefore cannot tell a failed decryption from a status
                    // that decrypts to empty; both read as "".
                    return string.Empty;
                }
            }
		}


		[DbField("xLicCode")]
		public string Code
		{
			get { return _Code; }
			set { _Code = value; }
		}
		#endregion
	}
	/// <summary>
	/// Plain holder with no DbField attributes at all, unlike its neighbours. It names no columns
	/// and is filled in code. SourceID starts at 0, and every string property starts empty.
	/// </summary>
	public class SysLicense
	{
		#region Self Define Attribute
		private string _Type = string.Empty;
		private int _SourceID = 0;
		private string _Code = string.Empty;
		private string _Status = string.Empty;
		private string _EvalInfo = string.Empty;
		#endregion

		#region Public Methods
		public string Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		public int SourceID
		{
			get { return _SourceID; }
			set { _SourceID = value; }
		}
		public string Code
		{
			get { return _Code; }
			set { _Code = value; }
		}
		public string Status
		{
			get { return _Status; }
			set { _Status = value; }
		}
		public string EvalInfo
		{
			get { return _EvalInfo; }
			set { _EvalInfo = value; }
		}
		#endregion
	}
	/// <summary>
	/// Holds one configuration value for one domain, keyed by ConfigID and grouped by ConfigCatgID.
	/// Both flags start false, and DomainID starts at 0 until assigned.
	/// </summary>
	public class DomainConfig
	{
		#region Self Define Attribute
		private string _ConfigID = string.Empty;
		private string _ConfigValue = string.Empty;
		private bool _IsSet = false;
		private int _ConfigCatgID = 0;
		private long _DomainID = 0;
		private bool _IsDomainOverWrite = false;
		#endregion

		#region Public Methods
		 
		[DbField("xConfigCatgID")]
		public int ConfigCatgID
		{
			get { return _ConfigCatgID; }
			set { _ConfigCatgID = value; }
		}
		[DbField("xIsDomainOverWrite")]
		public bool IsDomainOverWrite
		{
			get { return _IsDomainOverWrite; }
			set { _IsDomainOverWrite = value; }
		}
		[DbField("xDomainID")]
		public long DomainID
		{
			get { return _DomainID; }
			set { _DomainID = value; }
		}
		[DbField("xConfigID")]
		public string ConfigID
		{
			get { return _ConfigID; }
			set { _ConfigID = value; }
		}
		/// <summary>
		/// The property is named ConfigValue, but its column is just xValue. Queries and mappings
		/// must use the column name, not the property name.
		/// </summary>
		[DbField("xValue")]
		public string ConfigValue
		{
			get { return _ConfigValue; }
			set { _ConfigValue = value; }
        }
        /// <summary>
        /// Starts false on a new object and is bound to xIsSet. It is stored separately from
        /// ConfigValue, so an empty value and the flag are read independently of each other.
        /// </summary>
        [DbField("xIsSet")]
        public bool IsSet
        {
            get { return _IsSet; }
            set { _IsSet = value; }
        }
		#endregion
	}
	/// <summary>
	/// Maps an external mail domain onto a domain record, with optional subdomain search and an
	/// optional anonymous user. A new mapping starts active and with both permission flags off.
	/// CrDate reads as DateTime.MinValue until set.
	/// </summary>
	public class EmailMap
	{
		#region Self Define Attribute
		private int _MapID = 0;
		private DateTime _CrDate;
		/// <summary>
		/// Defaults to true, so a freshly built mapping counts as active unless the caller turns it
		/// off.
		/// </summary>
		private bool _IsActive = true;
		private long _DomainID = 0;
		private string _ExtDomain = string.Empty;
		private string _ExtDomainSearch = string.Empty;
		private bool _IsAllowSubDomainSearch = false;
		private bool _IsAllowAnonymousUser = false;
		private long _AnonymousUserID = 0;
		private string _AnonymousUser = string.Empty;
		#endregion

		#region Public Methods
		 

		[DbField("xMapID")]
		public int MapID
		{
			get { return _MapID; }
			set { _MapID = value; }
		}

		[DbField("xCrDate")]
		public DateTime CrDate
		{
			get { return _CrDate; }
			set { _CrDate = value; }
		}

		[DbField("xIsActive")]
		public bool IsActive
		{
			get { return _IsActive; }
			set { _IsActive = value; }
		}

		[DbField("xDomainID")]
		public long DomainID
		{
			get { return _DomainID; }
			set { _DomainID = value; }
		}

		[DbField("xExtDomain")]
		public string ExtDomain
		{
			get { return _ExtDomain; }
			set { _ExtDomain = value; }
		}

		[DbField("xExtDomainSrch")]
		public string ExtDomainSearch
		{
			get { return _ExtDomainSearch; }
			set { _ExtDomainSearch = value; }
		}

		[DbField("xIsAllowSubDomainSrch")]
		public bool IsAllowSubDomainSearch
		{
			get { return _IsAllowSubDomainSearch; }
			set { _IsAllowSubDomainSearch = value; }
		}

		[DbField("xIsAllowAnonymousUser")]
		public bool IsAllowAnonymousUser
		{
			get { return _IsAllowAnonymousUser; }
			set { _IsAllowAnonymousUser = value; }
		}

		[DbField("xAnonymousUserID")]
		public long AnonymousUserID
		{
			get { return _AnonymousUserID; }
			set { _AnonymousUserID = value; }
		}
		/// <summary>
		/// The property is named AnonymousUser, but its column is xUserProfile. The column name
		/// does not follow the property name here, so look up the attribute, not the name, when
		/// matching columns.
		/// </summary>
		[DbField("xUserProfile")]
		public string AnonymousUser
		{
			get { return _AnonymousUser; }
			set { _AnonymousUser = value; }
		}
		#endregion
	}
	/// <summary>
	/// Holds one domain's external authentication and directory sync settings: server and
	/// credentials, search scope, sync scheduling, and numeric handling codes for new, existing and
	/// deleted users and domains. Every int code starts at 0 and every flag starts false.
	/// </summary>
	public class ExtProfile
	{
		#region Self Define Attribute
		private long _DomainID = 0;
		private DateTime _CrDate;
		private bool _IsExtAuthOn = false;
		private string _Server = string.Empty;
		private string _Domain = string.Empty;
		private string _UserName = string.Empty;
		private string _Password = string.Empty;
		private string _AuthType = string.Empty;
		private string _Provider = string.Empty;
		private string _OrganizationUnit = string.Empty;
		private string _SecurityGroup = string.Empty;
		private string _Filter = string.Empty;
		private int _SyncMode = 0;
		private int _SyncType = 0;
		private bool _IsAutoSyncActive = false;
		private string _DefaultUserPassword = string.Empty;
		private bool _IsIncludeSubDomain = false;
		private int _DefaultPreferAddrTypeID = 0;
		private string _IntervalType = String.Empty;
		private string _IntervalValue = String.Empty;
		/// <summary>
		/// Both auto-sync dates start explicitly at DateTime.MinValue, which is also the default a
		/// DateTime field gets without an initializer. They match CrDate's starting value.
		/// </summary>
		private DateTime _AutoSyncLastDate = DateTime.MinValue;
		private DateTime _AutoSyncNextDate = DateTime.MinValue;
		private string _CustomAttribute = string.Empty;
		private int _Priority = 0;
		private string _PrefixAppend = string.Empty;
		private int _MaxLength = 0;
		private int _NewUserInboundRouteHandle = 0;
		private int _ExistUserInboundRouteHandle = 0;
		private int _DeleteUserHandle = 0;
		private int _DeleteDomainHandle = 0;
		private int _UserNameFormat = 0;
		private string _ExchangeServer = string.Empty;
		private string _ExchangeVersion = string.Empty;
        private bool _FBAEnabled = false;
		#endregion

		#region Public Methods
		[DbField("xDomainID")]
		public long DomainID
		{
			get { return _DomainID; }
			set { _DomainID = value; }
		}

		[DbField("xCrDate")]
		public DateTime CrDate
		{
			get { return _CrDate; }
			set { _CrDate = value; }
		}

		[DbField("xIsExtAuthOn")]
		public bool IsExtAuthOn
		{
			get { return _IsExtAuthOn; }
			set { _IsExtAuthOn = value; }
		}

		[DbField("xExtAuthServer")]
		public string Server
		{
			get { return _Server; }
			set { _Server = value; }
		}

		[DbField("xExtAuthDomain")]
		public string Domain
		{
			get { return _Domain; }
			set { _Domain = value; }
		}

		[DbField("xExtAuthUserName")]
		public string UserName
		{
			get { return _UserName; }
			set { _UserName = value; }
		}

		/// <summary>
		/// Holds the value bound to xExtAuthPwd exactly as assigned. The class does no encoding or
		/// decoding of its own, unlike License.Status.
		/// </summary>
		[DbField("xExtAuthPwd")]
		public string Password
		{
			get { return _Password; }
			set { _Password = value; }
		}

		[DbField("xExtAuthType")]
		public string AuthType
		{
			get { return _AuthType; }
			set { _AuthType = value; }
		}

		[DbField("xExtAuthProvider")]
		public string Provider
		{
			get { return _Provider; }
			set { _Provider = value; }
		}

		[DbField("xExtAuthOrgUnit")]
		public string OrganizationUnit
		{
			get { return _OrganizationUnit; }
			set { _OrganizationUnit = value; }
		}

		[DbField("xExtAuthSecGroup")]
		public string SecurityGroup
		{
			get { return _SecurityGroup; }
			set { _SecurityGroup = value; }
		}

		[DbField("xExtAuthFilter")]
		public string Filter
		{
			get { return _Filter; }
			set { _Filter = value; }
		}

		[DbField("xSyncMode")]
		public int SyncMode
		{
			get { return _SyncMode; }
			set { _SyncMode = value; }
		}

		[DbField("xSyncType")]
		public int SyncType
		{
			get { return _SyncType; }
			set { _SyncType = value; }
		}

		[DbField("xIsAutoSyncActive")]
		public bool IsAutoSyncActive
		{
			get { return _IsAutoSyncActive; }
			set { _IsAutoSyncActive = value; }
		}

		[DbField("xIsIncludeSubDomain")]
		public bool IsIncludeSubDomain
		{
			get { return _IsIncludeSubDomain; }
			set { _IsIncludeSubDomain = value; }
		}

		[DbField("xDefaultUserPwd")]
		public string DefaultUserPassword
		{
			get { return _DefaultUserPassword; }
			set { _DefaultUserPassword = value; }
		}
		[DbField("xDefaultPreferAddrTypeID")]
		public int DefaultPreferAddrTypeID
		{
			get { return _DefaultPreferAddrTypeID; }
			set { _DefaultPreferAddrTypeID = value; }
		}
		[DbField("xIntervalType")]
		public string IntervalType
		{
			get { return _IntervalType; }
			set { _IntervalType = value; }
		}
		[DbField("xIntervalValue")]
		public string IntervalValue
		{
			get { return _IntervalValue; }
			set { _IntervalValue = value; }
		}
		/// <summary>
		/// The column name uses a lowercase d ("xAutoSyncLastdate"), unlike its partner
		/// xAutoSyncNextDate. Any code that matches columns by name must use this exact spelling.
		/// </summary>
		[DbField("xAutoSyncLastdate")]
		public DateTime AutoSyncLastDate
		{
			get { return _AutoSyncLastDate; }
			set { _AutoSyncLastDate = value; }
		}

		[DbField("xAutoSyncNextDate")]
		public DateTime AutoSyncNextDate
		{
			get { return _AutoSyncNextDate; }
			set { _AutoSyncNextDate = value; }
		}
		[DbField("xCustomAttr")]
		public string CustomAttribute
		{
			get { return _CustomAttribute; }
			set { _CustomAttribute = value; }
		}
		[DbField("xPriority")]
		public int Priority
		{
			get { return _Priority; }
			set { _Priority = value; }
		}
		[DbField("xPrefixAppend")]
		public string PrefixAppend
		{
			get { return _PrefixAppend; }
			set { _PrefixAppend = value; }
		}
		[DbField("xMaxLength")]
		public int MaxLength
		{
			get { return _MaxLength; }
			set { _MaxLength = value; }
		}
		[DbField("xNewUserIBRHandle")]
		public int NewUserInboundRouteHandle
		{
			get { return _NewUserInboundRouteHandle; }
			set { _NewUserInboundRouteHandle = value; }
		}
		[DbField("xExistUserIBRHandle")]
		public int ExistUserInboundRouteHandle
		{
			get { return _ExistUserInboundRouteHandle; }
			set { _ExistUserInboundRouteHandle = value; }
		}
		[DbField("xDelUserHandle")]
		public int DeleteUserHandle
		{
			get { return _DeleteUserHandle; }
			set { _DeleteUserHandle = value; }
		}
		[DbField("xDelDomainHandle")]
		public int DeleteDomainHandle
		{
			get { return _DeleteDomainHandle; }
			set { _DeleteDomainHandle = value; }
		}
		
		[DbField("xUserNameFormat")]
		public int UserNameFormat
		{
			get { return _UserNameFormat; }
			set { _UserNameFormat = value; }
		}
		
		[DbField("xExchangeServer")]
		public string ExchangeServer
		{
			get { return _ExchangeServer; }
			set { _ExchangeServer = value; }
		}
		
		[DbField("xExchangeVersion")]
		public string ExchangeVersion
		{
			get { return _ExchangeVersion; }
			set { _ExchangeVersion = value; }
        }
        [DbField("xFbaEnable")]
        public bool FBAEnabled
        {
            get { return _FBAEnabled; }
            set { _FBAEnabled = value; }
        }
		#endregion
	}
	/// <summary>
	/// Describes one configured printer: its label and location, font and page layout, network
	/// credentials and banner page settings. A new printer starts active, with banner pages off and
	/// PrintDuplex at 3.
	/// </summary>
	public class Printer
	{
		/// <summary>
		/// How a message is printed: 1 with its banner page, 2 as it is, 3 banner page only.
		/// </summary>
		public enum WithBanner
		{
			WITH = 1,
			AS_IS = 2,
			BANNER_ONLY = 3
		}

		#region Self Define Attribute
		private int _PrinterID = 0;
		private string _Label = string.Empty;
		private DateTime _CrDate;
		private long _DomainID = 0;
		private bool _IsActive = true;
		private int _VisibilityID = 0;
		private string _ServerName = string.Empty;
		private string _Name = string.Empty;
		private string _PageSize = string.Empty;
		private string _FontName = string.Empty;
		private int _FontSize = 0;
		private int _FontWeight = 0;
		private string _HorizontalMargin = string.Empty;
		private string _VerticalMargin = string.Empty;
		/// <summary>
		/// Starts at 3 rather than 0, so an unset printer carries duplex code 3, not zero. Code
		/// that tests for an unset duplex value must compare against 3.
		/// </summary>
		private int _PrintDuplex = 3;
		private string _NetworkDomain = string.Empty;
		private string _NetworkUserName = string.Empty;
		private string _NetworkUserPwd = string.Empty;
		/// <summary>
		/// Starts false; BannerPageValue is stored beside it independently. The class does not tie
		/// either of them to the WithBanner enum above.
		/// </summary>
		private bool _AllowBannerPage = false;
		private string _BannerPageValue = string.Empty;
		private string _Description = string.Empty;
		#endregion
		#region Public Methods
		 

		[DbField("xPrinterID")]
		public int PrinterID
		{
			get { return _PrinterID; }
			set { _PrinterID = value; }
		}
		[DbField("xPrinterLabel")]
		public string Label
		{
			get { return _Label; }
			set { _Label = value; }
		}
		[DbField("xCrDate")]
		public DateTime CrDate
		{
			get { return _CrDate; }
			set { _CrDate = value; }
		}
		[DbField("xDomainID")]
		public long DomainID
		{
			get { return _DomainID; }
			set { _DomainID = value; }
		}
		[DbField("xIsActive")]
		public bool IsActive
		{
			get { return _IsActive; }
			set { _IsActive = value; }
		}
		[DbField("xVisibilityID")]
		public int VisibilityID
		{
			get { return _VisibilityID; }
			set { _VisibilityID = value; }
		}
		[DbField("xServerName")]
		public string ServerName
		{
			get { return _ServerName; }
			set { _ServerName = value; }
		}
		[DbField("xPrinterName")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		[DbField("xPageSize")]
		public string PageSize
		{
			get { return _PageSize; }
			set { _PageSize = value; }
		}
		[DbField("xFontName")]
		public string FontName
		{
			get { return _FontName; }
			set { _FontName = value; }
		}
		[DbField("xFontSize")]
		public int FontSize
		{
			get { return _FontSize; }
			set { _FontSize = value; }
		}
		[DbField("xFontWeight")]
		public int FontWeight
		{
			get { return _FontWeight; }
			set { _FontWeight = value; }
		}
		[DbField("xHorizontalMargin")]
		public string HorizontalMargin
		{
			get { return _HorizontalMargin; }
			set { _HorizontalMargin = value; }
		}
		[DbField("xVerticalMargin")]
		public string VerticalMargin
		{
			get { return _VerticalMargin; }
			set { _VerticalMargin = value; }
		}
		[DbField("xPrintDuplex")]
		public int PrintDuplex
		{
			get { return _PrintDuplex; }
			set { _PrintDuplex = value; }
		}
		[DbField("xNetDomainName")]
		public string NetworkDomain
		{
			get { return _NetworkDomain; }
			set { _NetworkDomain = value; }
		}
		[DbField("xNetUserName")]
		public string NetworkUserName
		{
			get { return _NetworkUserName; }
			set { _NetworkUserName = value; }
		}
		[DbField("xNetUserPwd")]
		public string NetworkUserPwd
		{
			get { return _NetworkUserPwd; }
			set { _NetworkUserPwd = value; }
		}
		[DbField("xAllowBannerPage")]
		public bool AllowBannerPage
		{
			get { return _AllowBannerPage; }
			set { _AllowBannerPage = value; }
		}
		[DbField("xBannerPageValue")]
		public string BannerPageValue
		{
			get { return _BannerPageValue; }
			set { _BannerPageValue = value; }
		}
		[DbField("xDesc")]
		public string Description
		{
			get { return _Description; }
			set { _Description = value; }
		}
		#endregion
	}
	/// <summary>
	/// Describes a purge schedule for one domain. A new profile starts active, with PurgeDay and
	/// PurgeDownloadOption at 0 and both DateTime fields at DateTime.MinValue.
	/// </summary>
	public class PurgeProfile
	{
		#region Self Define Attribute
		private int _PurgeID = 0;
		private long _DomainID = 0;
		private string _PurgeType = string.Empty;
		private string _PurgeTime = string.Empty;
		private int _PurgeDay = 0;
		private bool _IsActive = true;
		/// <summary>
		/// LastPurgeDate has no initializer, so it reads as DateTime.MinValue until a value is
		/// loaded or assigned.
		/// </summary>
		private DateTime _LastPurgeDate;
		/// <summary>
		/// The next purge is held twice, as an int here and as a DateTime in NextMaskPurgeDate.
		/// Each is bound to its own column and set independently, so the class does not keep them
		/// in step.
		/// </summary>
		private int _NextIntPurgeDate = 0;
		private DateTime _NextMaskPurgeDate;
		private int _PurgeDownloadOption = 0;
		#endregion

		#region Public Methods
		 

		[DbField("xPurgeID")]
		public int PurgeID
		{
			get { return _PurgeID; }
			set { _PurgeID = value; }
		}
		[DbField("xDomainID")]
		public long DomainID
		{
			get { return _DomainID; }
			set { _DomainID = value; }
		}
		[DbField("xPurgeType")]
		public string PurgeType
		{
			get { return _PurgeType; }
			set { _PurgeType = value; }
		}
		[DbField("xPurgeTime")]
		public string PurgeTime
		{
			get { return _PurgeTime; }
			set { _PurgeTime = value; }
		}
		[DbField("xPurgeDay")]
		public int PurgeDay
		{
			get { return _PurgeDay; }
			set { _PurgeDay = value; }
		}
		[DbField("xIsActive")]
		public bool IsActive
		{
			get { return _IsActive; }
			set { _IsActive = value; }
		}
		[DbField("xLastPurgeDate")]
		public DateTime LastPurgeDate
		{
			get { return _LastPurgeDate; }
			set { _LastPurgeDate = value; }
		}
		[DbField("xNextIntPurgeDate")]
		public int NextIntPurgeDate
		{
			get { return _NextIntPurgeDate; }
			set { _NextIntPurgeDate = value; }
		}
		[DbField("xNextMaskPurgeDate")]
		public DateTime NextMaskPurgeDate
		{
			get { return _NextMaskPurgeDate; }
			set { _NextMaskPurgeDate = value; }
		}
		[DbField("xPurgeDownloadOption")]
		public int PurgeDownloadOption
		{
			get { return _PurgeDownloadOption; }
			set { _PurgeDownloadOption = value; }
		}
		#endregion
	}
	/// <summary>
	/// One component of a template, ordered by ComptSeq and tied to its parent through TemplateID.
	/// None of its fields has an initializer except the strings, so every numeric field starts at
	/// 0.
	/// </summary>
	public class RawComponent
	{
		private long _ComponentID;
		private long _TemplateID;
		private int _AddressTypeID;
		private int _ComptSeq;
		private string _UsageRef = string.Empty;
		private string _FileExtension = string.Empty; 
		private string _Data = string.Empty;
		private int _Flag;
		/// <summary>
		/// ParsedData is the only member with no DbField attribute. It starts empty and is filled
		/// separately from the raw Data.
		/// </summary>
		private string _ParsedData = string.Empty;
        [DbField("xTemplateComptID")]
		public long ComponentID 
		{
			get { return _ComponentID;}
			set { _ComponentID = value; } 
		}
        [DbField("xTemplateID")]
		public long TemplateID 
		{
			get { return _TemplateID;}
			set { _TemplateID = value; } 
		}
        [DbField("xAddressTypeID")]
		public int AddressTypeID 
		{
			get { return _AddressTypeID;}
			set { _AddressTypeID = value; } 
		}
        [DbField("xComptSeq")]
		public int ComptSeq 
		{
			get { return _ComptSeq;}
			set { _ComptSeq = value; } 
		}
        [DbField("xUsageRef")]
		public string UsageRef 
		{
			get { return _UsageRef;}
			set { _UsageRef = value; } 
		}
        [DbField("xFileExtension")]
		public string FileExtension 
		{
			get { return _FileExtension;}
			set { _FileExtension = value; } 
		}
        [DbField("xData")]
		public string Data 
		{
			get { return _Data;}
			set { _Data = value; } 
		}
        [DbField("xFlag")]
		public int Flag 
		{
			get { return _Flag;}
			set { _Flag = value; } 
		}
        /// <summary>
        /// Returns whatever was last assigned. Nothing here derives it from Data, so it stays empty
        /// until a caller sets it.
        /// </summary>
        public string ParsedData 
		{
			get { return _ParsedData;}
			set { _ParsedData = value; } 
		}
	}
	
	/// <summary>
	/// One sync mapping entry, keyed by the string SyncMapID and linked to a provider through
	/// ProviderType. A new entry starts active, and every other field starts empty.
	/// </summary>
	public class SyncMap
	{
		#region Self Define Attribute
		private string _SyncMapID = string.Empty;
		private string _ProviderType = string.Empty;
		private bool _IsActive = true;
		private string _UsageRef = string.Empty;
		private string _SyncMapName = string.Empty;
		private string _SyncMapLabel = string.Empty;
		private string _SyncMapValue = string.Empty;
		#endregion

		#region Public Methods
		[DbField("xSyncMapID")]
		public string SyncMapID
		{
			get { return _SyncMapID; }
			set { _SyncMapID = value; }
		}

		[DbField("xProviderType")]
		public string ProviderType
		{
			get { return _ProviderType; }
			set { _ProviderType = value; }
		}

		[DbField("xIsActive")]
		public bool IsActive
		{
			get { return _IsActive; }
			set { _IsActive = value; }
		}

		[DbField("xUsageRef")]
		public string UsageRef
		{
			get { return _UsageRef; }
			set { _UsageRef = value; }
		}

		[DbField("xSyncMapName")]
		public string SyncMapName
		{
			get { return _SyncMapName; }
			set { _SyncMapName = value; }
		}

		[DbField("xSyncMapLabel")]
		public string SyncMapLabel
		{
			get { return _SyncMapLabel; }
			set { _SyncMapLabel = value; }
		}

		[DbField("xSyncMapValue")]
		public string SyncMapValue
		{
			get { return _SyncMapValue; }
			set { _SyncMapValue = value; }
		}
		#endregion
	}
	/// <summary>
	/// Describes one sync provider, keyed by ProviderType, the same string that SyncMap entries
	/// carry. A new provider starts active with Seq 0.
	/// </summary>
	public class SyncProvider
	{
		#region Self Define Attribute
		private string _ProviderType = string.Empty;
		private int _Seq = 0;
		private bool _IsActive = true;
		private string _ProviderLabel = string.Empty;
		private string _ProviderHeaderRef = string.Empty;
		private string _ProviderSubRef = string.Empty;
		private string _Desc = string.Empty;
		#endregion

		#region Public Methods
		[DbField("xProviderType")]
		public string ProviderType
		{
			get { return _ProviderType; }
			set { _ProviderType = value; }
		}

		/// <summary>
		/// Plain int sequence bound to xSeq. The class applies no range check and does no ordering
		/// itself.
		/// </summary>
		[DbField("xSeq")]
		public int Seq
		{
			get { return _Seq; }
			set { _Seq = value; }
		}

		[DbField("xIsActive")]
		public bool IsActive
		{
			get { return _IsActive; }
			set { _IsActive = value; }
		}

		[DbField("xProviderLabel")]
		public string ProviderLabel
		{
			get { return _ProviderLabel; }
			set { _ProviderLabel = value; }
		}

		[DbField("xProviderHeaderRef")]
		public string ProviderHeaderRef
		{
			get { return _ProviderHeaderRef; }
			set { _ProviderHeaderRef = value; }
		}

		[DbField("xProviderSubRef")]
		public string ProviderSubRef
		{
			get { return _ProviderSubRef; }
			set { _ProviderSubRef = value; }
		}

		[DbField("xDesc")]
		public string Desc
		{
			get { return _Desc; }
			set { _Desc = value; }
		}
		#endregion
	}
	/// <summary>
	/// A template with its child components. The scalar properties are bound to columns, while
	/// ComponentList is filled separately with RawComponent entries whose TemplateID should match
	/// this TemplateID. VisibilityID starts at 1 rather than 0.
	/// </summary>
	public class Template
	{
		private long _TemplateID;
		private DateTime _CrDate;
		private string _Name = string.Empty;
		private string _Desc = string.Empty;
		private long _DomainID;
		/// <summary>
		/// Initialised to 1, unlike Printer.VisibilityID, which starts at 0. A new template and a
		/// new printer therefore begin with different visibility values.
		/// </summary>
		private int _VisibilityID=1;
		/// <summary>
		/// Starts as an empty list, so components can be added without a null check. The getter
		/// returns this same list object, so changes made through it change the template.
		/// </summary>
		private List<RawComponent> _ComponentList = new List<RawComponent>();
        [DbField("xTemplateID")]
		public long TemplateID 
		{
			get { return _TemplateID;}
			set { _TemplateID = value; } 
		}
        [DbField("xCrDate")]
		public DateTime CrDate 
		{
			get { return _CrDate;}
			set { _CrDate = value; } 
		}
        [DbField("xTemplateName")]
		public string Name 
		{
			get { return _Name;}
			set { _Name = value; } 
		}
        [DbField("xTemplateDesc")]
		public string Desc 
		{
			get { return _Desc;}
			set { _Desc = value; } 
		}
        [DbField("xDomainID")]
		public long DomainID 
		{
			get { return _DomainID;}
			set { _DomainID = value; } 
		}
        [DbField("xVisibilityID")]
		public int VisibilityID 
		{
			get { return _VisibilityID;}
			set { _VisibilityID = value; } 
		}
        /// <summary>
        /// Carries no DbField attribute. The setter swaps in the caller's list object as it is, and
        /// it will also accept null.
        /// </summary>
        public List<RawComponent> ComponentList 
		{
			get { return _ComponentList;}
			set { _ComponentList = value; } 
		}
	}
}//end namespace
