using System;
using System.Globalization;
using System.Reflection;

using BRIRONIX.DL.DC;

using BRIRONIX.BL.IF.Msg;
using BRIRONIX.BL.IF.Doc;
using BRIRONIX.BL.IF.Log;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BL.IF.Fax;
using BRIRONIX.BL.IF.Dir;
using BRIRONIX.BL.IF.Cfg;

using BRIRONIX.BL.Dir;
using BRIRONIX.BL.Fax;
using BRIRONIX.BL.Doc;
using BRIRONIX.BL.Log;
using BRIRONIX.BL.Data;
using BRIRONIX.BL.Msg;
using BRIRONIX.BL.Cfg;

namespace BRIRONIX.BL
{
	/// <summary>
	/// Summary description for ProviderBL.
	/// </summary>
	public static class ProviderBL
	{
		#region 

		/// <summary>
		/// Create a BlackList Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IBlackListBL CreateBlackListProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// The three-argument overloads fix the culture at "en-US"; it is used only by the
			// binder when matching constructor arguments, not stored on the provider.
			return CreateProvider<IBlackListBL, BlackListBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a BlackList Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IBlackListBL CreateBlackListProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			// The culture name must be one CultureInfo accepts, or CultureInfo throws before any
			// instance is created; null also throws here.
			return CreateProvider<IBlackListBL, BlackListBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create an Config Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IConfigBL CreateConfigProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// The target class must have a public constructor taking (long, string,
			// DbConnectionString), in that order, or CreateProvider throws.
			return CreateProvider<IConfigBL, ConfigBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create an Config Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IConfigBL CreateConfigProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IConfigBL, ConfigBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create an EmailMap Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IEmailMapBL CreateEmailMapProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// ConfigBL and the other BL classes receive userID and ipAddr only through their
			// constructor, so these values are fixed for the provider's lifetime.
			return CreateProvider<IEmailMapBL, EmailMapBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create an EmailMap Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IEmailMapBL CreateEmailMapProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IEmailMapBL, EmailMapBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create an ExtProfile Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IExtProfileBL CreateExtProfileProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// Each call builds a fresh instance; nothing is cached, so two calls never share state
			// such as the last result ID.
			return CreateProvider<IExtProfileBL, ExtProfileBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create an ExtProfile Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IExtProfileBL CreateExtProfileProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IExtProfileBL, ExtProfileBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create a Printer Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IPrinterBL CreatePrinterProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// The concrete type is named in the type arguments and looked up by full name in this
			// assembly, so it must live in BRIRONIX.BL itself.
			return CreateProvider<IPrinterBL, PrinterBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Printer Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IPrinterBL CreatePrinterProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IPrinterBL, PrinterBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create a Purge Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IPurgeBL CreatePurgeProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// The two type arguments must agree: if PurgeBL does not implement IPurgeBL the call
			// fails at run time, not at compile time, because only the class constraint is
			// checked.
			return CreateProvider<IPurgeBL, PurgeBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Purge Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IPurgeBL CreatePurgeProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IPurgeBL, PurgeBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create a Template Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static ITemplateBL CreateTemplateProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// The culture argument only affects how the reflection binder converts arguments; with
			// exact argument types it has no visible effect.
			return CreateProvider<ITemplateBL, TemplateBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Template Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static ITemplateBL CreateTemplateProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<ITemplateBL, TemplateBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create a Track Select Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static ITrackBL CreateTrackProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// Same pattern as the other providers: the two-overload pair differs only in whether
			// the caller supplies a culture.
			return CreateProvider<ITrackBL, TrackBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Track Select Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static ITrackBL CreateTrackProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<ITrackBL, TrackBL>(userID, ipAddr, culture, connStr);
		}

		#endregion

		#region 

		/// <summary>
		/// Create an Addr Book Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IAddrBookBL CreateAddrBookProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// The address book provider is bound to the calling user, so the user ID given here is
			// the one written to any audit trail it keeps.
			return CreateProvider<IAddrBookBL, AddrBookBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create an Addr Book Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IAddrBookBL CreateAddrBookProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IAddrBookBL, AddrBookBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create an Delegation Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IDelegationBL CreateDelgProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// The method name is shortened to Delg while the types keep the full Delegation name;
			// callers must use CreateDelgProvider.
			return CreateProvider<IDelegationBL, DelegationBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create an Delegation Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IDelegationBL CreateDelgProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IDelegationBL, DelegationBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create an Domain Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IDomainBL CreateDomainProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// Passing an empty IP address is accepted; BaseBL stores whatever string is given
			// without checks.
			return CreateProvider<IDomainBL, DomainBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create an Domain Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IDomainBL CreateDomainProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IDomainBL, DomainBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create a User Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IUserBL CreateUserProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// A user ID of zero is accepted and stored as-is; nothing here validates it.
			return CreateProvider<IUserBL, UserBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a User Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IUserBL CreateUserProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IUserBL, UserBL>(userID, ipAddr, culture, connStr);
		}

		#endregion

        #region License

		/// <summary>
		/// Create an SystemLicense Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static ISysLicenseBL CreateSysLicProvider(DbConnectionString connStr)
		{
			// The license provider takes only a connection, so SysLicenseBL needs a
			// single-argument constructor taking DbConnectionString.
			return CreateProvider<ISysLicenseBL, SysLicenseBL>(connStr);
		}


		#endregion

		#region 

		/// <summary>
		/// Create a Doc Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IDocumentBL CreateDocProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// Documents, folders and stores all follow the user-bound constructor shape (long,
			// string, DbConnectionString).
			return CreateProvider<IDocumentBL, DocumentBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Doc Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IDocumentBL CreateDocProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IDocumentBL, DocumentBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create a Folder Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IFolderBL CreateFolderProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			return CreateProvider<IFolderBL, FolderBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Folder Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IFolderBL CreateFolderProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IFolderBL, FolderBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create a DocStore Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IDocStoreBL CreateDocStoreProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			return CreateProvider<IDocStoreBL, DocStoreBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a DocStore Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IDocStoreBL CreateDocStoreProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IDocStoreBL, DocStoreBL>(userID, ipAddr, culture, connStr);
		}

		#endregion

		#region 

		/// <summary>
		/// Create a Dialing Rule Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IDialingRule CreateDialRuleProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// DialingRule and RouteRule use interface names without the BL suffix; the type pair
			// must still match the implementing class exactly.
			return CreateProvider<IDialingRule, DialingRule>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Dialing Rule Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IDialingRule CreateDialRuleProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IDialingRule, DialingRule>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create a Faxing Agent Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IFaxAgentBL CreateAgentProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// The faxing agent provider follows the same constructor rule; a mismatch surfaces as
			// a MissingMethodException from CreateInstance.
			return CreateProvider<IFaxAgentBL, FaxAgentBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Faxing Agent Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IFaxAgentBL CreateAgentProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IFaxAgentBL, FaxAgentBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create a Routing Rule Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IRouteRule CreateRouteRuleProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// Routing rules are created per call, so any rule state loaded by one instance is not
			// seen by another.
			return CreateProvider<IRouteRule, RouteRule>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Routing Rule Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IRouteRule CreateRouteRuleProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IRouteRule, RouteRule>(userID, ipAddr, culture, connStr);
		}

		#endregion

		#region 

		/// <summary>
		/// Create a Log Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static ILogBL CreateLogProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// Log providers are user-bound so that entries written through them carry this user
			// and IP address.
			return CreateProvider<ILogBL, LogBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Log Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static ILogBL CreateLogProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<ILogBL, LogBL>(userID, ipAddr, culture, connStr);
		}

		#endregion

		#region 

		/// <summary>
		/// Create a Message Approval Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IApprovalBL CreateApprovalProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// ApprovalBL writes an action trail after a successful create, using the user ID and
			// IP address captured here.
			return CreateProvider<IApprovalBL, ApprovalBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Message Approval Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IApprovalBL CreateApprovalProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IApprovalBL, ApprovalBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create a Message Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IMessageBL CreateMsgProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// The message provider uses the same fixed en-US default as every other three-argument
			// overload.
			return CreateProvider<IMessageBL, MessageBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Message Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IMessageBL CreateMsgProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IMessageBL, MessageBL>(userID, ipAddr, culture, connStr);
		}

		/// <summary>
		/// Create a Render Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">Database Connection</param>
		public static IRenderBL CreateRenderProvider(long userID, string ipAddr, DbConnectionString connStr)
		{
			// Render providers follow the user-bound constructor shape like the message providers.
			return CreateProvider<IRenderBL, RenderBL>(userID, ipAddr, "en-US", connStr);
		}

		/// <summary>
		/// Create a Render Provider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		public static IRenderBL CreateRenderProvider(long userID, string ipAddr, string culture, DbConnectionString connStr)
		{
			return CreateProvider<IRenderBL, RenderBL>(userID, ipAddr, culture, connStr);
		}

		#endregion

		#region 

		/// <summary>
		/// Create an Address Book Retrieval Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IABRetrieval CreateABRetrProvider(DbConnectionString connStr)
		{
			// Retrieval providers carry no user or IP address, so nothing they do can be
			// attributed to a caller.
			return CreateProvider<IABRetrieval, ABRetrieval>(connStr);
		}

		/// <summary>
		/// Create a Config Retrieval Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static ICfgRetrieval CreateCfgRetrProvider(DbConnectionString connStr)
		{
			// The config retrieval class must expose a constructor taking only DbConnectionString.
			return CreateProvider<ICfgRetrieval, CfgRetrieval>(connStr);
		}

		/// <summary>
		/// Create a Delegation Retrieval Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IDelgRetrieval CreateDelgRetrProvider(DbConnectionString connStr)
		{
			return CreateProvider<IDelgRetrieval, DelgRetrieval>(connStr);
		}

		/// <summary>
		/// Create a Domain Retrieval Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IDmnRetrieval CreateDmnRetrProvider(DbConnectionString connStr)
		{
			return CreateProvider<IDmnRetrieval, DmnRetrieval>(connStr);
		}

		/// <summary>
		/// Create a Doc Retrieval Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IDocRetrieval CreateDocRetrProvider(DbConnectionString connStr)
		{
			return CreateProvider<IDocRetrieval, DocRetrieval>(connStr);
		}

		/// <summary>
		/// Create a Fax Retrieval Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IFaxRetrieval CreateFaxRetrProvider(DbConnectionString connStr)
		{
			return CreateProvider<IFaxRetrieval, FaxRetrieval>(connStr);
		}

		/// <summary>
		/// Create a Log Retrieval Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static ILogRetrieval CreateLogRetrProvider(DbConnectionString connStr)
		{
			return CreateProvider<ILogRetrieval, LogRetrieval>(connStr);
		}

		/// <summary>
		/// Create a Msg Retrieval Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IMsgRetrieval CreateMsgRetrProvider(DbConnectionString connStr)
		{
			return CreateProvider<IMsgRetrieval, MsgRetrieval>(connStr);
		}

		/// <summary>
		/// Create an User Retrieval Provider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		public static IUsrRetrieval CreateUsrRetrProvider(DbConnectionString connStr)
		{
			return CreateProvider<IUsrRetrieval, UsrRetrieval>(connStr);
		}

		#endregion

        #region Private Methods

		/// <summary>
		/// Create an generic provider instance for inheritor of BaseProvider.
		/// </summary>
		/// <param name="connStr">Database Connection</param>
		private static T CreateProvider<T, U>(DbConnectionString connStr) where T : class where U : class
		{
			// The argument array order must match the constructor's parameter order exactly; the
			// binder matches by position.
			object[] args = { connStr };
			// The type name lookup ignores case because of the true flag; the culture is fixed to
			// en-US for connection-only providers.
			object obj = Assembly.GetExecutingAssembly().CreateInstance(typeof(U).FullName, true, BindingFlags.CreateInstance, null, args, new CultureInfo("en-US"), null);

			// CreateInstance returns null when the type name is not found in this assembly, which
			// this branch turns into an exception.
			if (obj == null)
			{
				throw (new System.Exception("Could not create instance."));
			}
			else
			{
				// The as cast yields null instead of throwing when U does not implement T, so the
				// mismatch is reported by the next branch.
				T provider = obj as T;
				if (provider != null)
				{
					return provider;
				}
				else
				{
					throw (new System.Exception("Does not implemented."));
				}
			}
		}

		/// <summary>
		/// Create an generic provider instance for inheritor of BaseProvider.
		/// </summary>
		/// <param name="userID">user ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="culture">Culture Name</param>
		/// <param name="connStr">Database Connection</param>
		private static T CreateProvider<T, U>(long userID, string ipAddr, string culture, DbConnectionString connStr) where T : class where U : class
		{
			// Order is userID, ipAddr, connStr; the culture is not passed to the constructor, only
			// to the binder.
			object[] args = { userID, ipAddr, connStr };
			// new CultureInfo(culture) throws for an unknown or null culture name before any
			// lookup takes place.
			object obj = Assembly.GetExecutingAssembly().CreateInstance(typeof(U).FullName, true, BindingFlags.CreateInstance, null, args, new CultureInfo(culture), null);

			if (obj == null)
			{
				throw (new System.Exception("Could not create instance."));
			}
			else
			{
				// A null here means the created class does not implement the requested interface.
				T provider = obj as T;
				if (provider != null)
				{
					return provider;
				}
				else
				{
					throw (new System.Exception("Does not implemented."));
				}
			}
		}

        #endregion
    }
}
