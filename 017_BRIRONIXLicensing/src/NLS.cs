/*
 * Gives managed code access to the native filechck.dll licensing library through a table of short
 * status and audit codes, P/Invoke declarations, and n-prefixed wrapper methods. Each wrapper
 * calls one native export and turns a DllNotFoundException or any other exception into an
 * ApplicationException with a plain message. Every field is static, so the instance properties and
 * static methods of all NLS objects share one set of customer and product IDs, handshake
 * constants, proxy settings and license status. nValidateDLL and CheckAuthorization run a
 * challenge in which the native reply is reduced by an offset built from nConstantX, nConstantY
 * and nConstantZ, so those constants must be set before either is called. nAuditLicense,
 * nViewExpirationDate and nViewUses fill the status, period and expiry fields that the read-only
 * properties expose afterwards.
 */
using System;
using System.Globalization;
using System.Text;
using System.IO;
namespace BRIRONIX.Licensing
{
    /// <summary>
    ///  This class gives managed access to the constants and functions exported 
    ///  by the NLS.DLL library.
    /// </summary>
    public class NLS
    {
        /// <summary>
        /// Indicates successful return, same as N_CPROT_TRUE.
        /// </summary>
        public const short CPROT_OK = 0;
        /// <summary>
        /// Product authorized.
        /// </summary>
        public const short CPROT_PRODUCT_AUTHORIZED = 10000; // ("Product Authorized - no additional activation codes are needed.")
        /// <summary>
        /// CPROT_MISSING_PARM
        /// </summary>
        public const short CPROT_MISSING_PARM = -1; // ("Missing parameter.")
        /// <summary>
        /// CPROT_BAD_PARM
        /// </summary>
        public const short CPROT_BAD_PARM = -2; // "Bad parameter."
        /// <summary>
        /// CPROT_BAD_UNLOCK_CODE
        /// </summary>
        public const short CPROT_BAD_UNLOCK_CODE = -3; // "Bad unlock code."
        /// <summary>
        /// CPROT_PRODUCT_NOT_AUTHORIZED
        /// </summary>
        public const short CPROT_PRODUCT_NOT_AUTHORIZED = -4; // "Product not authorized."
        /// <summary>
        /// CPROT_DEMO_EXPIRED
        /// </summary>
        public const short CPROT_DEMO_EXPIRED = -5; // "Demo expired."
        /// <summary>
        /// CPROT_EVAL_USES_EXPIRED
        /// </summary>
        public const short CPROT_EVAL_USES_EXPIRED = -6; // "Evaluation uses expired."
        /// <summary>
        /// CPROT_LEASE_EXPIRED
        /// </summary>
        public const short CPROT_LEASE_EXPIRED = -7; // "Lease expired."
        /// <summary>
        /// CPROT_USES_EXHAUSTED
        /// </summary>
        public const short CPROT_USES_EXHAUSTED = -8; // "Uses exhausted."
        /// <summary>
        /// CPROT_DRIVE_FAILURE
        /// </summary>
        public const short CPROT_OPEN_DRIVE_FAILURE = -9; // "Cannot open drive."
        /// <summary>
        /// CPROT_CANNOT_FIND_HARD_DRIVE
        /// </summary>
        public const short CPROT_CANNOT_FIND_HARD_DRIVE = -10; // "Cannot find hard drive."
        /// <summary>
        /// CPROT_WIN95_SERVICE
        /// </summary>
        public const short CPROT_SERVICE_INSTALL_FAILED = -11; // "Service install failed."
        /// <summary>
        /// CPROT_WIN95_SERVICE_FAILURE
        /// </summary>
        public const short CPROT_SERVICE_FAILURE = -12; // "Service failure."
        /// <summary>
        /// CPROT_HARDDRIVE_READ_FAILURE
        /// </summary>
        public const short CPROT_HARDDRIVE_READ_FAILURE = -13; // "Hard drive read failure."
        /// <summary>
        /// CPROT_HARDDRIVE_WRITE_FAILURE
        /// </summary>
        public const short CPROT_HARDDRIVE_WRITE_FAILURE = -14; // "Hard drive write failure."
        /// <summary>
        /// CPROT_NO_ROOM_FOR_ENTRY
        /// </summary>
        public const short CPROT_NO_ROOM_FOR_ENTRY = -15; // "No room for entry."
        /// <summary>
        /// CPROT_CANNOT_FIND_ENTRY
        /// </summary>
        public const short CPROT_FIND_ENTRY_FAILURE = -16; // "Find entry failure."
        /// <summary>
        /// CPROT_INTERNET_DLL_NOT_PRESENT
        /// </summary>
        public const short CPROT_INTERNET_DLL_NOT_PRESENT = -17; // "Internet DLL not present."
        /// <summary>
        /// CPROT_CANNOT_LOAD_INTERNET_DLL
        /// </summary>
        public const short CPROT_CANNOT_LOAD_INTERNET_DLL = -18; // "Cannot load Internet DLL.";
        /// <summary>
        /// CPROT_ERROR_GETTING_UNLOCKING_CODE
        /// </summary>
        public const short CPROT_ERROR_GETTING_UNLOCKING_CODE = -19; // "Error getting unlocking code.";
        /// <summary>
        /// CPROT_INVALID_LICENSE_NUMBER
        /// </summary>
        public const short CPROT_INVALID_LICENSE_NUMBER = -20; // "Invalid license number.";
        /// <summary>
        /// CPROT_INVALID_INSTALLATION_ID
        /// </summary>
        public const short CPROT_INVALID_INSTALLATION_ID = -21; // "Invalid Installation ID."
        /// <summary>
        /// CPROT_WRONG_LICENSE_NUMBER
        /// </summary>
        public const short CPROT_WRONG_LICENSE_NUMBER = -22; // "CPROT_WRONG_LICENSE_NUMBER";// ("The license number provided differs from the one that is in the License Activation file.")
        /// <summary>
        /// CPROT_LICENSE_NUMBER_ALREADY_USED
        /// </summary>
        public const short CPROT_LICENSE_NUMBER_ALREADY_USED = -23; // ("CPROT_LICENSE_NUMBER_ALREADY_USED");// ("Please ask the distributor for a license refresh code or a private label of their site for Internet activations.")
        /// <summary>
        /// CPROT_CANNOT_ACCESS_WEB_SITE
        /// </summary>
        public const short CPROT_CANNOT_ACCESS_WEB_SITE = -24; // ("Your system does not allow Internet connections, use activation fax method.")
        /// <summary>
        /// CPROT_CONCURRENT_USERS_EXCEEDED
        /// </summary>
        public const short CPROT_CONCURRENT_USERS_EXCEEDED = -25; // "Maximum number of concurrent users exceeded."
        /// <summary>
        /// CPROT_UNABLE_TO_READ_FROM_MEDIA
        /// </summary>
        public const short CPROT_UNABLE_TO_READ_FROM_MEDIA = -26; // "USB Key read failure."
        /// <summary>
        /// CPROT_UNABLE_TO_WRITE_TO_MEDIA
        /// </summary>
        public const short CPROT_UNABLE_TO_WRITE_TO_MEDIA = -27; // "USB Key write failure."
        /// <summary>
        /// CPROT_INVALID_MEDIA_DATA
        /// </summary>
        public const short CPROT_INVALID_MEDIA_DATA = -28; // "The USB Key/CDRom Drive does not contain any valid information."
        /// <summary>
        /// CPROT_LICENSE_ALREADY_INSTALLED
        /// </summary>
        public const short CPROT_LICENSE_ALREADY_INSTALLED = -29; // "Unable to overwrite existing authorization. To overwrite existing authorization use a private label of the Internet Activation web site. Note that this will void existing authorizations."
        /// <summary>
        /// CPROT_UNKNOWN_ERROR
        /// </summary>
        public const short CPROT_UNKNOWN_ERROR = -30; // "Unknown error.";
        /// <summary>
        /// CPROT_INAPPROPRIATE_FUNCTION_CALL
        /// </summary>
        public const short CPROT_INAPPROPRIATE_FUNCTION_CALL = -31; // "Inappropriate function call.";
        /// <summary>
        /// CPROT_LICENSE_ALREADY_RETURNED
        /// </summary>
        public const short CPROT_LICENSE_ALREADY_RETURNED = -32; // "License already returned.";
        /// <summary>
        /// CPROT_DLL_NOT_CUSTOMIZED
        /// </summary>
        public const short CPROT_DLL_NOT_CUSTOMIZED = -33; // "DLL not customized.";
        /// <summary>
        /// CPROT_UNDEFINED_LICENSE_CONDITION
        /// </summary>
        public const short CPROT_UNDEFINED_LICENSE_CONDITION = -34; // "Undefined license condition.";
        /// <summary>
        /// CPROT_SUBTRACTION_AMOUNT_GREATER_THAN_USES
        /// </summary>
        public const short CPROT_SUBTRACTION_AMOUNT_GREATER_THAN_USES = -35; // "Subtraction amount greater than uses.";
        /// <summary>
        /// CPROT_USER_IS_CHANGING_DATE
        /// </summary>
        public const short CPROT_USER_IS_CHANGING_DATE = -36; // "User is changing date."
        /// <summary>
        /// CPROT_NO_DRIVE_PRESENT
        /// </summary>
        public const short CPROT_NO_DRIVE_PRESENT = -37; // "No drive present.";
        /// <summary>
        /// CPROT_NOT_INITIALIZED
        /// </summary>
        public const short CPROT_NOT_INITIALIZED = -38; // "Not initialized.";
        /// <summary>
        /// CPROT_DLLNT_MISSING
        /// </summary>
        public const short CPROT_DLLNT_MISSING = -39; // "DLLNT.dll is missing.";
        /// <summary>
        /// CPROT_DLL9X_MISSING
        /// </summary>
        public const short CPROT_DLL9X_MISSING = -40; // "DLL9X.dll is missing.";
        /// <summary>
        /// CPROT_USBDLL9X_MISSING
        /// </summary>
        public const short CPROT_USBDLL9X_MISSING = -41; // "USBDLL9X.DLL is missing.";
        /// <summary>
        /// CPROT_ASTDLL_MISSING
        /// </summary>
        public const short CPROT_ASTDLL_MISSING = -53; // "File ASTDLL.dll is missing."
        /// <summary>
        /// CPROT_ASTDLL_VERSION_NOT_CURRENT
        /// </summary>
        public const short CPROT_ASTDLL_VERSION_NOT_CURRENT = -54; // "File ASTDLL.dll is not current version."
        /// <summary>
        /// CPROT_WRITE_DOES_NOT_VERIFY
        /// </summary>
        public const short CPROT_WRITE_DOES_NOT_VERIFY = -55; // "Cannot write to that drive."
        /// <summary>
        /// CPROT_UNABLE_VERIFY_WRITE
        /// </summary>
        public const short CPROT_UNABLE_VERIFY_WRITE = -56; // "Error verifying disk write."
        /// <summary>
        /// CPROT_FUNCTION_NOT_ALLOWED
        /// </summary>
        public const short CPROT_FUNCTION_NOT_ALLOWED = -59; // "Function not allowed."
        /// <summary>
        /// CPROT_SERVICE_MISSING
        /// </summary>
        public const short CPROT_SERVICE_MISSING = -63; // "File ASTSRV.EXE is missing."
        /// <summary>
        /// CPROT_ERROR_GETTING_DISK_SPECIFICATIONS
        /// </summary>
        public const short CPROT_ERROR_GETTING_DISK_SPECIFICATIONS = -64; // "Error getting disk specifications.";
        /// <summary>
        /// CPROT_SERVICE_VERSION_NOT_CURRENT
        /// </summary>
        public const short CPROT_SERVICE_VERSION_NOT_CURRENT = -65; // "File ASTSRV.EXE is not current version."
        /// <summary>
        /// CPROT_CANNOT_CONNECT_TO_INTERNET
        /// </summary>
        public const short CPROT_CANNOT_CONNECT_TO_INTERNET = -68; // "Cannot connect to Internet."
        /// <summary>
        /// CPROT_LICENSE_NUMBER_NOT_AUTHORIZED
        /// </summary>
        public const short CPROT_LICENSE_NUMBER_NOT_AUTHORIZED = -69; // "License number not authorized."
        /// <summary>
        /// CPROT_ERROR_GETTING_REMOVAL_CODE
        /// </summary>
        public const short CPROT_ERROR_GETTING_REMOVAL_CODE = -70; // "Error getting removal code.";
        /// <summary>
        /// CPROT_VMWARE_ENVIRONMENT
        /// </summary>
        public const short CPROT_VMWARE_ENVIRONMENT = -71; // "This product will not work in a VMWare environment.";
        /// <summary>
        /// CPROT_VPC_ENVIRONMENT
        /// </summary>
        public const short CPROT_VPC_ENVIRONMENT = -72; // "This product will not work in a Virtual PC environment."
        /// <summary>
        /// CPROT_CUSTOMER_REGISTRATION_REQUIRED
        /// </summary>
        public const short CPROT_CUSTOMER_REGISTRATION_REQUIRED = -73; // "This version requires customer registration in order to receive support. To register locate the pre-addressed card provided with the product, or complete the registration form included with your download, then mail it or fax it in to us."
        /// <summary>
        /// CPROT_PROBLEM_WITH_INTERNET_CONNECTION
        /// </summary>
        public const short CPROT_PROBLEM_WITH_INTERNET_CONNECTION = -74; // "Your system does not allow Internet connections, use activation fax method.";
        /// <summary>
        /// CPROT_CANNOT_CONNECT_TO_WEB_SITE
        /// </summary>
        public const short CPROT_CANNOT_CONNECT_TO_WEB_SITE = -75; // "Error connecting to website.";
        /// <summary>
        /// CPROT_SOCKET_ERROR_1
        /// </summary>
        public const short CPROT_SOCKET_ERROR_1 = -76; // "Socket error 1.";
        /// <summary>
        /// CPROT_SOCKET_ERROR_2
        /// </summary>
        public const short CPROT_SOCKET_ERROR_2 = -77; // "Socket error 2.";
        /// <summary>
        /// CPROT_CANNOT_SEND_DATA
        /// </summary>
        public const short CPROT_CANNOT_SEND_DATA = -78; // "Cannot send data.";
        /// <summary>
        /// CPROT_CANNOT_RECEIVE_DATA
        /// </summary>
        public const short CPROT_CANNOT_RECEIVE_DATA = -79; // "Cannot receive data.";
        /// <summary>
        /// CPROT_LICENSE_READ_FAILURE
        /// </summary>
        public const short CPROT_LICENSE_READ_FAILURE = -80; // " Error reading license data.";
        /// <summary>
        /// CPROT_LICENSE_WRITE_FAILURE
        /// </summary>
        public const short CPROT_LICENSE_WRITE_FAILURE = -81; // "Error writing license data.";
        /// <summary>
        /// CPROT_MEDIA_INITIALIZED_ON_DRIVE_A
        /// </summary>
        public const short CPROT_MEDIA_INITIALIZED_ON_DRIVE_A = -82; // "Media is initialized on drive A, don't use A."
        /// <summary>
        /// CPROT_NO_INTERNAL_HARD_DRIVES_FOUND
        /// </summary>
        public const short CPROT_NO_INTERNAL_HARD_DRIVES_FOUND = -83; // "No internal hard drives found." See Servicing Authorizations / .NET.
        /// <summary>
        /// CPROT_WRONG_COMPUTER
        /// </summary>
        public const short CPROT_WRONG_COMPUTER = -84; // "Wrong computer."
        /// <summary>
        /// CPROT_DLLNT_VERSION_NOT_CURRENT
        /// </summary>
        public const short CPROT_DLLNT_VERSION_NOT_CURRENT = -85; // "DLLNT.dll You may need to obtain an updated DLLNT.dll.";
        /// <summary>
        /// CPROT_TABLE_ERROR
        /// </summary>
        public const short CPROT_TABLE_ERROR = -86; // "Error information not present in system.";
        /// <summary>
        /// CPROT_WIN98_OR_ME
        /// </summary>
        public const short CPROT_WIN98_OR_ME = -87; // "Error communicating with USB drive.  (most likely, wrong driver type)";
        /// <summary>
        /// CPROT_DEMO_TIME_EXPIRED
        /// </summary>
        public const short CPROT_DEMO_TIME_EXPIRED = -88; // "License Expired."
        /// <summary>
        /// CPROT_USER_CHANGING_TIME
        /// </summary>
        public const short CPROT_USER_CHANGING_TIME = -89; // "User is changing time."
        /// <summary>
        /// CPROT_RETURNED_DATA_ERROR
        /// </summary>
        public const short CPROT_RETURNED_DATA_ERROR = -98; // "Data stream was corrupted during Internet transmission";
        /// <summary>
        /// CPROT_COMPUTER_IS_BACKDATED
        /// </summary>
        public const short CPROT_COMPUTER_IS_BACKDATED = -99; // "Computer is being backdated."
        /// <summary>
        /// CPROT_INTERNET_CONNECTION_REQUIRED
        /// </summary>
        public const short CPROT_INTERNET_CONNECTION_REQUIRED = -100; // "Internet connection required."
        /// <summary>
        /// CPROT_LICENSE_ACTIVATED_ON_DIFFERENT_COMPUTER
        /// </summary>
        public const short CPROT_LICENSE_ACTIVATED_ON_DIFFERENT_COMPUTER = -101; // "License activated on different computer."
        /// <summary>
        /// CPROT_UNLOCK_KEY_NOT_ALLOWED
        /// </summary>
        public const short CPROT_UNLOCK_KEY_NOT_ALLOWED = -102; // "Unlocking Keys Not Allowed. Product can only be activated, not with a license number."
        /// <summary>
        /// CPROT_MOVING_LICENSE_NOT_PERMITTED
        /// </summary>
        public const short CPROT_MOVING_LICENSE_NOT_PERMITTED = -103; // "Moving License Not Permitted. License may not be moved with a flash drive."
        /// <summary>
        /// CPROT_DRIVE_DOES_NOT_READ_RELIABLY
        /// </summary>
        public const short CPROT_DRIVE_DOES_NOT_READ_RELIABLY = -107; // "Drive does not read reliably.";
        /// <summary>
        /// CPROT_INSUFFICIENT_PERMISSIONS
        /// </summary>
        public const short CPROT_INSUFFICIENT_PERMISSIONS = -108; // "Insufficient permissions.";
        /// <summary>
        /// CPROT_RAM_FAILURE
        /// </summary>
        public const short CPROT_RAM_FAILURE = -109; // "CPROT_RAM_FAILURE";
        /// <summary>
        /// CPROT_REGISTER_TRIAL_ERROR
        /// </summary>
        public const short CPROT_REGISTER_TRIAL_ERROR = -110; // "Register Trial Error.";
        /// <summary>
        /// CPROT_TM_ERROR
        /// </summary>
        public const short CPROT_TM_ERROR = -111; // "Trial Manager Error.";
        /// <summary>
        /// CPROT_CHECK_REGISTRATION_ERROR
        /// </summary>
        public const short CPROT_CHECK_REGISTRATION_ERROR = -112; // "Check Registration Error.";
        /// <summary>
        /// CPROT_TRANSMISSION_ERROR
        /// </summary>
        public const short CPROT_TRANSMISSION_ERROR = -113; // "Transmission Error.";
        /// <summary>
        /// CPROT_LICENSE_TABLE_ALTERED1
        /// </summary>
        public const short CPROT_LICENSE_TABLE_ALTERED1 = -114; // "License Table Altered 1.";
        /// <summary>
        /// CPROT_LICENSE_TABLE_ALTERED2
        /// </summary>
        public const short CPROT_LICENSE_TABLE_ALTERED2 = -115; // "License Table Altered 2.";
        /// <summary>
        /// CPROT_LICENSE_TABLE_ALTERED3
        /// </summary>
        public const short CPROT_LICENSE_TABLE_ALTERED3 = -116; // "CPROT_LICENSE_TABLE_ALTERED3";
        /// <summary>
        /// CPROT_LICENSE_MUST_BE_REACTIVATED
        /// </summary>
        public const short CPROT_LICENSE_MUST_BE_REACTIVATED = -117; // "CPROT_LICENSE_MUST_BE_REACTIVATED";

        // Audit Codes

        /// <summary>
        /// CPROT_NEVER_AUTHORIZED
        /// </summary>
        public const short CPROT_NEVER_AUTHORIZED = 0; // "Never authorized."
        /// <summary>
        /// CPROT_NOT_AUTHORIZED
        /// </summary>
        public const short CPROT_NOT_AUTHORIZED = 1; // "Neither leased nor metered.");
        /// <summary>
        /// CPROT_UNLIMITED_USAGE
        /// </summary>
        public const short CPROT_UNLIMITED_USAGE = 2; // "Unlimited usage.");
        /// <summary>
        /// CPROT_LEASE_PERIOD_LIMITED
        /// </summary>
        public const short CPROT_LEASE_PERIOD_LIMITED = 3; // "Lease period limited.");
        /// <summary>
        /// CPROT_AUTHORIZED_USES_LIMITED
        /// </summary>
        public const short CPROT_AUTHORIZED_USES_LIMITED = 4; // "Authorized uses limited.");
        /// <summary>
        /// CPROT_DEMO_DAYS_LIMITED
        /// </summary>
        public const short CPROT_DEMO_DAYS_LIMITED = 5; // "Demo days limited.");
        /// <summary>
        /// CPROT_DEMO_USES_LIMITED
        /// </summary>
        public const short CPROT_DEMO_USES_LIMITED = 6; // "Demo uses limited.");
        /// <summary>
        /// CPROT_DEMO_USES_DAYS_LIMITED
        /// </summary>
        public const short CPROT_DEMO_USES_DAYS_LIMITED = 7; // "Demo uses days limited.");
        /// <summary>
        /// CPROT_LIMITED_NETWORK_LICENSES
        /// </summary>
        public const short CPROT_LIMITED_NETWORK_LICENSES = 8; // "Limited network licenses.");
        /// <summary>
        /// CPROT_DEMO_DAYS_EXPIRED
        /// </summary>
        public const short CPROT_DEMO_DAYS_EXPIRED = 9; // "Demo days expired.");
        /// <summary>
        /// CPROT_DEMO_USES_EXPIRED
        /// </summary>
        public const short CPROT_DEMO_USES_EXPIRED = 10; // "Demo uses expired.");
        /// <summary>
        /// CPROT_LEASE_PERIOD_EXPIRED
        /// </summary>
        public const short CPROT_LEASE_PERIOD_EXPIRED = 11; // "Lease period expired.");
        /// <summary>
        /// CPROT_AUTHORIZED_USES_EXPIRED
        /// </summary>
        public const short CPROT_AUTHORIZED_USES_EXPIRED = 12; // "Authorized uses expired.");
        /// <summary>
        /// CPROT_LEASE_USES_LIMITED
        /// </summary>
        public const short CPROT_LEASE_USES_LIMITED = 13; // "Lease uses limited.");
        /// <summary>
        /// CPROT_LEASE_OR_USES_RETURNED_TO_SERVER
        /// </summary>
        public const short CPROT_LEASE_OR_USES_RETURNED_TO_SERVER = 14; // "Lease or uses Returned To The Server.");
        /// <summary>
        /// CPROT_DEMO_MINUTES_LIMITED
        /// </summary>
        public const short CPROT_DEMO_MINUTES_LIMITED = 15; // "Demo minutes limited.");
        /// <summary>
        /// CPROT_DEMO_MINUTES_IN_USE
        /// </summary>
        public const short CPROT_DEMO_MINUTES_IN_USE = 16; // "Demo minutes in use.");
        /// <summary>
        /// CPROT_DEMO_MINUTES_EXPIRED
        /// </summary>
        public const short CPROT_DEMO_MINUTES_EXPIRED = 17; // "Demo Minutes Expired.");
        /// <summary>
        /// CPROT_LICENSE_REMOVED
        /// </summary>
        public const short CPROT_LICENSE_REMOVED = 20; // "License Removed.");


        /// <summary>
        /// Returning values of a Boolean type, CPROT_RETURN_TRUE
        /// </summary>
        public const string CPROT_RETURN_TRUE = "SUCCESS";
        /// <summary>
        /// Returning values of a Boolean type, CPROT_RETURN_FALSE
        /// </summary>
        public const string CPROT_RETURN_FALSE = "FAIL";

        /// <summary>
        /// Bare file name with no directory part; this class builds no path from it, so joining it
        /// to mApplicationPath or another folder is up to the caller.
        /// </summary>
        public const string PROXYFILE = "ProxySettings.txt";

        /// <summary>
        /// Bare file name, like PROXYFILE; no method in this class opens or writes it.
        /// </summary>
        public const string LICENSEFILE = "License.txt";

        /// <summary>
        /// Default customer and product identifiers sent to ValidateDLL. nValidateDLL,
        /// nValidateDLL2 and CheckAuthorization throw "Missing parameter." when either is zero, so
        /// neither setter may be given zero if those calls are to work.
        /// </summary>
        private static int mCustomerID = 2750;
        private static int mProductID = 100;
        /// <summary>
        /// Handshake constants shared by every instance. Zero, the default, switches the offset off
        /// in nValidateDLL and CheckAuthorization; non-zero values pass the range checks in the
        /// property setters. Z is the modulus in every offset formula, so a non-zero X with Z still
        /// zero raises DivideByZeroException before any native call.
        /// </summary>
        private static int mConstantX = 0;
        private static int mConstantY = 0;
        private static int mConstantZ = 0;
        /// <summary>
        /// Challenge last sent to ValidateDLL by nValidateDLL, and the offset that call expects on
        /// top of a reply of 1. Both are public through nParmValue and nOffset and are overwritten
        /// on each nValidateDLL call.
        /// </summary>
        private static int mParmValue = 0;
        private static int mOffset = 0;
        /// <summary>
        /// Value that CheckLicense wrote back during the last nCheckLicense() call, cast to int;
        /// nReturnValue can also overwrite it.
        /// </summary>
        private static int mReturnValue = 0;
        private static string mLicenseNumber = "";
        private static string mComputerID = "";
        private static string mInstallationID = "";
        private static string mVersion = "";
        /// <summary>
        /// Status text written only by nAuditLicense: "None", "Activated", "Evaluation-Ok",
        /// "Evaluation-Expired", "Deactivated" or "Indeterminate". It reads "None" until the first
        /// audit runs.
        /// </summary>
        private static string mLicenseStatus = "None";
        /// <summary>
        /// Proxy host text and port kept for callers; nInternetActivate and nReturnLicense take
        /// their proxy as arguments and do not read these two fields.
        /// </summary>
        private static string mProxyPort = "";
        private static int mPortNumber = 0;
        /// <summary>
        /// Proxy credentials read by nInternetActivate and nReturnLicense. When a proxy is given
        /// and the user name is not empty, both values go through nEnterAuthenticationInformation
        /// before the native activation or return call.
        /// </summary>
        private static string mProxyUsername = "";
        private static string mProxyPassword = "";
        private static string mHostName = "www.internetactivation.com";
        /// <summary>
        /// Filled by nAuditLicense: either remaining days or the value returned by nViewUses.
        /// mPeriodType becomes "Lease", "Trial", "Demo" or "Uses" and stays null until then.
        /// </summary>
        private static int mLicensePeriod;
        private static string mPeriodType;
        /// <summary>
        /// Set only by nViewExpirationDate after a successful parse; it is DateTime.MinValue until
        /// then and keeps its last value when a parse fails.
        /// </summary>
        private static DateTime mExpiryDate;



        /// <summary>
        /// nAuditLicense treats the return value as a status code. It treats the value written into
        /// returnValue as one of the audit codes declared above (0 to 17 and 20).
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int AuditLicense(ref long returnValue);

        /// <summary>
        /// Reached only through nCheckFlags, which passes a copy of the module number, so anything
        /// the native side writes back is dropped.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int CheckFlags(ref long parmModuleNumber);

        /// <summary>
        /// Its argument is both input and output. CheckAuthorization sends a random challenge in
        /// and then reads an audit code out of the same variable.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int CheckLicense(ref long parmReturnValue);

        /// <summary>
        /// Writes into the caller's StringBuilder; nDisplayInstallationID gives it a 50-character
        /// buffer and copies the text out only on a zero return.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int DisplayInstallationID(StringBuilder parmInstallationID);

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int DisplayVersion();

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int EndDemo();

        /// <summary>
        /// Credentials travel as StringBuilders; nEnterAuthenticationInformation refuses the call
        /// when ReturnVersion reports less than 593.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int EnterAuthenticationInformation(StringBuilder parmProxyUsername, StringBuilder parmProxyPassword);

        /// <summary>
        /// Fills the second argument; nExportLicense gives it a 250-character buffer and reads it
        /// only on a zero return.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int ExportLicense(string parmLicenseCode, StringBuilder parmReturnCode);

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int GetActivationMethod();

        /// <summary>
        /// nGetComputerID hands it a 50-character buffer and copies the result out only when the
        /// call returns 0.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int GetComputerID(StringBuilder parmComputerID);

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int GetGeneralPurpose(ref long parmValue);

        /// <summary>
        /// nGetHostName gives it a 100-character buffer and stores the text in mHostName on a zero
        /// return.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int GetHostName(StringBuilder parmHostName);

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int InitializeMedia(string parmDriveLetter);

        /// <summary>
        /// nInternetActivate passes null for the proxy when none is configured, and otherwise
        /// passes the proxy text in a StringBuilder.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int InternetActivate(string parmLicenseCode, StringBuilder parmProxyPort, int parmPortNumber);

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int InstallFromMedia(string parmDriveLetter);

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int InstallLicense(string parmUnlockCode);

        /// <summary>
        /// All three arguments are by ref; nPutGeneralPurpose computes the random number and check
        /// value from the handshake constants, and nPutGeneralPurpose2 passes copies.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int PutGeneralPurpose(ref long parmValue, ref long parmRandomNumber, ref long parmChecksum);

        /// <summary>
        /// nRemoveLicense passes a 20-character buffer for the returned removal code.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int RemoveLicense(StringBuilder parmRemovalCode);

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int RemoveToMedia(string parmDriveLetter);

        /// <summary>
        /// Here the port parameter is declared long, while InternetActivate takes int;
        /// nReturnLicense widens its int port on the way in.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int ReturnLicense(string parmLicenseCode, StringBuilder parmProxyPort, long parmPortNumber);

        /// <summary>
        /// Several wrappers compare this number with 593 before calling their export and refuse the
        /// call below it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int ReturnVersion();

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int StartDemo(string parmMesssage);

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int StartDemoAdvanced(string parmProcessPath);

        /// <summary>
        /// Both counts are by ref, but nSubtractUses passes copies of its by-value parameters, so
        /// updated values do not reach the caller.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int SubtractUses(ref long parmUses, ref long parmUsesNum);

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int UpdateTime();

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int UsesLicenseCertificate();

        /// <summary>
        /// The reply is reduced by an offset derived from the value passed in parmReturnValue;
        /// nValidateDLL and CheckAuthorization then require the result to be exactly 1.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int ValidateDLL(ref long parmCustomerNumber, ref long parmProductNumber, ref long parmReturnValue);

        /// <summary>
        /// Writes month, day and year as separate numbers; nViewExpirationDate joins them into a
        /// month-first string and parses it with en-US rules.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int ViewExpirationDate(ref long parmReturnMonth, ref long parmReturnDay, ref long parmReturnYear);

        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int ViewTime();

        /// <summary>
        /// nViewUses passes a copy of its argument, so only the return value of this call reaches
        /// callers.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("filechck.dll")]
        public static extern int ViewUses(ref long parmUses);

        #region public properties associated with the Licensing object

        /// <summary>
        /// The static initializer reads the working directory once, when the class is first used,
        /// so a later change of directory does not show here. The field is public and writable, so
        /// callers can replace it.
        /// </summary>
        public static string mApplicationPath = System.Environment.CurrentDirectory;
        /// <summary>
        /// mActivationURL
        /// </summary>
        public string nActivateURL
        {
            get
            {
                return "http://" + mHostName;
            }
        }

        public string nComputerID
        {
            // Returns mComputerID. nGetComputerID hands its result back through its ref parameter
            // and does not store it in this field.
            get
            {
                return mComputerID;
            }
        }

        public int nConstantX
        {
            get
            {
                return mConstantX;
            }
            set
            {
                // Accepts 0, which switches the handshake offset off, or 5 to 499; for example 4
                // or 500 throw "Bad parameter." and keep the old value. The field is static, so
                // the new value applies to every NLS instance.
                if ((value < 5 || value > 499) && value != 0)
                    throw new ApplicationException("Bad parameter.");
                mConstantX = value;
            }
        }

        public int nConstantY
        {
            get
            {
                return mConstantY;
            }
            set
            {
                // Accepts 0 or 501 to 999; 500 is rejected, so a non-zero Y never falls inside the
                // 5 to 499 range of X.
                if ((value < 501 || value > 999) && value != 0)
                    throw new ApplicationException("Bad parameter.");
                mConstantY = value;
            }
        }

        public int nConstantZ
        {
            get
            {
                return mConstantZ;
            }
            set
            {
                // Accepts 0 or 233 to 499. Z is the modulus in the offset formulas of
                // nValidateDLL, CheckAuthorization and nPutGeneralPurpose, so it must be non-zero
                // whenever those formulas run.
                if ((value < 233 || value > 499) && value != 0)
                    throw new ApplicationException("Bad parameter.");
                mConstantZ = value;
            }
        }

        public int nCustomerID
        {
            set
            {
                // No check happens here; a zero ID is caught only later, when nValidateDLL,
                // nValidateDLL2 or CheckAuthorization throws "Missing parameter.".
                mCustomerID = value;
            }
            get
            {
                return mCustomerID;
            }
        }

        /// <summary>
        /// mDeactivationURL
        /// </summary>
        public string nDeactivateURL
        {
            get
            {
                return "http://" + mHostName + "/ECOSYSTEM/ActivationServer/tiactivate/deactivate.aspx";
            }
        }

        /// <summary>
        /// mExpirationDate
        /// </summary>
        public DateTime nExpiryDate
        {
            get
            {
                // DateTime.MinValue until nViewExpirationDate parses a date; a failed parse or a
                // non-zero native result leaves the previous value in place.
                return mExpiryDate;
            }
        }

        /// <summary>
        /// Hostname for Activation Account
        /// </summary>
        public string nHostName
        {
            get
            {
                return mHostName;
            }
        }

        public string nInstallationID
        {
            get
            {
                // Returns mInstallationID; nDisplayInstallationID returns its text through its ref
                // parameter and does not store it in this field.
                return mInstallationID;
            }
        }

        public static string nLicenseNumber
        {
            get
            {
                // Static, so the same license number is seen from every instance.
                return mLicenseNumber;
            }
            set
            {
                mLicenseNumber = value;
            }
        }

        public static int nLicensePeriod
        {
            get
            {
                // Holds either days left or the nViewUses result, depending on nPeriodType. A day
                // count can be zero or negative once the expiry has passed, and it is 0 before any
                // audit sets it.
                return mLicensePeriod;
            }
        }

        public static string nLicenseStatus
        {
            get
            {
                // Read-only to callers; only nAuditLicense changes it.
                return mLicenseStatus;
            }
        }

        public int nOffset
        {
            get
            {
                return mOffset;
            }
            set
            {
                // The next nValidateDLL call recomputes the offset, so a value set here lasts only
                // until then.
                mOffset = value;
            }
        }

        public int nParmValue
        {
            get
            {
                return mParmValue;
            }
            set
            {
                // nValidateDLL replaces this value with a fresh challenge on every call.
                mParmValue = value;
            }
        }

        public string nPeriodType
        {
            get
            {
                // "Lease", "Trial", "Demo" or "Uses" after nAuditLicense, otherwise null.
                return mPeriodType;
            }
        }

        public int nPortNumber
        {
            get
            {
                return mPortNumber;
            }
            set
            {
                // Kept for callers; nInternetActivate and nReturnLicense take their port as an
                // argument.
                mPortNumber = value;
            }
        }

        public int nProductID
        {
            set
            {
                // No validation; zero makes the validation calls throw "Missing parameter.".
                mProductID = value;
            }
            get
            {
                return mProductID;
            }
        }
        public string nProxyPort
        {
            get
            {
                return mProxyPort;
            }
            set
            {
                // Stored only; the activation and return wrappers use the proxy passed to them as
                // arguments.
                mProxyPort = value;
            }
        }

        public string nProxyPassword
        {
            get
            {
                return mProxyPassword;
            }
            set
            {
                // Read by nInternetActivate and nReturnLicense, but only when a proxy is given and
                // the user name is not empty.
                mProxyPassword = value;
            }
        }

        public string nProxyUsername
        {
            get
            {
                return mProxyUsername;
            }
            set
            {
                // An empty user name makes nInternetActivate and nReturnLicense skip the
                // credential call even when a proxy is used.
                mProxyUsername = value;
            }
        }

        /// <summary>
        /// mRegistrationURL
        /// </summary>
        public static string nRegisterURL
        {
            get
            {
                // Static, unlike the other URL properties, but built from the same mHostName.
                return "http://" + mHostName + "/ECOSYSTEM/activationserver/tiactivate/checkreg.aspx";
            }
        }

        public int nReturnValue
        {
            set
            {
                // nCheckLicense() overwrites this with the value CheckLicense writes back.
                mReturnValue = value;
            }
            get
            {
                return mReturnValue;
            }
        }

        public string nVersion
        {
            get
            {
                // Returns mVersion; nDisplayVersion and nReturnVersion return their numbers
                // directly and do not store them here.
                return mVersion;
            }
        }

        /// <summary>
        /// WebServiceURL
        /// </summary>
        public string nWebServiceURL
        {
            get
            {
                // Uses the same host prefix as the other URL properties.
                return "http://" + mHostName + "/ECOSYSTEM/ControlActivation.asmx";
            }
        }
        #endregion


        #region public functions

        /// <summary>
        /// Audits the license.
        /// </summary>
        /// <param name="ReturnValue">The return value.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException">Error AuditLicense. Returned Error  + result
        /// or
        /// result</exception>
        public static int nAuditLicense(ref long ReturnValue)
        {

            // Catch blocks collect error text here; a non-empty value makes the finally block
            // throw. Every wrapper below repeats this pattern.
            string strMessage = "";

            int result = 0;
            // A DllNotFoundException, raised when filechck.dll cannot be loaded, becomes a fixed
            // "missing" message, and any other exception keeps only its Message text. The new
            // ApplicationException carries no inner exception.
            try
            {
                result = AuditLicense(ref ReturnValue);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                // Throwing from finally after either catch has run means callers see one exception
                // type, ApplicationException, for every failure of the native call.
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }

            // Constants for License Status
            string strCPROTMessage = "";

            // Non-negative results and CPROT_PRODUCT_NOT_AUTHORIZED (-4) count as an answer about
            // the license, so the audit code in ReturnValue is mapped to a status. Every other
            // negative result goes to the error branch.
            if (result >= 0 || result == CPROT_PRODUCT_NOT_AUTHORIZED)
            {
                // strCPROTMessage is filled for most codes but is neither returned nor thrown on
                // this path; only mLicenseStatus changes what callers see.
                switch (ReturnValue)
                {
                    // Codes 0 and 1 both leave the status "None", the value it starts with.
                    case CPROT_NEVER_AUTHORIZED:
                        // Never authorized
                        mLicenseStatus = "None";
                        break;

                    case CPROT_NOT_AUTHORIZED:
                        // Neither leased nor metered
                        mLicenseStatus = "None";
                        break;

                    // Unlimited, leased, use-limited, server and lease-with-uses codes all read
                    // "Activated". Codes 3 and 13 may be changed to "Evaluation-Ok" below once an
                    // expiry date is found.
                    case CPROT_UNLIMITED_USAGE:
                        strCPROTMessage = "Unlimited License.";
                        mLicenseStatus = "Activated";
                        break;

                    case CPROT_LEASE_PERIOD_LIMITED:
                        strCPROTMessage = "Product Leased.";
                        mLicenseStatus = "Activated";
                        break;

                    case CPROT_AUTHORIZED_USES_LIMITED:
                        strCPROTMessage = "Product Licensed - Limited Uses.";
                        mLicenseStatus = "Activated";
                        break;

                    // Codes 5, 6 and 7 fall through to one status. Codes 5 and 7 get a day count
                    // below and code 6 gets a uses figure.
                    case CPROT_DEMO_DAYS_LIMITED:

                    case CPROT_DEMO_USES_LIMITED:

                    case CPROT_DEMO_USES_DAYS_LIMITED:
                        strCPROTMessage = "Evaluation Mode.";
                        mLicenseStatus = "Evaluation-Ok";
                        break;

                    case CPROT_LIMITED_NETWORK_LICENSES:
                        strCPROTMessage = "Server License.";
                        mLicenseStatus = "Activated";
                        break;

                    // Expired demo days (9) and expired demo uses (10) share a status.
                    case CPROT_DEMO_DAYS_EXPIRED:

                    case CPROT_DEMO_USES_EXPIRED:
                        strCPROTMessage = "Evaluation-Expired";
                        mLicenseStatus = "Evaluation-Expired";
                        break;

                    // Expired leases and used-up paid licenses are grouped with expired
                    // evaluations under "Evaluation-Expired".
                    case CPROT_LEASE_PERIOD_EXPIRED:
                        strCPROTMessage = "Lease Expired.";
                        mLicenseStatus = "Evaluation-Expired";
                        break;

                    case CPROT_AUTHORIZED_USES_EXPIRED:
                        strCPROTMessage = "Product Licensed:  No Uses Left.";
                        mLicenseStatus = "Evaluation-Expired";
                        break;

                    case CPROT_LEASE_USES_LIMITED:
                        strCPROTMessage = "Product Leased with limited uses.";
                        mLicenseStatus = "Activated";
                        break;

                    // A license returned to the server (14) and a removed license (20) both read
                    // "Deactivated".
                    case CPROT_LEASE_OR_USES_RETURNED_TO_SERVER:
                        strCPROTMessage = "License was returned to the server.";
                        mLicenseStatus = "Deactivated";
                        break;

                    // Demo minutes still limited or in use (15, 16) count as a running evaluation;
                    // 17 is the expired form.
                    case CPROT_DEMO_MINUTES_LIMITED:

                    case CPROT_DEMO_MINUTES_IN_USE:
                        strCPROTMessage = "Evaluation Minutes Mode.";
                        mLicenseStatus = "Evaluation-Ok";
                        break;

                    case CPROT_DEMO_MINUTES_EXPIRED:
                        strCPROTMessage = "Evaluation Minutes Mode.";
                        mLicenseStatus = "Evaluation-Expired";
                        break;

                    case CPROT_LICENSE_REMOVED:
                        strCPROTMessage = "License removed.";
                        mLicenseStatus = "Deactivated";
                        break;

                    // Codes 18 and 19, and any code above 20, land here and mark the status
                    // "Indeterminate".
                    default:
                        strCPROTMessage = "Indeterminate license status.";
                        mLicenseStatus = "Indeterminate";
                        break;
                }
            }
            else
            {
                // A wrong-computer result (-84) is rewritten to -1 before the message is built, so
                // the thrown text reports -1 and not -84.
                if (result == CPROT_WRONG_COMPUTER)
                {
                    result = CPROT_MISSING_PARM;
                }
                if (result < 0)
                {
                    // nErrorMessage fills strMessage first, but strCPROTMessage is still empty on
                    // this branch, so the next assignment replaces it. For example, a result of -5
                    // throws "Error AuditLicense. Returned Error -5".
                    strMessage = nErrorMessage(result);
                    if (strCPROTMessage == "")
                    {
                        strMessage = "Error AuditLicense. Returned Error " + Convert.ToString(result);
                    }
                }
                // Every result reaching this branch is negative, so this point always throws, and
                // the code after the if/else runs only for the first branch.
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }

            // Only date-bounded codes (3, 5, 7 and 13) read an expiry date. When a valid date
            // comes back, the status becomes "Evaluation-Ok", even over the "Activated" set for
            // leases above.
            if (ReturnValue == CPROT_LEASE_PERIOD_LIMITED || ReturnValue == CPROT_DEMO_DAYS_LIMITED || ReturnValue == CPROT_DEMO_USES_DAYS_LIMITED || ReturnValue == CPROT_LEASE_USES_LIMITED)
            {
                // Set period type:
                switch (ReturnValue)
                {
                    case NLS.CPROT_LEASE_PERIOD_LIMITED:
                        mPeriodType = "Lease";
                        break;

                    case NLS.CPROT_DEMO_DAYS_LIMITED:
                        mPeriodType = "Trial";
                        break;

                    case NLS.CPROT_DEMO_USES_DAYS_LIMITED:
                        mPeriodType = "Demo";
                        break;

                    case NLS.CPROT_LEASE_USES_LIMITED:
                        mPeriodType = "Lease";
                        break;
                }

                long monthResult = 0;
                long dayResult = 0;
                long yearResult = 0;
                int nResult = 0;
                // Besides its return code, nViewExpirationDate stores the parsed date in
                // mExpiryDate. The three parts are only checked for being positive here, not for
                // forming a real date.
                nResult = nViewExpirationDate(ref monthResult, ref dayResult, ref yearResult);
                if (nResult == CPROT_OK && monthResult > 0 && dayResult > 0 && yearResult > 0)
                {
                    // If the parse inside nViewExpirationDate failed, mExpiryDate keeps its
                    // earlier value (DateTime.MinValue at first) and the day count is taken from
                    // that.
                    DateTime dtNow = System.DateTime.Now;
                    DateTime dtExpiry = mExpiryDate;
                    TimeSpan tsTimeRemaining = dtExpiry.Subtract(dtNow);
                    // TimeSpan.Days truncates toward zero: an expiry 10 days and 6 hours away
                    // gives 10, and one 6 hours in the past gives 0, not -1.
                    int remDays = tsTimeRemaining.Days;
                    mLicenseStatus = "Evaluation-Ok";
                    mLicensePeriod = remDays;
                }
            }
            // For use-limited codes (4 and 6), mLicensePeriod receives what nViewUses returns,
            // which is the native call's return value; the count written into nViewUses' by-value
            // argument does not come back.
            if ((ReturnValue == CPROT_DEMO_USES_LIMITED) || (ReturnValue == CPROT_AUTHORIZED_USES_LIMITED))
            {
                mPeriodType = "Uses";
                mLicenseStatus = "Evaluation-Ok";
                mLicensePeriod = nViewUses(1);
            }

            // Returns the native status code, which may be -4, not the audit code; the audit code
            // stays in the caller's ReturnValue.
            return result;

        }

        /// <summary>
        /// Checks the flags.
        /// </summary>
        /// <param name="moduleNumber">The module number.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nCheckFlags(long moduleNumber)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // moduleNumber is a by-value parameter passed on by ref, so whatever the native
                // side writes back stays in this method and only the return code reaches the
                // caller.
                result = CheckFlags(ref moduleNumber);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks the license.
        /// </summary>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nCheckLicense()
        {
            string strMessage = "";
            int result = 0;
            long lParmValue = 0;
            try
            {
                // The handshake must pass first. nValidateDLL throws when its offset-adjusted
                // reply is not 1; that ApplicationException is caught below and rethrown with the
                // same message, so CheckLicense is never reached.
                nValidateDLL();
                // lParmValue starts at 0, so CheckLicense gets 0 as input, and no offset is taken
                // off its result, unlike in CheckAuthorization.
                result = nCheckLicense(ref lParmValue);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            // Reached only when no exception was thrown. The long-to-int cast keeps only the low
            // 32 bits of a value outside the int range.
            mReturnValue = (int)lParmValue;
            return result;
        }

        /// <summary>
        /// Checks the license.
        /// </summary>
        /// <param name="parmValue">The parm value.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nCheckLicense(ref long parmValue)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // Both this method and nCheckLicense2 wrap the same way, so an
                // ApplicationException from the inner layer passes through with its message
                // unchanged.
                result = nCheckLicense2(ref parmValue);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks the license2.
        /// </summary>
        /// <param name="parmValue">The parm value.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        private static int nCheckLicense2(ref long parmValue)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // parmValue is the caller's variable by ref, so the value CheckLicense writes back
                // reaches the caller of nCheckLicense(ref long).
                result = CheckLicense(ref parmValue);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Displays the installation identifier.
        /// </summary>
        /// <param name="parmInstallationID">The parm installation identifier.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nDisplayInstallationID(ref string parmInstallationID)
        {
            string strMessage = "";
            int result = 0;
            // A capacity of 50 sets the buffer size the native side writes into.
            StringBuilder sbInstallationID = new StringBuilder(50);
            try
            {
                result = DisplayInstallationID(sbInstallationID);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            // On a non-zero result, parmInstallationID keeps whatever the caller passed in.
            if (result == 0)
            {
                parmInstallationID = sbInstallationID.ToString();
            }
            return result;
        }

        /// <summary>
        /// Displays the version.
        /// </summary>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public int nDisplayVersion()
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // The native return value is passed back unchanged, and mVersion is not updated.
                result = DisplayVersion();
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Ends the demo.
        /// </summary>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public int nEndDemo()
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // Only the return code comes back; no static field changes.
                result = EndDemo();
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Enters the authentication information.
        /// </summary>
        /// <param name="parmProxyUsername">The parm proxy username.</param>
        /// <param name="parmProxyPassword">The parm proxy password.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException">Function not allowed.</exception>
        public static int nEnterAuthenticationInformation(string parmProxyUsername, string parmProxyPassword)
        {
            string strMessage = "";
            // Version gate. nReturnVersion calls the native library and itself throws if it cannot
            // load it; below 593 the call is refused with "Function not allowed." before any
            // credentials are sent.
            if (nReturnVersion() < 593)
            {
                strMessage = "Function not allowed.";
                throw new ApplicationException(strMessage);
            }
            int result = 0;
            // With StringBuilder(string, 100), a null user name or password becomes an empty
            // builder. The 100 is only the starting capacity, so longer text is still kept whole.
            StringBuilder sbParmProxyUsername = new StringBuilder(parmProxyUsername, 100);
            StringBuilder sbParmProxyPassword = new StringBuilder(parmProxyPassword, 100);
            try
            {
                result = EnterAuthenticationInformation(sbParmProxyUsername, sbParmProxyPassword);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Exports the license.
        /// </summary>
        /// <param name="parmLicenseCode">The parm license code.</param>
        /// <param name="parmReturnCode">The parm return code.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException">Function not allowed.</exception>
        public int nExportLicense(string parmLicenseCode, ref string parmReturnCode)
        {
            string strMessage = "";
            // Same version gate as nEnterAuthenticationInformation; the gate's exception is thrown
            // before the try, so it is not rewrapped.
            if (nReturnVersion() < 593)
            {
                strMessage = "Function not allowed.";
                throw new ApplicationException(strMessage);
            }
            int result = 0;
            // A 250-character buffer receives the export code; parmReturnCode is replaced only
            // when the call returns 0.
            StringBuilder sbParmReturnCode = new StringBuilder(250);
            try
            {
                result = ExportLicense(parmLicenseCode, sbParmReturnCode);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            if (result == 0)
            {
                parmReturnCode = sbParmReturnCode.ToString();
            }
            return result;
        }

        /// <summary>
        /// Gets the type of the activation.
        /// </summary>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException">Function not allowed.</exception>
        public static int nGetActivationMethod()
        {
            string strMessage = "";
            // Refused below version 593, so the native export is called only on libraries that
            // report 593 or more.
            if (nReturnVersion() < 593)
            {
                strMessage = "Function not allowed.";
                throw new ApplicationException(strMessage);
            }
            int result = 0;
            try
            {
                result = GetActivationMethod();
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the computer identifier.
        /// </summary>
        /// <param name="parmComputerID">The parm computer identifier.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nGetComputerID(ref string parmComputerID)
        {
            string strMessage = "";
            int result = 0;
            // A 50-character buffer; on a non-zero result parmComputerID keeps the caller's value.
            StringBuilder sbComputerID = new StringBuilder(50);
            try
            {
                result = GetComputerID(sbComputerID);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            if (result == 0)
            {
                parmComputerID = sbComputerID.ToString();
            }
            return result;
        }

        /// <summary>
        /// Gets the general purpose.
        /// </summary>
        /// <param name="parmValue">The parm value.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nGetGeneralPurpose(ref long parmValue)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // Here parmValue is the caller's own variable by ref, so the value written back
                // does reach the caller, unlike nCheckFlags.
                result = GetGeneralPurpose(ref parmValue);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the name of the host.
        /// </summary>
        /// <param name="parmHostName">Name of the parm host.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException">Function not allowed.</exception>
        public int nGetHostName(ref string parmHostName)
        {
            string strMessage = "";
            mHostName = "";
            if (nReturnVersion() < 593)
            {
                strMessage = "Function not allowed.";
                throw new ApplicationException(strMessage);
            }
            int result = 0;
            StringBuilder sbParmHostName = new StringBuilder(100);
            try
            {
                result = GetHostName(sbParmHostName);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            if (result == 0)
            {
                parmHostName = sbParmHostName.ToString();
                // The host is shared through the static field, so all instances' URL properties
                // use it from now on.
                mHostName = parmHostName;
            }
            return result;
        }

        /// <summary>
        /// Initializes the media.
        /// </summary>
        /// <param name="parmDriveLetter">The parm drive letter.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public int nInitializeMedia(string parmDriveLetter)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // The drive letter string goes to the native side as given; nothing here checks
                // its format.
                result = InitializeMedia(parmDriveLetter);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Installs from media.
        /// </summary>
        /// <param name="parmDriveLetter">The parm drive letter.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public int nInstallFromMedia(string parmDriveLetter)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // Same as nInitializeMedia: the drive letter is passed unchecked and only the
                // return code comes back.
                result = InstallFromMedia(parmDriveLetter);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Installs the license.
        /// </summary>
        /// <param name="parmUnlockCode">The parm unlock code.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public int nInstallLicense(string parmUnlockCode)
        {
            string strMessage = "";
            int result = 0;
            StringBuilder sbReturnCode = new StringBuilder(250);
            try
            {
                // Only the unlock code string goes to the native side; the raw status, for example
                // CPROT_BAD_UNLOCK_CODE (-3), is returned and can be turned into text with
                // nErrorMessage.
                result = InstallLicense(parmUnlockCode);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Internets the activate.
        /// </summary>
        /// <param name="parmLicenseCode">The parm license code.</param>
        /// <param name="parmProxyPort">The parm proxy port.</param>
        /// <param name="parmPortNumber">The parm port number.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nInternetActivate(string parmLicenseCode, string parmProxyPort, int parmPortNumber)
        {
            string strMessage = "";
            int result = 0;
            // A null proxy gives an empty builder here, which selects the no-proxy path below.
            StringBuilder sbParmProxyPort = new StringBuilder(parmProxyPort, 100);
            int portNumber = parmPortNumber;
            string proxyUsername = mProxyUsername;
            string proxyPassword = mProxyPassword;
            int nAuthentication = 0;

            try
            {
                // With no proxy, null is sent to the native call and no credentials are sent, even
                // when mProxyUsername is set.
                if (sbParmProxyPort.Length == 0)
                {
                    result = InternetActivate(parmLicenseCode, null, portNumber);
                }
                else
                {
                    if (proxyUsername != "")
                    {
                        // Credentials are sent before activation. This requires a library version
                        // of 593 or more; below that nEnterAuthenticationInformation throws
                        // "Function not allowed.", which surfaces from here with the same text.
                        nAuthentication = nEnterAuthenticationInformation(proxyUsername, proxyPassword);
                        if (nAuthentication != 0)
                        {
                            strMessage = "Error EnterAuthenticationInformation Return Result=" + nAuthentication.ToString();
                            // Thrown inside the try, so the general catch takes it and the finally
                            // block rethrows an ApplicationException with the same text.
                            throw new ApplicationException(strMessage);
                        }
                    }
                    // Called only when the credential step, if any, returned 0.
                    result = InternetActivate(parmLicenseCode, sbParmProxyPort, portNumber);
                }
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Puts the general purpose.
        /// </summary>
        /// <param name="parmValue">The parm value.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public int nPutGeneralPurpose(long parmValue)
        {
            string strMessage = "";
            int result = 0;
            Random R = new Random();
            // kRandomNumber is a random challenge sent to the native side together with a check
            // value derived from it and the three handshake constants.
            long kRandomNumber = ((1000 * R.Next()) + 1);
            // Modulo binds with multiplication, so h3 = Y + ((k·X) mod Z). With X=10, Y=600, Z=300
            // and k=1001, 10010 mod 300 = 110 and h3 = 710; h4 = 6000 + 3000 = 9000; h5 = 310·600
            // = 186000; h6 = 1800000.
            long h3 = (mConstantY + (kRandomNumber * mConstantX % mConstantZ));
            long h4 = (mConstantX * mConstantY) + (mConstantZ * mConstantX);
            long h5 = (mConstantZ + mConstantX) * mConstantY;
            long h6 = mConstantX * mConstantY * mConstantZ;
            // Continuing the example: 710 + 9000 + 186000 + 1800000 = 1995710, and mod 10000 gives
            // 5710. With parmValue 1000, h7 = 710. A parmValue of 0, or a Z of 0, raises
            // DivideByZeroException here, outside the try, so it is not rewrapped.
            long h7 = (h3 + h4 + h5 + h6) % 10000;
            h7 = h7 % parmValue;
            try
            {
                // Hands the value, the challenge and the check value to nPutGeneralPurpose2 in
                // that order.
                result = nPutGeneralPurpose2(parmValue, kRandomNumber, h7);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Puts the general purpose.
        /// </summary>
        /// <param name="parmValue">The parm value.</param>
        /// <param name="parmRandomNumber">The parm random number.</param>
        /// <param name="parmChecksum">The parm checksum.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public int nPutGeneralPurpose(long parmValue, long parmRandomNumber, long parmChecksum)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // Lets the caller supply the random number and check value directly instead of
                // having them derived from the handshake constants.
                result = nPutGeneralPurpose2(parmValue, parmRandomNumber, parmChecksum);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Puts the general purpose2.
        /// </summary>
        /// <param name="parmValue">The parm value.</param>
        /// <param name="parmRandomNumber">The parm random number.</param>
        /// <param name="parmChecksum">The parm checksum.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        private int nPutGeneralPurpose2(long parmValue, long parmRandomNumber, long parmChecksum)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // The by-value parameters are passed on by ref, so anything the native side writes
                // into them is dropped.
                result = PutGeneralPurpose(ref parmValue, ref parmRandomNumber, ref parmChecksum);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Removes the license.
        /// </summary>
        /// <param name="parmRemovalCode">The parm removal code.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nRemoveLicense(ref string parmRemovalCode)
        {
            string strMessage = "";
            int result = 0;
            // A capacity of 20 sets the removal-code buffer; parmRemovalCode is replaced only when
            // the call returns 0.
            StringBuilder sbRemovalCode = new StringBuilder(20);
            try
            {
                result = RemoveLicense(sbRemovalCode);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            if (result == 0)
            {
                parmRemovalCode = sbRemovalCode.ToString();
            }
            return result;
        }

        /// <summary>
        /// Removes to media.
        /// </summary>
        /// <param name="parmDriveLetter">The parm drive letter.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public int nRemoveToMedia(string parmDriveLetter)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // The drive letter goes through unchecked; only the return code comes back.
                result = RemoveToMedia(parmDriveLetter);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the license.
        /// </summary>
        /// <param name="parmLicenseCode">The parm license code.</param>
        /// <param name="parmProxyPort">The parm proxy port.</param>
        /// <param name="parmPortNumber">The parm port number.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nReturnLicense(string parmLicenseCode, string parmProxyPort, int parmPortNumber)
        {
            string strMessage = "";
            int result = 0;
            // A null proxy gives an empty builder, which selects the no-proxy path below.
            StringBuilder sbParmProxyPort = new StringBuilder(parmProxyPort, 100);
            int portNumber = parmPortNumber;
            string proxyUsername = mProxyUsername;
            string proxyPassword = mProxyPassword;
            int nAuthentication = 0;

            try
            {
                // With no proxy, null is sent and stored credentials are ignored, the same as in
                // nInternetActivate.
                if (sbParmProxyPort.Length == 0)
                {
                    result = ReturnLicense(parmLicenseCode, null, portNumber);
                }
                else
                {
                    if (proxyUsername != "")
                    {
                        // Credentials are sent before the return call and need library version 593
                        // or more; a non-zero reply aborts with an ApplicationException that names
                        // the code.
                        nAuthentication = nEnterAuthenticationInformation(proxyUsername, proxyPassword);
                        if (nAuthentication != 0)
                        {
                            strMessage = "Error EnterAuthenticationInformation Return Result=" + nAuthentication.ToString();
                            throw new ApplicationException(strMessage);
                        }
                    }
                    // The int port widens to the long that this export declares.
                    result = ReturnLicense(parmLicenseCode, sbParmProxyPort, portNumber);
                }
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the version.
        /// </summary>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nReturnVersion()
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // Each version-gated wrapper calls this first, so a gated call makes two native
                // calls.
                result = ReturnVersion();
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Starts the demo.
        /// </summary>
        /// <param name="parmMessage">The parm message.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public int nStartDemo(string parmMessage)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // The message string goes to the native side as given; only the return code comes
                // back.
                result = StartDemo(parmMessage);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Starts the demo advanced.
        /// </summary>
        /// <param name="parmProcessPath">The parm process path.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public int nStartDemoAdvanced(string parmProcessPath)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // The process path is passed as given, with no check that it exists.
                result = StartDemoAdvanced(parmProcessPath);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Subtracts the uses.
        /// </summary>
        /// <param name="parmUses">The parm uses.</param>
        /// <param name="parmUsesNum">The parm uses number.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nSubtractUses(long parmUses, long parmUsesNum)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // Both arguments are copies, so only the return code reaches the caller, and a
                // non-zero code does not throw.
                result = SubtractUses(ref parmUses, ref parmUsesNum);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Updates the time.
        /// </summary>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public int nUpdateTime()
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // Only the return code comes back; no static field changes.
                result = UpdateTime();
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the license certificate.
        /// </summary>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException">Function not allowed.</exception>
        public static int nUsesLicenseCertificate()
        {
            string strMessage = "";
            // Refused with "Function not allowed." when ReturnVersion reports less than 593.
            if (nReturnVersion() < 593)
            {
                strMessage = "Function not allowed.";
                throw new ApplicationException(strMessage);
            }
            int result = 0;
            try
            {
                result = UsesLicenseCertificate();
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Validates the DLL.
        /// </summary>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nValidateDLL()
        {
            string strMessage = "";
            int result = 0;
            // Checked before any challenge is built, so zero IDs throw without touching mParmValue
            // or mOffset.
            if (mCustomerID == 0 || mProductID == 0)
            {
                strMessage = "Missing parameter.";
                throw new ApplicationException(strMessage);
            }
            Random R = new Random();
            // With X set, a random challenge is built and the offset the native side should add to
            // a reply of 1 is computed from X, Y and Z; Z must be non-zero here.
            if (mConstantX != 0)
            {
                //	Build Quiz to ASTDLL.DLL
                mParmValue = 500 * R.Next();
                mParmValue += 1;
                // Modulo binds with multiplication, so the offset is X + ((parm·Y) mod Z). With
                // X=10, Y=600, Z=299 and parm 501: 300600 mod 299 = 105, so the offset is 115 and
                // ValidateDLL must return 116.
                mOffset = mConstantX + mParmValue * mConstantY % mConstantZ;
            }
            else
            {
                // With X = 0, a fixed challenge of 50 and no offset are used, so the native reply
                // itself must be 1.
                mParmValue = 50;    //arbitrary value
                mOffset = 0;
            }
            try
            {
                // nValidateDLL2 repeats the zero-ID check and widens the arguments to the long the
                // export takes.
                result = nValidateDLL2(mCustomerID, mProductID, mParmValue);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            // Takes the offset back off; any value other than 1, even when filechck.dll did load,
            // is reported as a missing DLL.
            int ResultOfStack = result - mOffset;
            if (ResultOfStack != 1)
            {
                strMessage = "\"filechck.dll\" missing.";
                throw new ApplicationException(strMessage);
            }
            // Returns 1 whenever it returns at all.
            return ResultOfStack;
        }


        /// <summary>
        /// Validates the DLL.
        /// </summary>
        /// <param name="parmCustomerNumber">The parm customer number.</param>
        /// <param name="parmShortProductNumber">The parm short product number.</param>
        /// <param name="parmValue">The parm value.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nValidateDLL(int parmCustomerNumber, int parmShortProductNumber, int parmValue)
        {
            string strMessage = "";
            int result = 0;

            try
            {
                // Returns the raw native value with no offset taken off and no check of the
                // result; zero IDs still throw through nValidateDLL2.
                result = nValidateDLL2(parmCustomerNumber, parmShortProductNumber, parmValue);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }

            return result;
        }

        /// <summary>
        /// Validates the DLL2.
        /// </summary>
        /// <param name="parmCustomerNumber">The parm customer number.</param>
        /// <param name="parmProductNumber">The parm product number.</param>
        /// <param name="parmValue">The parm value.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        private static int nValidateDLL2(long parmCustomerNumber, long parmProductNumber, int parmValue)
        {
            string strMessage = "";
            int result = 0;
            // Zero IDs throw before the native call, outside the try, with "Missing parameter.".
            if (parmCustomerNumber == 0 || parmProductNumber == 0)
            {
                strMessage = "Missing parameter.";
                throw new ApplicationException(strMessage);
            }
            // To pass to ValidateDLL, need these pass parameters to be type 'long' specifically
            long cust = parmCustomerNumber;
            // The by-value parameters are copied into locals because the export takes ref long;
            // values written back are dropped.
            long prod = parmProductNumber;
            long pVal = parmValue;

            try
            {
                result = ValidateDLL(ref cust, ref prod, ref pVal);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Views the expiration date.
        /// </summary>
        /// <param name="parmMonth">The parm month.</param>
        /// <param name="parmDay">The parm day.</param>
        /// <param name="parmYear">The parm year.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nViewExpirationDate(ref long parmMonth, ref long parmDay, ref long parmYear)
        {
            string strMessage = "";
            int result = 0;

            try
            {
                // The three ref parameters are the caller's, so the raw month, day and year reach
                // the caller whether or not parsing succeeds below.
                result = ViewExpirationDate(ref parmMonth, ref parmDay, ref parmYear);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            // A fixed en-US culture makes the parse read month first on any machine, matching the
            // month/day/year order of the string.
            CultureInfo ci = CultureInfo.CreateSpecificCulture("en-US");
            DateTimeStyles dtStyles = DateTimeStyles.None;
            DateTime dtExp;
            // Month 3, day 15 and year y give "3/15/y". A month of 13 or a day of 0 fails TryParse
            // and leaves mExpiryDate unchanged.
            string datestring = parmMonth.ToString() + "/" + parmDay.ToString() + "/" + parmYear.ToString();
            // mExpiryDate is written only when the native call returned 0 and the parse succeeded;
            // the return value is the native code in either case.
            if (result == 0 && DateTime.TryParse(datestring, ci, dtStyles, out dtExp))
            {
                mExpiryDate = dtExp;
            }

            return result;
        }

        /// <summary>
        /// Views the time.
        /// </summary>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public int nViewTime()
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // Only the return code comes back.
                result = ViewTime();
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Views the uses.
        /// </summary>
        /// <param name="parmUses">The parm uses.</param>
        /// <returns>System.Int32.</returns>
        /// <exception cref="System.ApplicationException"></exception>
        public static int nViewUses(long parmUses)
        {
            string strMessage = "";
            int result = 0;
            try
            {
                // parmUses is a copy, so the count written back by the native call stays here;
                // callers such as nAuditLicense receive only the return value.
                result = ViewUses(ref parmUses);
            }
            catch (System.DllNotFoundException e)
            {
                strMessage = "\"filechck.dll\" missing.";
            }
            catch (Exception e_general)
            {
                strMessage = e_general.Message;
            }
            finally
            {
                if (strMessage != "")
                {
                    throw new ApplicationException(strMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks the authorization.
        /// </summary>
        /// <returns>System.String[].</returns>
        /// <exception cref="System.ApplicationException">Missing parameter.</exception>
        public string[] CheckAuthorization()
        {
            int result;
            int ret = 0;
            long ReturnValue = 0;
            // A two-element result: [0] is CPROT_RETURN_TRUE or CPROT_RETURN_FALSE, and [1] is a
            // message for the user, empty when fully authorized. Native failures come back here
            // instead of as exceptions; zero IDs throw.
            string[] myReturn = new string[2];
            Random R = new Random();
            // The only ApplicationException this method raises on purpose; a non-zero X with Z = 0
            // can still raise DivideByZeroException in the offset formulas.
            if (mCustomerID == 0 || mProductID == 0)
            {
                throw new ApplicationException("Missing parameter.");
            }
            // To pass to ValidateDLL, need these pass parameters to be type 'long' specifically
            long cust = mCustomerID;
            long prod = mProductID;
            long randomno = mConstantX;
            long randomy = mConstantY;
            long randomz = mConstantZ;
            if (randomno != 0)
            {
                ReturnValue = R.Next(1, 500);
                ret = (int)(randomno + (ReturnValue * randomy % randomz));
            }
            else
            {
                ReturnValue = 50;    //arbitrary value
                ret = 0;
            }
            if (cust != 0 && prod != 0)
            {
                if (randomno != 0)
                {
                    // R.Next(1, 500) draws 1 to 499. With X=10, Y=600, Z=299 and a draw of 7: 4200
                    // mod 299 = 14, so ret = 24, and ValidateDLL must answer 25.
                    ReturnValue = R.Next(1, 500);
                    ret = (int)(randomno + (ReturnValue * randomy % randomz));
                }
                else
                {
                    ReturnValue = 50;
                    ret = 0;
                }
                try
                {
                    // ReturnValue is passed by ref, so after this call it holds whatever the
                    // native side wrote back; it is reassigned before CheckLicense.
                    result = ValidateDLL(ref cust, ref prod, ref ReturnValue);
                }
                catch (System.DllNotFoundException e)
                {
                    // Failures become a FAIL pair and return early, so CheckLicense is not called.
                    myReturn[0] = CPROT_RETURN_FALSE;
                    myReturn[1] = "Authorization component not found.";
                    return myReturn;
                }
                catch (System.Exception e_general)
                {
                    myReturn[0] = CPROT_RETURN_FALSE;
                    myReturn[1] = "Unknown error [" + e_general.Message + "].";
                    return myReturn;
                }
                // The offset is taken off; any answer other than 1 is reported as a support DLL
                // for another product, and the license is not checked.
                result -= ret;
                if (result != 1)
                {
                    myReturn[0] = CPROT_RETURN_FALSE;
                    myReturn[1] = "One of the support DLLs in this folder is for a different product. Run setup again.";
                    return myReturn;
                }
            }
            if (randomno != 0)
            {
                // R.Next(1, 1500) draws 1 to 1499 and the same formula applies. With X=10, Y=600,
                // Z=299 and a draw of 100: 60000 mod 299 = 200, ret = 210, and a native 10210
                // becomes 10000, CPROT_PRODUCT_AUTHORIZED.
                ReturnValue = R.Next(1, 1500);
                ret = (int)(randomno + (ReturnValue * randomy % randomz));
            }
            else
            {
                ReturnValue = 50;
                ret = 0;
            }
            try
            {
                // After this call ReturnValue no longer holds the challenge; the checks below read
                // it as the audit code, for example CPROT_UNLIMITED_USAGE (2).
                result = CheckLicense(ref ReturnValue);
            }
            catch (System.DllNotFoundException e)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Authorization component not found.";
                return myReturn;
            }
            catch (System.Exception e_general)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Unknown error [" + e_general.Message + "].";
                return myReturn;
            }
            // The offset is taken off only when X is set; with X = 0 the challenge was 50 and the
            // result is used as it stands.
            if (randomno != 0)
            {
                result -= ret;
            }
            // Missing support DLLs are reported before any authorization test.
            if (result == CPROT_DLLNT_MISSING)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "DLLNT.dll is missing.";
                return myReturn;
            }
            if (result == CPROT_DLL9X_MISSING)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "DLL9X.dll is missing.";
                return myReturn;
            }
            // Checks run in order and the first match returns. Full authorization needs a result
            // of 10000 and an audit code of 2, 3, 4, 8 or 13; these three blocks return SUCCESS
            // with an empty message.
            if (result == CPROT_PRODUCT_AUTHORIZED && (ReturnValue == CPROT_LEASE_USES_LIMITED || ReturnValue == CPROT_UNLIMITED_USAGE))
            {
                myReturn[0] = CPROT_RETURN_TRUE;
                myReturn[1] = "";
                return myReturn;
            }
            if (result == CPROT_PRODUCT_AUTHORIZED && (ReturnValue == CPROT_LEASE_PERIOD_LIMITED || ReturnValue == CPROT_AUTHORIZED_USES_LIMITED))
            {
                // Lease limited (or License limited). In either case, CPROT_PRODUCT_AUTHORIZED should be good.
                myReturn[0] = CPROT_RETURN_TRUE;
                myReturn[1] = "";
                return myReturn;
            }
            if (result == CPROT_PRODUCT_AUTHORIZED && ReturnValue == CPROT_LIMITED_NETWORK_LICENSES)
            {
                myReturn[0] = CPROT_RETURN_TRUE;
                myReturn[1] = "";
                return myReturn;
            }
            // For evaluations, a result from 0 to 100 is read as the count left: 0 means the last
            // day, and 12 gives "You have 12 days left.". Both outcomes return SUCCESS.
            if ((result >= 0 && result <= 100) && ReturnValue == CPROT_DEMO_DAYS_LIMITED)
            {
                // evaluation still okay (days limited)
                if (result == 0)
                {
                    // last day of eval
                    myReturn[0] = CPROT_RETURN_TRUE;
                    myReturn[1] = "This program is running in Evaluation mode. " +
                                  "This is your last day of evaluation.";
                }
                else
                {
                    // days left
                    myReturn[0] = CPROT_RETURN_TRUE;
                    myReturn[1] = "This program is running in Evaluation mode. " +
                                  "You have " + result + " days left.";
                }
                return myReturn;
            }
            // Same window for use-limited evaluations; the result is read as evaluation runs left,
            // with 0 meaning the last one.
            if ((result >= 0 && result <= 100) && ReturnValue == CPROT_DEMO_USES_LIMITED)
            {
                // evaluation still okay (uses limited)
                if (result == 0)
                {
                    // last evaluation use
                    myReturn[0] = CPROT_RETURN_TRUE;
                    myReturn[1] = "This program is running in Evaluation mode. " +
                                  "This is your last evaluation trial.";
                }
                else
                {
                    // uses left
                    myReturn[0] = CPROT_RETURN_TRUE;
                    myReturn[1] = "This program is running in Evaluation mode. " +
                                  "You have " + result + " evaluation trials left.";
                }
                return myReturn;
            }
            // Code 7 uses the same 0 to 100 window, but its text speaks of evaluation days.
            if ((result >= 0 && result <= 100) && ReturnValue == CPROT_DEMO_USES_DAYS_LIMITED)
            {
                // evaluation still okay (uses/days limited)
                if (result == 0)
                {
                    // last day of eval
                    myReturn[0] = CPROT_RETURN_TRUE;
                    myReturn[1] = "This program is running in Evaluation mode. " +
                                  "This is your last day of evaluation.";
                }
                else
                {
                    // days left
                    myReturn[0] = CPROT_RETURN_TRUE;
                    myReturn[1] = "This program is running in Evaluation mode. " +
                                  "You have " + result + " evaluation days left.";
                }
                return myReturn;
            }
            // -7 is the value of CPROT_LEASE_EXPIRED and is the only negative result reported as
            // evaluations being over; every other negative result with code 7 reads as an expired
            // period.
            if (result < 0 && ReturnValue == CPROT_DEMO_USES_DAYS_LIMITED)
            {
                // evaluation no longer okay
                if (result == -7)
                {
                    // out of evals
                    myReturn[0] = CPROT_RETURN_FALSE;
                    myReturn[1] = "Your evaluations are over.";
                }
                else
                {
                    // ran out of days
                    myReturn[0] = CPROT_RETURN_FALSE;
                    myReturn[1] = "The evaluation period has expired.";
                }
                return myReturn;
            }
            // Leases use a narrower window of 0 to 48. A lease result from 49 to 100 matches none
            // of the blocks above and, not being 10000, ends as "Unknown error.".
            if (result >= 0 && result <= 48 && (ReturnValue == CPROT_LEASE_PERIOD_LIMITED || ReturnValue == CPROT_LEASE_USES_LIMITED))
            {
                // Time left
                if (result == 0)
                {
                    // Last day of time left
                    myReturn[0] = CPROT_RETURN_TRUE;
                    myReturn[1] = "This is the last day of your license period.";
                }
                else
                {
                    // Days left
                    myReturn[0] = CPROT_RETURN_TRUE;
                    myReturn[1] = "This program's license period is about to expire. " +
                                  "You have " + result + " days left in this license period.";
                }
                return myReturn;
            }
            // Each expiry block pairs a status code with its audit code; a status that arrives
            // with a different audit code skips the block and falls through to the checks below.
            if (result == CPROT_PRODUCT_NOT_AUTHORIZED && ReturnValue == CPROT_NOT_AUTHORIZED)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "This program must be unlocked to use.";
                return myReturn;
            }
            if (result == CPROT_DEMO_EXPIRED && ReturnValue == CPROT_DEMO_DAYS_EXPIRED)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "The evaluation period has expired.";
                return myReturn;
            }
            if (result == CPROT_EVAL_USES_EXPIRED && ReturnValue == CPROT_DEMO_USES_EXPIRED)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "There are no more evaluation uses.";
                return myReturn;
            }
            if (result == CPROT_LEASE_EXPIRED && ReturnValue == CPROT_LEASE_PERIOD_EXPIRED)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "The lease period has expired.";
                return myReturn;
            }
            if (result == CPROT_USES_EXHAUSTED && ReturnValue == CPROT_AUTHORIZED_USES_EXPIRED)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "All uses have been exhausted.";
                return myReturn;
            }
            // From here on only the status code is tested, whatever the audit code, and each known
            // failure gets its own user-facing text.
            if (result == CPROT_SERVICE_INSTALL_FAILED)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Unable to install Windows Service.";
                return myReturn;
            }
            if (result == CPROT_SERVICE_FAILURE)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Windows Service failure.";
                return myReturn;
            }
            if (result == CPROT_HARDDRIVE_READ_FAILURE)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Unable to read from hard drive.";
                return myReturn;
            }
            if (result == CPROT_HARDDRIVE_WRITE_FAILURE)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Unable to write to hard drive.";
                return myReturn;
            }
            if (result == CPROT_NO_ROOM_FOR_ENTRY)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "License access failure 1.";
                return myReturn;
            }
            if (result == CPROT_FIND_ENTRY_FAILURE)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "License access failure 2.";
                return myReturn;
            }
            if (result == CPROT_CONCURRENT_USERS_EXCEEDED)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Maximum number of cuncurrent users exceeded.";
                return myReturn;
            }
            if (result == CPROT_UNABLE_TO_READ_FROM_MEDIA)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Unable to read USB Key.";
                return myReturn;
            }
            if (result == CPROT_UNABLE_TO_WRITE_TO_MEDIA)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Unable to write to USB Key.";
                return myReturn;
            }
            if (result == CPROT_DLL_NOT_CUSTOMIZED)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Publisher supplied non-customized DLL.";
                return myReturn;
            }
            if (result == CPROT_UNDEFINED_LICENSE_CONDITION)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "License state undefined - reinstall authorization.";
                return myReturn;
            }
            // A date-change result is reported as a bypass that needs reauthorization, not as a
            // simple expiry.
            if (result == CPROT_USER_IS_CHANGING_DATE)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Securtiy bypass attempted - product must be reauthorized.";
                return myReturn;
            }
            if (result == CPROT_DLLNT_MISSING)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "DLLNT.dll is missing.";
                return myReturn;
            }
            if (result == CPROT_ASTDLL_MISSING)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "File astdll.dll is missing.";
                return myReturn;
            }
            if (result == CPROT_ASTDLL_VERSION_NOT_CURRENT)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "File astdll.dll is not current.";
                return myReturn;
            }
            if (result == CPROT_WRITE_DOES_NOT_VERIFY)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Media is bad or computer is not writing correctly.";
                return myReturn;
            }
            if (result == CPROT_UNABLE_VERIFY_WRITE)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Media defective or computer not reading correctly.";
                return myReturn;
            }
            if (result == CPROT_SERVICE_MISSING)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "File astsrv.exe is missing.";
                return myReturn;
            }
            // The disk-specifications code (-64) is reported with a text about dllnt.dll not being
            // current.
            if (result == CPROT_ERROR_GETTING_DISK_SPECIFICATIONS)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "File dllnt.dll is not current version.";
                return myReturn;
            }
            if (result == CPROT_SERVICE_VERSION_NOT_CURRENT)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "File astsrv.exe is not current version.";
                return myReturn;
            }
            if (result == CPROT_VMWARE_ENVIRONMENT)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "This product will not work in a VMWare environment.";
                return myReturn;
            }
            if (result == CPROT_VPC_ENVIRONMENT)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "This product will not work in a Virtual PC environment.";
                return myReturn;
            }
            if (result == CPROT_LICENSE_READ_FAILURE)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = " Error reading license data.";
                return myReturn;
            }
            if (result == CPROT_LICENSE_WRITE_FAILURE)
            {
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Error writing license data.";
                return myReturn;
            }
            // Anything not matched above, other than 10000, ends here. A result of 10000 with an
            // audit code not listed above still reaches the SUCCESS return below.
            if (result != CPROT_PRODUCT_AUTHORIZED)
            {
                // No more precise result can be returned
                myReturn[0] = CPROT_RETURN_FALSE;
                myReturn[1] = "Unknown error.";
                return myReturn;
            }
            myReturn[0] = CPROT_RETURN_TRUE;
            myReturn[1] = "";
            return myReturn;
        }


        /// <summary>
        /// Error message descriptions (based on the NLS.xxx constants).
        /// </summary>
        public static string nErrorMessage(int parmErrorNumber)
        {
            string strMessage;

            // Maps negative status codes to short texts whose wording differs from
            // CheckAuthorization's messages. Any code without a case, including 0, positive values
            // and unassigned negatives such as -42, gets the empty string from the default branch.
            switch (parmErrorNumber)
            {
                case NLS.CPROT_MISSING_PARM:
                    strMessage = "Missing parameter.";
                    break;

                case NLS.CPROT_BAD_PARM:
                    strMessage = "Bad parameter.";
                    break;

                case NLS.CPROT_BAD_UNLOCK_CODE:
                    strMessage = "Bad unlock code.";
                    break;

                case NLS.CPROT_PRODUCT_NOT_AUTHORIZED:
                    strMessage = "Product not authorized.";
                    break;

                case NLS.CPROT_DEMO_EXPIRED:
                    strMessage = "Demo expired.";
                    break;

                case NLS.CPROT_EVAL_USES_EXPIRED:
                    strMessage = "Evaluation uses expired.";
                    break;

                case NLS.CPROT_LEASE_EXPIRED:
                    strMessage = "Lease expired.";
                    break;

                case NLS.CPROT_USES_EXHAUSTED:
                    strMessage = "Uses exhausted.";
                    break;

                case NLS.CPROT_OPEN_DRIVE_FAILURE:
                    strMessage = "Cannot open drive.";
                    break;

                case NLS.CPROT_CANNOT_FIND_HARD_DRIVE:
                    strMessage = "Cannot find hard drive.";
                    break;

                case NLS.CPROT_SERVICE_INSTALL_FAILED:
                    strMessage = "Service install failed.";
                    break;

                case NLS.CPROT_SERVICE_FAILURE:
                    strMessage = "Service failure.";
                    break;

                case NLS.CPROT_HARDDRIVE_READ_FAILURE:
                    strMessage = "Hard drive read failure.";
                    break;

                case NLS.CPROT_HARDDRIVE_WRITE_FAILURE:
                    strMessage = "Hard drive write failure.";
                    break;

                case NLS.CPROT_NO_ROOM_FOR_ENTRY:
                    strMessage = "No room for entry.";
                    break;

                case NLS.CPROT_FIND_ENTRY_FAILURE:
                    strMessage = "Find entry failure.";
                    break;

                case NLS.CPROT_INTERNET_DLL_NOT_PRESENT:
                    strMessage = "Internet DLL not present.";
                    break;

                case NLS.CPROT_CANNOT_LOAD_INTERNET_DLL:
                    strMessage = "Cannot load Internet DLL.";
                    break;

                case NLS.CPROT_ERROR_GETTING_UNLOCKING_CODE:
                    strMessage = "Error getting unlocking code.";
                    break;

                case NLS.CPROT_INVALID_LICENSE_NUMBER:
                    strMessage = "Invalid license number.";
                    break;

                case NLS.CPROT_INVALID_INSTALLATION_ID:
                    strMessage = "Invalid Installation ID.";
                    break;

                case NLS.CPROT_WRONG_LICENSE_NUMBER:
                    strMessage = "Wrong license number.";
                    break;

                case NLS.CPROT_LICENSE_NUMBER_ALREADY_USED:
                    strMessage = "License number already used.";
                    break;

                case NLS.CPROT_CANNOT_ACCESS_WEB_SITE:
                    strMessage = "Cannot access web site.";
                    break;

                case NLS.CPROT_CONCURRENT_USERS_EXCEEDED:
                    strMessage = "Concurrent users exceeded.";
                    break;

                case NLS.CPROT_UNABLE_TO_READ_FROM_MEDIA:
                    strMessage = "Unable to read from media.";
                    break;

                case NLS.CPROT_UNABLE_TO_WRITE_TO_MEDIA:
                    strMessage = "Unable to write to media.";
                    break;

                case NLS.CPROT_INVALID_MEDIA_DATA:
                    strMessage = "Invalid media data.";
                    break;

                case NLS.CPROT_LICENSE_ALREADY_INSTALLED:
                    strMessage = "License already installed.";
                    break;

                case NLS.CPROT_UNKNOWN_ERROR:
                    strMessage = "Unknown error.";
                    break;

                case NLS.CPROT_INAPPROPRIATE_FUNCTION_CALL:
                    strMessage = "Inappropriate function call.";
                    break;

                case NLS.CPROT_LICENSE_ALREADY_RETURNED:
                    strMessage = "License already returned.";
                    break;

                case NLS.CPROT_DLL_NOT_CUSTOMIZED:
                    strMessage = "DLL not customized.";
                    break;

                case NLS.CPROT_UNDEFINED_LICENSE_CONDITION:
                    strMessage = "Undefined license condition.";
                    break;

                case NLS.CPROT_SUBTRACTION_AMOUNT_GREATER_THAN_USES:
                    strMessage = "Subtraction amount greater than uses.";
                    break;

                case NLS.CPROT_USER_IS_CHANGING_DATE:
                    strMessage = "User is changing date.";
                    break;

                case NLS.CPROT_NO_DRIVE_PRESENT:
                    strMessage = "No drive present.";
                    break;

                case NLS.CPROT_NOT_INITIALIZED:
                    strMessage = "Not initialized.";
                    break;

                case NLS.CPROT_DLLNT_MISSING:
                    strMessage = "DLLNT.dll is missing.";
                    break;

                case NLS.CPROT_DLL9X_MISSING:
                    strMessage = "DLL9X.dll is missing.";
                    break;

                case NLS.CPROT_USBDLL9X_MISSING:
                    strMessage = "The file \"USBDLL9X.DLL\" is missing.";
                    break;

                case NLS.CPROT_ASTDLL_MISSING:
                    strMessage = "The file ASTDLL.dll is missing.";
                    break;

                case NLS.CPROT_ASTDLL_VERSION_NOT_CURRENT:
                    strMessage = "ASTDLL.dll is the wrong version.";
                    break;

                case NLS.CPROT_WRITE_DOES_NOT_VERIFY:
                    strMessage = "Write does not verify.";
                    break;

                case NLS.CPROT_UNABLE_VERIFY_WRITE:
                    strMessage = "Unable verify write.";
                    break;

                case NLS.CPROT_FUNCTION_NOT_ALLOWED:
                    strMessage = "Function not allowed.";
                    break;

                case NLS.CPROT_SERVICE_MISSING:
                    strMessage = "Service missing.";
                    break;

                case NLS.CPROT_ERROR_GETTING_DISK_SPECIFICATIONS:
                    strMessage = "Error getting disk specifications.";
                    break;

                case NLS.CPROT_SERVICE_VERSION_NOT_CURRENT:
                    strMessage = "Service version not current.";
                    break;

                case NLS.CPROT_CANNOT_CONNECT_TO_INTERNET:
                    strMessage = "Cannot connect to Internet.";
                    break;

                case NLS.CPROT_LICENSE_NUMBER_NOT_AUTHORIZED:
                    strMessage = "License number not authorized.";
                    break;

                case NLS.CPROT_ERROR_GETTING_REMOVAL_CODE:
                    strMessage = "Error getting removal code.";
                    break;

                // The text adds the vendor name in parentheses, unlike the longer sentence
                // CheckAuthorization shows for the same code.
                case NLS.CPROT_VMWARE_ENVIRONMENT:
                    strMessage = "Vmware environment (VMware).";
                    break;

                case NLS.CPROT_VPC_ENVIRONMENT:
                    strMessage = "Vpc environment (Microsoft).";
                    break;

                case NLS.CPROT_CUSTOMER_REGISTRATION_REQUIRED:
                    strMessage = "Customer registration required.";
                    break;

                case NLS.CPROT_PROBLEM_WITH_INTERNET_CONNECTION:
                    strMessage = "Problem with Internet connection.";
                    break;

                case NLS.CPROT_CANNOT_CONNECT_TO_WEB_SITE:
                    strMessage = "Cannot connect to web site.";
                    break;

                case NLS.CPROT_SOCKET_ERROR_1:
                    strMessage = "Socket error 1.";
                    break;

                case NLS.CPROT_SOCKET_ERROR_2:
                    strMessage = "Socket error 2.";
                    break;

                case NLS.CPROT_CANNOT_SEND_DATA:
                    strMessage = "Cannot send data.";
                    break;

                case NLS.CPROT_CANNOT_RECEIVE_DATA:
                    strMessage = "Cannot receive data.";
                    break;

                case NLS.CPROT_LICENSE_READ_FAILURE:
                    strMessage = "License read failure.";
                    break;

                case NLS.CPROT_LICENSE_WRITE_FAILURE:
                    strMessage = "License write failure.";
                    break;

                case NLS.CPROT_MEDIA_INITIALIZED_ON_DRIVE_A:
                    strMessage = "Media initialized on drive a.";
                    break;

                case NLS.CPROT_NO_INTERNAL_HARD_DRIVES_FOUND:
                    strMessage = "No hard drives found.";
                    break;

                case NLS.CPROT_WRONG_COMPUTER:
                    strMessage = "Wrong computer.";
                    break;

                case NLS.CPROT_DLLNT_VERSION_NOT_CURRENT:
                    strMessage = "DLLNT is not the current version.";
                    break;

                case NLS.CPROT_TABLE_ERROR:
                    strMessage = "Table error.";
                    break;

                case NLS.CPROT_WIN98_OR_ME:
                    strMessage = "Win98 or ME.";
                    break;

                case NLS.CPROT_DEMO_TIME_EXPIRED:
                    strMessage = "Demo time expired.";
                    break;

                case NLS.CPROT_USER_CHANGING_TIME:
                    strMessage = "User is changing time.";
                    break;

                case NLS.CPROT_RETURNED_DATA_ERROR:
                    strMessage = "Data stream was corrupted during transmission.";
                    break;

                case NLS.CPROT_COMPUTER_IS_BACKDATED:
                    strMessage = "Computer is backdated.";
                    break;

                case NLS.CPROT_INTERNET_CONNECTION_REQUIRED:
                    strMessage = "Internet connection required.";
                    break;

                case NLS.CPROT_LICENSE_ACTIVATED_ON_DIFFERENT_COMPUTER:
                    strMessage = "License activated on different computer.";
                    break;

                case NLS.CPROT_UNLOCK_KEY_NOT_ALLOWED:
                    strMessage = "Unlocking Keys Not Allowed. Product can only be activated.";
                    break;

                case NLS.CPROT_MOVING_LICENSE_NOT_PERMITTED:
                    strMessage = "Moving License Not Permitted. License may not be moved with a flash drive.";
                    break;

                case NLS.CPROT_DRIVE_DOES_NOT_READ_RELIABLY:
                    strMessage = "Hard drive does not read reliably.";
                    break;

                case NLS.CPROT_INSUFFICIENT_PERMISSIONS:
                    strMessage = "Insufficient permissions.";
                    break;

                case NLS.CPROT_RAM_FAILURE:
                    strMessage = "RAM failure.";
                    break;

                case NLS.CPROT_REGISTER_TRIAL_ERROR:
                    strMessage = "Register trial error.";
                    break;

                case NLS.CPROT_TM_ERROR:
                    strMessage = "TM error.";
                    break;

                case NLS.CPROT_CHECK_REGISTRATION_ERROR:
                    strMessage = "Check registration error.";
                    break;

                case NLS.CPROT_TRANSMISSION_ERROR:
                    strMessage = "Transmission error.";
                    break;

                case NLS.CPROT_LICENSE_TABLE_ALTERED1:
                    strMessage = "License table altered 1.";
                    break;

                case NLS.CPROT_LICENSE_TABLE_ALTERED2:
                    strMessage = "License table altered 2.";
                    break;

                case NLS.CPROT_LICENSE_TABLE_ALTERED3:
                    strMessage = "License table altered 3.";
                    break;

                case NLS.CPROT_LICENSE_MUST_BE_REACTIVATED:
                    strMessage = "License must be reactivated.";
                    break;

                // An empty string means no text exists for the code; nAuditLicense then replaces
                // it with its own "Error AuditLicense" message anyway.
                default:
                    strMessage = "";
                    break;
            }

            return strMessage;
        }

        #endregion


    }
}
