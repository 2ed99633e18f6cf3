/*
 * Serves read-only lookups for one caller. Most public methods fetch a single entity, list, count
 * or flag through a provider that ProviderBL builds for the connection held by the instance, or
 * through the static helpers Retrieval, DataRetrieval, MsgBytes and DocHelper. A constructor
 * records the caller's user id and, unless told not to, loads that user's role and domain once.
 * Many methods then gate on that role, and several use the stored user id instead of a parameter.
 * Most methods share one failure pattern: a GARTEVIOException is logged through LoggerManager
 * under an error group and rethrown, while any other exception is wrapped in a new
 * GARTEVIOException with a code and message for that method. No field changes after construction,
 * so the methods can be called in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

using BRIRONIX.BL;
using BRIRONIX.BL.Data;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BL.UT.Doc;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.BL.UT.Val;
using BRIRONIX.BL.UT.Xport;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Log;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Uti;
using BRIRONIX.EA.Exch;
using BRIRONIX.EA.ExtSource;
using BRIRONIX.Log;
using BRIRONIX.Network.IO;
using BRIRONIX.Secure;
using BRIRONIX.Img.Util;
using BRIRONIX.BP.Helper;
using BRIRONIX.BP.IF.Retr;

using log4net;

namespace BRIRONIX.BP.Retr 
{
    using Exception = System.Exception;

    /// <summary>
    /// Role checks take three forms in this class. "_RoleID != 1" admits only role 1. "_RoleID &gt;
    /// 2" admits roles 0, 1 and 2. The per-user form also admits a caller asking about its own id,
    /// or an instance whose user id is 0 or less. When user details are not loaded, _RoleID stays
    /// at its default of 0. Such an instance therefore passes every "&gt; 2" check and fails every
    /// "!= 1" check.
    /// </summary>
    public class ObjRetrieval : IObjRetrieval
    {
        /// <summary>
        /// log4net logger keyed by this type; only GetImageMetaInfo writes to it, for debug
        /// tracing. The local named log in GetGARTEVIOLogVersionInfo is an Assembly variable that
        /// hides this field inside that method.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(ObjRetrieval));

        #region Member Variable
        /// <summary>
        /// Caller's user id, set by every constructor except the internal one, where it stays 0.
        /// Methods that act on "the current user" read it directly, for example shared documents,
        /// the self contact, message images, page counts and broadcast address books. The per-user
        /// role checks also compare it with the requested id.
        /// </summary>
        private long _UserID;               // user id
        /// <summary>
        /// Caller's role, copied from the user record by GetUserDetails. It stays 0 when details
        /// are not loaded, which decides the outcome of every role gate in the class.
        /// </summary>
        private int _RoleID;                // role id
        /// <summary>
        /// Caller's domain, copied from the same user record as the role; it stays 0 whenever the
        /// role does.
        /// </summary>
        private Int64 _DomainID;            // domain id
        /// <summary>
        /// Connection settings passed to every ProviderBL factory and to most static helpers, so
        /// all lookups from one instance use the same settings. The DataRetrieval calls take only
        /// the user id, not this value.
        /// </summary>
        private DbConnectionString _ConnStr; // connection string
        #endregion

        #region Constructor
        /// <summary>
        /// Builds its own connection settings with the argument true, then always attempts to load
        /// the caller's role and domain. A userID of 0 or less skips that load inside
        /// GetUserDetails.
        /// </summary>
        public ObjRetrieval(Int64 userID) 
        {
            _ConnStr = new DbConnectionString(true);
            _UserID = userID;
            GetUserDetails(userID);
        }

        /// <summary>
        /// Same as the one-argument constructor, except that basic=true skips the user lookup. Role
        /// and domain then stay 0, so methods gated on role 1 reject this instance while those
        /// gated on "&gt; 2" accept it.
        /// </summary>
        public ObjRetrieval(Int64 userID, bool basic)
        {
            _ConnStr = new DbConnectionString(true);
            _UserID = userID;
            if (!basic)
            {
                GetUserDetails(userID);
            }
        }

        /// <summary>
        /// Takes connection settings from the caller instead of building new ones. This lets a
        /// caller share one connection setup across instances; basic works as in the constructor
        /// above.
        /// </summary>
        public ObjRetrieval(long userID, bool basic, DbConnectionString connStr)
        {
            _ConnStr = connStr;

            _UserID = userID;
            if (!basic)
            {
                GetUserDetails(userID);
            }
        }

        /// <summary>
        /// Sets only the connection; user id, role and domain all stay 0. Methods that use _UserID
        /// then query with id 0, and methods gated on role 1 reject the call.
        /// </summary>
        internal ObjRetrieval(DbConnectionString connStr)
        {
            _ConnStr = connStr;
        }
        #endregion

        #region Methods
        #region Get Details Of User
        /// <summary>
        /// get user's details
        /// </summary>
        /// <param name="userID">user id</param>
        private void GetUserDetails(Int64 userID)
        {
            // Ids of 0 or below mean "no user". The lookup is skipped and the role and domain keep
            // their defaults of 0.
            if (userID > 0)
            {
                // The role and domain are read once here, so later changes to the stored user are
                // not seen until a new instance is built. The user must exist, because the next
                // two lines read the returned record's members directly.
                User userParam = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetUserByID(userID);
                _RoleID = userParam.RoleID;
                _DomainID = userParam.DomainID;
            }
        }

        #endregion

        #region Config
        /// <summary>
        /// get list of configuration according to type
        /// </summary>
        /// <param name="cfgType">config type</param>
        /// <param name="domainID">domain id</param>
        /// <returns>list of configuration</returns>
        public List<DomainConfig> GetDomainConfigList(DomainConfigType cfgType, Int64 domainID)
        {
            // Starts as an empty list, so a cfgType that no case of the switch below matches
            // returns an empty list rather than null.
            List<DomainConfig> dmnConfigList = new List<DomainConfig>();
            int errCode = 0;
            string errMsg = string.Empty;

            // ServerSetting and DomainPermission require role 1; every other type in the switch is
            // open to any role. The rejection is thrown inside the try, so it reaches the
            // GARTEVIOException handler below and is logged under ErrorGroup.Config before
            // reaching the caller.
            try 
            {
                //checking for valid role
                if (_RoleID != 1 && (cfgType == DomainConfigType.ServerSetting || cfgType == DomainConfigType.DomainPermission))
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                // One domain provider serves whichever branch the switch takes. domainID is passed
                // through as given, so a caller may ask about any domain.
                IDmnRetrieval dmnModel = ProviderBL.CreateDmnRetrProvider(_ConnStr);
                // Each case calls exactly one provider method and replaces the list with its
                // result. Enum values outside these seven cases fall through with the initial
                // empty list.
                switch (cfgType) 
                {
                    case DomainConfigType.ServerSetting:
                        dmnConfigList = dmnModel.GetServerSetting(domainID);
                        errCode = 6000001;
                        errMsg = "Error occurred during retrieving server setting!";
                        break;
                    case DomainConfigType.DomainSetting:
                        dmnConfigList = dmnModel.GetDomainSetting(domainID);
                        errCode = 6000002;
                        errMsg = "Error occurred during retrieving domain setting!";
                        break;
                    case DomainConfigType.DomainPermission:
                        dmnConfigList = dmnModel.GetDomainPermission(domainID);
                        errCode = 6000003;
                        errMsg = "Error occurred during retrieving domain permission!";
                        break;
                    case DomainConfigType.UserPermission:
                        dmnConfigList = dmnModel.GetUserPermission(domainID);
                        errCode = 6000004;
                        errMsg = "Error occurred during retrieving user permission!";
                        break;
                    case DomainConfigType.FaxSetting:
                        dmnConfigList = dmnModel.GetFaxSetting(domainID);
                        errCode = 6000005;
                        errMsg = "Error occurred during retrieving fax setting!";
                        break;
                    case DomainConfigType.SMTPRelay:
                        dmnConfigList = dmnModel.GetSmtpRelay(domainID);
                        errCode = 6000006;
                        errMsg = "Error occurred during retrieving smtp relay setting!";
                        break;
                    case DomainConfigType.DomainCustomRule:
                        dmnConfigList = dmnModel.GetDomainCustomRule(domainID);
                        errCode = 6000007;
                        errMsg = "Error occurred during retrieving domain custom dialing rule!";
                        break;
                }
            }
            catch (GARTEVIOException fex)
            {
                // Project exceptions, including the role rejection above, are logged at Critical
                // level under ErrorGroup.Config and then passed on to the caller.
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.Config, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                // Other exceptions are not logged here; they are wrapped with the code and message
                // held in errCode and errMsg at the moment of failure.
                throw new GARTEVIOException(errCode, errMsg, ex);
            }

            // Returns whatever the chosen provider call produced, or the initial empty list when
            // no case ran.
            return dmnConfigList;
        }

        /// <summary>
        /// get user's config
        /// </summary>
        /// <param name="userID">user id</param>
        /// <returns>list of configuration</returns>
        public List<UserConfig> GetUserConfigList(Int64 userID)
        {
            // Initialised empty so that the variable has a value on every path that reaches the
            // return.
            List<UserConfig> cfgList = new List<UserConfig>();

            // The request is rejected only when all three conditions hold: the role is above 2,
            // the target differs from the caller, and the caller id is positive. For example, role
            // 3 with _UserID 7 may read user 7 but not user 8, role 2 may read any user, and an
            // instance with _UserID 0 passes for every target.
            try 
            {
                //checking for valid role
                if (_RoleID > 2 && _UserID != userID && _UserID > 0)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // Uses GetAllSetting, the same provider call that GetUserPreference uses to build
                // its flags.
                cfgList = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetAllSetting(userID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.Config, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                // Non-project failures are wrapped with the GetUserConfigList code; only project
                // exceptions are logged, under ErrorGroup.Config.
                throw new GARTEVIOException(ErrorCodeRef.GetUserConfigList, "Error occurred during retrieving list of user settings!", ex);
            }

            return cfgList;
        }
        #endregion

        #region Document Store
        /// <summary>
        /// get document store
        /// </summary>
        /// <param name="storageID">store id</param>
        /// <returns>document store</returns>
        public DocStore GetDocStore(int storageID)
        {
            DocStore dsParam = null;

            try 
            {
                // No role check, so any instance can read a store by id. GetMessage depends on
                // this when it resolves a message's storage before building its external image
                // path.
                dsParam = ProviderBL.CreateDocRetrProvider(_ConnStr).GetDocStoreByID(storageID);
            }
            catch (GARTEVIOException fex) 
            {
                // Logged under ErrorGroup.OcrDb, the group this class uses for document store
                // failures.
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.OcrDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDocStore, "Error occurred during retrieving document store!", ex);
            }

            return dsParam;
        }
        #endregion

        #region Email Map
        /// <summary>
        /// get email mapping
        /// </summary>
        /// <param name="emailMapID">mapping id</param>
        /// <returns>email mapping</returns>
        public EmailMap GetEmailMap(int emailMapID)
        {
            EmailMap mapParam = null;

            // Only role 1 may read an email mapping. The rejection is logged under
            // ErrorGroup.MapDb because it is thrown inside the try.
            try 
            {
                //checking for valid role
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                // The mapping comes from the configuration provider, not from a message or user
                // provider.
                mapParam = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetEmailMapByID(emailMapID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MapDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetEmailMap, "Error occurred during retrieving email mapping!", ex);
            }

            return mapParam;
        }
        #endregion

        #region Inbound Route
        /// <summary>
        /// get inbound route
        /// </summary>
        /// <param name="routeID">route id</param>
        /// <returns>inbound route</returns>
        public IBRoute GetIBRoute(int routeID)
        {
            IBRoute ibrParam = null;

            // Inbound routes admit roles 0 to 2, whereas outbound routes and their attempts below
            // admit only role 1.
            try 
            {
                //checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                // The route is fetched by its id alone; the caller's domain plays no part in the
                // lookup.
                ibrParam = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetInboundRouteByID(routeID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.IbrDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetIBRoute, "Error occurred during retrieving inbound route!", ex);
            }

            return ibrParam;
        }
        #endregion

        #region Outbound Route
        /// <summary>
        /// get outbound route
        /// </summary>
        /// <param name="routeID">route id</param>
        /// <returns>outbound route</returns>
        public OBRoute GetOBRoute(int routeID)
        {
            OBRoute obrParam = null;

            // Only role 1 passes. The rejection uses the InvalidAdmin code and is logged under
            // ErrorGroup.ObrDb.
            try 
            {
                //checking for valid role
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                obrParam = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetOutboundRouteByID(routeID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.ObrDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetOBRoute, "Error occurred during retrieving outbound route!", ex);
            }

            return obrParam;
        }

        /// <summary>
        /// get alternative outbound route
        /// </summary>
        /// <param name="attemptID">attempt id</param>
        /// <returns>alternative outbound route</returns>
        public OBRouteAttempt GetOBRouteAttempt(int attemptID)
        {
            OBRouteAttempt obrAttParam = null;

            try 
            {
                //checking for valid role
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                // Looks up a single attempt by its own id; the parent outbound route is not needed
                // or checked.
                obrAttParam = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetOutboundRouteAttemptByID(attemptID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.ObrAttemptDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetOBRouteAttempt, "Error occurred during retrieving alternative outbound route!", ex);
            }

            return obrAttParam;
        }
        #endregion

        #region Printer
        /// <summary>
        /// get network printer
        /// </summary>
        /// <param name="printerID">printer id</param>
        /// <returns>network printer</returns>
        public Printer GetPrinter(int printerID)
        {
            Printer printerParam = null;

            try 
            {
                //checking for valid role
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                // Printer records come from the configuration provider by id. Only role 1 reaches
                // this line.
                printerParam = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetPrinterByID(printerID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.PrinterDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetPrinter, "Error occurred during retrieving network printer!", ex);
            }

            return printerParam;
        }
        #endregion

        #region Black List Publication
        /// <summary>
        /// get black list publication
        /// </summary>
        /// <param name="blPubID">publication id</param>
        /// <returns>black list publication</returns>
        public BlackListPub GetBLPub(long blPubID)
        {
            BlackListPub blPubParam = null;

            try 
            {
                //checking for valid role
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                // Publication header only; its entries are fetched separately by GetBLEntryList,
                // and subscriber domains by GetDomainListSubsByBLPub.
                blPubParam = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetBLPubByID(blPubID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.BlPubDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetBLPub, "Error occurred during retrieving black list publication!", ex);
            }

            return blPubParam;
        }

        /// <summary>
        /// get list of black list entry
        /// </summary>
        /// <param name="blPubID">publication id</param>
        /// <returns>list of black list entry</returns>
        public List<BlackListEntry> GetBLEntryList(long blPubID)
        {
            // Empty list by default, so the variable has a value on every path that returns.
            List<BlackListEntry> blEntryList = new List<BlackListEntry>();

            try 
            {
                //checking for valid role
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                // Entries are selected by the publication id, not by their own ids, so one call
                // returns every entry of that publication.
                blEntryList = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetBLEntryListByBLPub(blPubID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.BlEntryDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetBLEntryList, "Error occurred during retrieving list of black list entry!", ex);
            }

            return blEntryList;
        }
        #endregion

        #region External Profile
        /// <summary>
        /// get domain's external profile
        /// </summary>
        /// <param name="domainID">domain id</param>
        /// <returns>external profile</returns>
        public ExtProfile GetExtProfile(Int64 domainID)
        {
            ExtProfile extParam = null;

            try 
            {
                // checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // Although the provider method is named for an id, it receives the domain id, so
                // the profile returned is the one attached to that domain.
                extParam = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetExtProfileByID(domainID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.ExtProdileDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetExtProfile, "Error occurred during retrieving directory sync profile!", ex);
            }

            return extParam;
        }
        #endregion

        #region Tracking Config
        /// <summary>
        /// get tracking configuration
        /// </summary>
        /// <param name="trackCfgID">tracking configuration id</param>
        /// <returns>tracking config</returns>
        public TrackCfg GetTrackConfig(long trackCfgID)
        {
            TrackCfg trackCfgParam = null;

            try 
            {
                //checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // Roles 0 to 2 may read tracking configuration, dictionaries and dictionary
                // entries; the three methods differ only in the provider call and in the error
                // group.
                trackCfgParam = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetConfigByID(trackCfgID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.TrackConfigDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTrackConfig, "Error occurred during retrieving tracking config!", ex);
            }

            return trackCfgParam;
        }

        /// <summary>
        /// get tracking dictionary
        /// </summary>
        /// <param name="trackDictID">tracking dictionary id</param>
        /// <returns>tracking dictionary</returns>
        public TrackDict GetTrackDictionary(int trackDictID)
        {
            TrackDict trDictParam = null;

            try 
            {
                //checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // Fetches the dictionary record by its id; entries are read one at a time through
                // GetTrackDictionaryEntry.
                trDictParam = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetDictByID(trackDictID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.TrackDictDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTrackDictionary, "Error occurred during retrieving track dictionary!", ex);
            }

            return trDictParam;
        }

        /// <summary>
        /// get entry of tracking dictionary
        /// </summary>
        /// <param name="dictValueID">tracking dicitonary entry</param>
        /// <returns>tracking dictionary entry</returns>
        public TrackDictValue GetTrackDictionaryEntry(int dictValueID)
        {
            TrackDictValue trDictValParam = null;

            try 
            {
                //checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // Reads a single dictionary value by its own id, not by its dictionary.
                trDictValParam = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetDictValue(dictValueID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.TrackValDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTrackDictionaryEntry, "Error occurred during retrieving track dictionary entry!", ex);
            }

            return trDictValParam;
        }
        #endregion

        #region Black List Publication Subscribed Domain
        /// <summary>
        /// get black list publication subscriber domains
        /// </summary>
        /// <param name="blpID">black list publication id</param>
        /// <returns>domains list</returns>
        public List<string> GetDomainListSubsByBLPub(long blpID)
        {
            // No role check and no try/catch, so any exception from the provider reaches the
            // caller unwrapped and is not logged here.
            return ProviderBL.CreateCfgRetrProvider(_ConnStr).GetDomainListSubsByBLPub(blpID);
        }
        #endregion

        #region Domain
        /// <summary>
        /// get domain
        /// </summary>
        /// <param name="domainID">domain id</param>
        /// <returns>domain</returns>
        public Domain GetDomain(Int64 domainID)
        {
            Domain dmnParam = null;

            try 
            {
                //checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // The same provider instance is reused for the domain and both summaries, so all
                // three reads go through one provider object.
                IDmnRetrieval dmnModel = ProviderBL.CreateDmnRetrProvider(_ConnStr);
                dmnParam = dmnModel.GetDomainByID(domainID);
                // Summaries are loaded only when the domain exists; a missing domain returns null
                // without an error.
                if (dmnParam != null)
                {
                    // The first summary covers the domain itself; the second, loaded below, is the
                    // one that includes child domains.
                    dmnParam.Summary = dmnModel.GetDomainSummary(domainID);
                    if (dmnParam.Summary == null)
                    {
                        // A null summary is replaced by an empty object so that callers can read
                        // Summary without a null check.
                        dmnParam.Summary = new DomainSummary();
                    }
                    dmnParam.SummaryInclChild = dmnModel.GetDomainSummaryInclChild(domainID);
                    if (dmnParam.SummaryInclChild == null)
                    {
                        // Same replacement for the child-inclusive summary. After this block, a
                        // non-null domain always has both summary properties set.
                        dmnParam.SummaryInclChild = new DomainSummaryInclChild();
                    }
                }
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.Domain, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDomain, "Error occurred during retrieving domain!", ex);
            }

            return dmnParam;
        }
        #endregion

        #region User Group
        /// <summary>
        /// get user group
        /// </summary>
        /// <param name="usrGrpID">user group id</param>
        /// <returns>user group</returns>
        public User GetUserGroup(Int64 usrGrpID)
        {
            User usrGrpParam = null;

            try 
            {
                //checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                IUsrRetrieval usrModel = ProviderBL.CreateUsrRetrProvider(_ConnStr);
                // Groups are read as User records; the group id is looked up with GetUserGrpByID.
                usrGrpParam = usrModel.GetUserGrpByID(usrGrpID);
                if (usrGrpParam == null)
                {
                    // A missing group becomes a UserGrpNotFound error instead of a null return.
                    // The handler below logs it under ErrorGroup.Group before rethrowing.
                    throw new GARTEVIOException(ErrorCodeRef.UserGrpNotFound, "User group not found!");
                }

                // Membership is stored on the returned User through GroupEntryList, so one object
                // carries both the group and its members.
                List<UserGroupEntry> groupEntryList = usrModel.GetUserListByGroup(usrGrpID);
                usrGrpParam.GroupEntryList = groupEntryList;
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.Group, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUserGroup, "Error occurred during retrieving user group!", ex);
            }

            return usrGrpParam;
        }
        #endregion

        #region Template
        /// <summary>
        /// get delivery template
        /// </summary>
        /// <param name="templateID">template id</param>
        /// <returns>delivery template</returns>
        public Template GetTemplate(long templateID)
        {
            Template tempParam = null;

            try 
            {
                //checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // The second argument, true, is passed unchanged to GetTemplateByID; roles 0 to 2
                // may read templates.
                tempParam = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetTemplateByID(templateID, true);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.TempDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTemplate, "Error occurred during retrieving delivery template!", ex);
            }

            return tempParam;
        }
        #endregion

        #region User
        /// <summary>
        /// get user
        /// </summary>
        /// <param name="userID">user id</param>
        /// <returns>user</returns>
        public User GetUser(Int64 userID)
        {
            User usrParam = null;

            // Uses the per-user gate: role 3 and above may read only their own record, unless the
            // instance has no positive user id.
            try 
            {
                //checking for valid role
                if (_RoleID > 2 && _UserID != userID && _UserID > 0)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // Both the user and the address-book providers are created up front, because a
                // user's contact and addresses come from the address-book side.
                IUsrRetrieval usrModel = ProviderBL.CreateUsrRetrProvider(_ConnStr);

                IABRetrieval abModel = ProviderBL.CreateABRetrProvider(_ConnStr);

                usrParam = usrModel.GetUserByID(userID);
                // A missing user returns null with no error; the contact and group data are filled
                // only for an existing record.
                if (usrParam != null)
                {
                    usrParam.UserContact = abModel.GetSelfContactByUser(userID);

                    // The branch depends on the record's UserType. USER records get their self
                    // contact and its address list; any other type is treated as a group.
                    if (usrParam.UserType == (int)UserGroupType.USER)
                    {
                        usrParam.UserContact = abModel.GetSelfContactByUser(userID);
                        // Addresses are looked up by the contact's ContactID, so the contact must
                        // be found before this line runs.
                        usrParam.UserContact.AddressList = abModel.GetAddrListByContact(usrParam.UserContact.ContactID);

                    }
                    else
                    {
                        // For non-USER records, the same id is passed as a group id and only
                        // active members are attached. This differs from GetUserGroup, which
                        // attaches all members through GetUserListByGroup.
                        usrParam.GroupEntryList = usrModel.GetActiveUserListByGroup(userID);
                    }
                }
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.User, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUser, "Error occurred during retrieving user!", ex);
            }

            return usrParam;
        }

        /// <summary>
        /// get list of active users base on domain and user group
        /// </summary>
        /// <param name="domainID">domain id</param>
        /// <param name="usrGrpID">user group id</param>
        /// <returns>list of active users</returns>
        public List<User> GetActiveUserListByDmnNotInGrp(Int64 domainID, Int64 usrGrpID)
        {
            List<User> usrList = new List<User>();

            try 
            {
                //checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                IUsrRetrieval usrModel = ProviderBL.CreateUsrRetrProvider(_ConnStr);

                // A usrGrpID of 0 means there is no group to exclude, so every active user in the
                // domain is returned. For example, (domain 5, group 0) lists all active users of
                // domain 5, while (domain 5, group 9) lists the active users of domain 5 who are
                // not in group 9.
                if (usrGrpID == 0)
                {
                    usrList = usrModel.GetActiveUserListByDomain(domainID);
                }
                else
                {
                    usrList = usrModel.GetActiveUserListByDomainNotInGrp(domainID, usrGrpID);
                }
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.User, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetActiveUserList, "Error occurred during retrieving list of active users!", ex);
            }

            return usrList;
        }
        #endregion
        
        #region Domain Document Folder
        /// <summary>
        /// get domain's document folder
        /// </summary>
        /// <param name="folderID">folder id</param>
        /// <returns>domain's document folder</returns>
        public Folder GetDmnDocFolder(int folderID)
        {
            Folder folderParam = null;

            try 
            {
                //checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // Roles 0 to 2 may read a domain folder; failures are logged under
                // ErrorGroup.DmnDocFolderDb.
                folderParam = ProviderBL.CreateDocRetrProvider(_ConnStr).GetDmnDocFolder(folderID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.DmnDocFolderDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDmnDocFolder, "Error occurred during retrieving domain's document folder", ex);
            }

            return folderParam;
        }
        #endregion

        #region Fax Agent
        /// <summary>
        /// get fax agent by id
        /// </summary>
        /// <param name="agentID">fax agent id</param>
        /// <returns>fax agent</returns>
        public FaxAgent GetFaxAgentByID(int agentID)
        {
            FaxAgent faxAgentParam = null;

            try
            {
                //checking for valid role
                if (_RoleID != 1)
                {
                    // This role-1 gate reports the NonAdminRole code, while the channel and
                    // dialing-rule gates below report InvalidAdmin for the same condition.
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // The agent record is read from the fax provider by id alone.
                faxAgentParam = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetAgentByID(agentID);
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.FaxAgentDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetFaxAgentByID, "Error occurred during retrieving fax agent!", ex);
            }

            return faxAgentParam;
        }
        #endregion

        #region Fax Channel

        /// <summary>
        /// get fax channel by id
        /// </summary>
        /// <param name="channelID">fax channel id</param>
        /// <returns>fax channel</returns>
        public FaxChannel GetChannelByID(int channelID)
        {
            FaxChannel faxChnlParam = null;

            try
            {
                //checking for valid role
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                // Only role 1 may read a channel record; failures are logged under
                // ErrorGroup.ChannelDb.
                faxChnlParam = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetChannelByID(channelID);
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.ChannelDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetChannelByID, "Error occurred during retrieving fax channel!", ex);
            }

            return faxChnlParam;
        }

        #endregion

        #region Dialing Rule

        /// <summary>
        /// get fax agent's dialing rule
        /// </summary>
        /// <param name="agentID">fax agent id</param>
        /// <returns>fax agent's dialing rule</returns>
        public DialingRule GetDialingRuleByAgent(int agentID)
        {
            DialingRule faxDlRuleParam = null;

            try
            {
                //checking for valid role
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                // The dialing rule is keyed by the fax agent, so callers pass the agent id, not a
                // rule id.
                faxDlRuleParam = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetDialingRule(agentID);
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.DialingRuleDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDialingRuleByAgent, "Error occurred during retrieving agent's dialing rule!", ex);
            }

            return faxDlRuleParam;
        }
        #endregion

        #region unlisenced port

        /// <summary>
        /// retrieve total count of unlicensed port
        /// </summary>
        /// <param name="agentID">fax agent id to retrieve</param>
        /// <returns>total count of unlicensed port</returns>
        public int GetUnlicensedPortCount(int agentID)
        {
            int count = 0;
            try
            {
                //Only admin role is allowed
                if (_RoleID != 1)
                {
                    // The error code here is a literal rather than an ErrorCodeRef member;
                    // GetTotalLicensedPort uses the same literal code and message.
                    throw new GARTEVIOException(2000001, "Invalid admin role!");
                }

                // Reads the license code stored for the agent; DataRetrieval then supplies the
                // agent's licensed-port data sources for the caller.
                string licCode = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetLicCodeByAgent(agentID);

                //Get existed source dictionary
                IDictionary ds = DataRetrieval.GetAgentDataSources(_UserID, RetrieveTypes.LicensedPorts, agentID);

                var decLicCode = int.TryParse(licCode, out count);
                if (decLicCode)
                {
                    count -= ds.Count;
                }
            }
            catch (GARTEVIOException fex)
            {
                // Port count failures are logged under ErrorGroup.ChannelDb, the same group the
                // channel lookup uses.
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.ChannelDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                // Other exceptions are wrapped with a literal code that is specific to this
                // method.
                throw new GARTEVIOException(6000029, "Error occurred during retrieving total count of unlicensend ports!", ex);
            }

            return count;
        }

        /// <summary>
        /// retrieve total count of licensed port
        /// </summary>
        /// <param name="agentID">fax agent id to retrieve</param>
        /// <returns>total count of licensed port</returns>
        public int GetTotalLicensedPort(int agentID)
        {
            int count = 0;
            try
            {
                //Only admin role is allowed
                if (_RoleID != 1)
                {
                    // Only role 1 may read the licensed port total; the check matches
                    // GetUnlicensedPortCount.
                    throw new GARTEVIOException(2000001, "Invalid admin role!");
                }

                string licCode = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetLicCodeByAgent(agentID);
                // A null, empty or whitespace code skips decryption entirely, leaving count at 0.
                if (!string.IsNullOrWhiteSpace(licCode))
                {
                    // The stored code is decrypted with UserHelper.LicKey and the result parsed as
                    // an integer. If the decrypted text is not an integer, TryParse sets count to
                    // 0, so the method returns 0 instead of throwing. For example, a code that
                    // decrypts to "8" yields 8.
                    int.TryParse(InfoSecure.GARTEVIODecrypt(licCode, UserHelper.LicKey), out count);
                }
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.ChannelDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                throw new GARTEVIOException(6000030, "Error occurred during retrieving total count of licensed ports!", ex);
            }

            return count;
        }
        #endregion

        #region Fax Agent Group
        /// <summary>
        /// get list of agent group
        /// </summary>
        /// <param name="agentID">agent id</param>
        /// <returns>agent group list</returns>
        public List<FaxAgentGroup> GetAgentGroupList(Int32 agentID)
        {
            List<FaxAgentGroup> agentGrpList = new List<FaxAgentGroup>();

            try
            {
                // No role check: any instance may list an agent's groups. A project failure is
                // logged under ErrorGroup.ProcUnitGrpDb.
                agentGrpList = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetFaxAgentGroup(agentID);

            }
            catch (GARTEVIOException fex)
            {
                
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.ProcUnitGrpDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetAgentGroup, "Error occurred during retrieving agent group!", ex);
            }

            return agentGrpList;
        }
        #endregion

        #region Delegation Profile

        /// <summary>
        /// get delegation profile
        /// </summary>
        /// <param name="profileID">profile id</param>
        /// <returns>delegation profile</returns>
        public DelgProfile GetDelgProfile(int profileID)
        {
            DelgProfile delgParam = null;

            try 
            {
                // No role check; GetUserPreference calls the same provider method to apply a
                // profile's flags when acting for a delegator.
                delgParam = ProviderBL.CreateDelgRetrProvider(_ConnStr).GetProfileByID(profileID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.DelgProfileDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDelgProfile, "Error occurred during retrieving delegation profile!", ex);
            }

            return delgParam;
        }
        #endregion

        #region log

        /// <summary>
        /// get previous/current/next action log
        /// </summary>
        /// <param name="logID">log id</param>
        /// <param name="logPosition">log position</param>
        /// <returns>action log</returns>
        public ActionLog GetActionLog(long logID, LogPosition logPosition)
        {
            ActionLog actionParam = null;
            try
            {
                //checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // One log provider serves all three positions. The position picks which of its
                // three methods runs against logID.
                ILogRetrieval logModel = ProviderBL.CreateLogRetrProvider(_ConnStr);
                // Previous and Next read the neighbouring entry relative to logID, and Current
                // reads logID itself. Any other LogPosition value throws LogInvalidPos, and that
                // error is logged under ErrorGroup.None.
                switch (logPosition)
                {
                    case LogPosition.Previous:
                        actionParam = logModel.GetPrevAction(logID);
                        break;
                    case LogPosition.Current:
                        actionParam = logModel.GetActionByID(logID);
                        break;
                    case LogPosition.Next:
                        actionParam = logModel.GetNextAction(logID);
                        break;
                    default:
                        throw new GARTEVIOException(ErrorCodeRef.LogInvalidPos, "Invalid log position!");
                }
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.None, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetActionLog, "Error occurred during retrieving action log!", ex);
            }

            return actionParam;
        }

        /// <summary>
        /// get previous/current/next error log
        /// </summary>
        /// <param name="logID">log id</param>
        /// <param name="logPosition">log position</param>
        /// <returns>error log</returns>
        public ErrorLog GetErrorLog(long logID, LogPosition logPosition)
        {
            ErrorLog errorParam = null;
            try
            {
                //checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                ILogRetrieval logModel = ProviderBL.CreateLogRetrProvider(_ConnStr);
                // Same position handling as GetActionLog, but against the error log tables.
                switch (logPosition)
                {
                    case LogPosition.Previous:
                        errorParam = logModel.GetPrevError(logID);
                        break;
                    case LogPosition.Current:
                        errorParam = logModel.GetErrorByID(logID);
                        break;
                    case LogPosition.Next:
                        errorParam = logModel.GetNextError(logID);
                        break;
                    default:
                        throw new GARTEVIOException(ErrorCodeRef.LogInvalidPos, "Invalid log position!");
                }
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.None, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetErrorLog, "Error occurred during retrieving error log!", ex);
            }

            return errorParam;
        }
        #endregion
        
        #region Purge Profile

        /// <summary>
        /// get purge profile
        /// </summary>
        /// <param name="domainID">domain id</param>
        /// <returns>purge profile</returns>
        public PurgeProfile GetPurgeProfile(Int64 domainID)
        {
            PurgeProfile purgeParam = null;

            try 
            {
                //checking for valid role
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // The purge profile is fetched by domain id, as with the external profile; roles 0
                // to 2 may read it.
                purgeParam = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetPurgeProfileByID(domainID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.PurgeProfileDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetPurgeProfile, "Error occurred during retrieving purge profile!", ex);
            }

            return purgeParam;
        }
        #endregion

        #region System Serial
        /// <summary>
        /// get system serial
        /// </summary>
        /// <returns>system serial</returns>
        public SysSerial GetSystemSerial()
        {
            ICfgRetrieval cfgModel = ProviderBL.CreateCfgRetrProvider(_ConnStr);
            SysSerial retVal = cfgModel.GetSystemInfo();

            try
            {
                // When the system info is missing, null is returned and no module data is loaded.
                if (retVal != null)
                {
                    // The module list replaces whatever ModuleList the system info carried, so the
                    // returned object always reflects GetModuleStatus.
                    retVal.ModuleList = cfgModel.GetModuleStatus();
                    foreach (License lic in retVal.ModuleList)
                    {
                        // Each module's Code is decrypted in place with UserHelper.LicKey. Callers
                        // therefore receive decrypted codes, and a failing decryption aborts the
                        // whole call with code 6000034.
                        lic.Code = InfoSecure.GARTEVIODecrypt(lic.Code, UserHelper.LicKey);
                    }
                }
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.SysSerialDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                throw new GARTEVIOException(6000034, "Error occurred during retrieving system serial!", ex);
            }

            return retVal;
        }
        #endregion

        #region Database Version
        /// <summary>
        /// get database version
        /// </summary>
        /// <returns>database version</returns>
        public string GetDbVersion()
        {
            // No try/catch: any exception from the provider reaches the caller unwrapped and is
            // not logged.
            return ProviderBL.CreateCfgRetrProvider(_ConnStr).GetDbVersion();
        }
        #endregion

        #region GARTEVIO Assemblies Name and Version
        public string GetFXCBLVersionInfo()
        {
            // Assembly.GetAssembly returns the assembly that defines the given type; the value
            // reported is that assembly's version from its name. The other assembly-based version
            // methods below follow the same pattern with a different anchor type.
            Assembly bl =  Assembly.GetAssembly(typeof(BRIRONIX.BL.BaseBL));
            return bl.GetName().Version.ToString();
        }

        public string GetFXCBPVersionInfo()
        {
            // BaseManager anchors the version lookup for the assembly that defines it.
            Assembly bp = Assembly.GetAssembly(typeof(BaseManager));
            return bp.GetName().Version.ToString();
        }

        public string GetGARTEVIOLicVersionInfo()
        {
            return "";
        }

        public string GetGARTEVIOUtilityVersionInfo()
        {
            // The Email type anchors the lookup for the utility assembly.
            Assembly utility = Assembly.GetAssembly(typeof(Email));
            return utility.GetName().Version.ToString();
        }

        public string GetFXCDLVersionInfo()
        {
            // This version comes from the configuration provider rather than from assembly
            // metadata, as does the one in the next method.
            return ProviderBL.CreateCfgRetrProvider(_ConnStr).GetFXCDLVersionInfo();
        }

        public string GetFXCDLLibVersionInfo()
        {
            return ProviderBL.CreateCfgRetrProvider(_ConnStr).GetFXCDLLibVersionInfo();
        }

        public string GetGARTEVIODocFactoryVersionInfo()
        {
            return "";
        }
        public string GetFXCEAExtSrcVersionInfo()
        {
            // The Exchange web service type anchors the external source assembly version.
            Assembly extSrc = Assembly.GetAssembly(typeof(BRIRONIX.EA.ExtSource.Exch._2010.ExchWS));
            return extSrc.GetName().Version.ToString();
        }

        public string GetFXCEALDAPVersionInfo()
        {
            // The AD connection type anchors the LDAP assembly version.
            Assembly ldap = Assembly.GetAssembly(typeof(BRIRONIX.EA.LDAP.ADConnection));
            return ldap.GetName().Version.ToString();
        }

        public string GetGARTEVIOEntityVersionInfo()
        {
            // UserConfig anchors the entity assembly version.
            Assembly entity = Assembly.GetAssembly(typeof(BRIRONIX.Entity.Cfg.UserConfig));
            return entity.GetName().Version.ToString();
        }

        public string GetGARTEVIOExceptionVersionInfo()
        {
            // The local named ex holds an Assembly, not an exception.
            Assembly ex = Assembly.GetAssembly(typeof(BRIRONIX.GARTEVIOException));
            return ex.GetName().Version.ToString();
        }

        public string GetGARTEVIOImgVersionInfo()
        {
            Assembly img = Assembly.GetAssembly(typeof(BRIRONIX.Img.Util.ImgConvert));
            return img.GetName().Version.ToString();
        }

        public string GetGARTEVIOLogVersionInfo()
        {
            // This local log hides the class's logger field inside this method.
            Assembly log = Assembly.GetAssembly(typeof(BRIRONIX.Log.LoggerManager));
            return log.GetName().Version.ToString();
        }

        public string GetGARTEVIONetworkVersionInfo()
        {
            Assembly network = Assembly.GetAssembly(typeof(BRIRONIX.Network.IO.FileManager));
            return network.GetName().Version.ToString();
        }

        public string GetGARTEVIOSecureVersionInfo()
        {
            Assembly secure = Assembly.GetAssembly(typeof(BRIRONIX.Secure.InfoSecure));
            return secure.GetName().Version.ToString();
        }

        #endregion
        
        #region User
        /// <summary>
        /// get contact that associated with user
        /// </summary>
        /// <returns>user contact</returns>
        public Contact GetUserContact()
        {
            Contact contParam = null;

            try 
            {
                IABRetrieval abModel = ProviderBL.CreateABRetrProvider(_ConnStr);
                // The self contact belongs to the caller held in _UserID, not to a passed id.
                contParam = abModel.GetSelfContactByUser(_UserID);
                // The address list is attached from a second query keyed by the contact's id, so
                // both reads must succeed for a result to be returned.
                contParam.AddressList = abModel.GetAddrListByContact(contParam.ContactID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.ContactDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUserContact, "Error occurred during retrieving user profile!", ex);
            }

            return contParam;
        }
        #endregion

        #region Address
        /// <summary>
        /// get address
        /// </summary>
        /// <param name="addrID">address id</param>
        /// <returns>address</returns>
        public ContactAddress GetAddress(long addrID)
        {
            ContactAddress addrParam = null;

            try 
            {
                // No role check; the address is looked up by its own id.
                addrParam = ProviderBL.CreateABRetrProvider(_ConnStr).GetAddressByID(addrID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.AddressDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetAddress, "Error occurred during retrieving address!", ex);
            }

            return addrParam;
        }
        #endregion

        #region Domain Address Book
        /// <summary>
        /// get domain address book
        /// </summary>
        /// <param name="addrBookID">address book id</param>
        /// <returns>address book</returns>
        public AddrBook GetDomainAddrBook(int addrBookID)
        {
            AddrBook addrBParam = null;
            try
            {
                addrBParam = ProviderBL.CreateABRetrProvider(_ConnStr).GetDomainAddrBookByID(addrBookID);
                // Only external address books whose ConnectionType is above the ODBC value have
                // their connection string split into separate fields; other books are returned as
                // stored.
                if (addrBParam.ConnectionType > (int)BRIRONIX.BL.IF.AddressBookRef.ODBC && addrBParam.IsAddrBookExt)
                {
                    // ExchConnStrParser takes the stored connection string apart, and the six
                    // fields below are copied from it. The login password is therefore included in
                    // the returned object.
                    ExchConnStrParser parser = new ExchConnStrParser(addrBParam.ConnectionString);

                    addrBParam.ServerAddress = parser.ServerAddr;
                    addrBParam.LoginDomain = parser.Domain;
                    addrBParam.LoginUserID = parser.UserName;
                    addrBParam.LoginPassword = parser.Password;
                    addrBParam.FBAEnabled = parser.FormBasedAuth;
                    addrBParam.PublicAddressBook = parser.PublicAddrBook;
                }
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.DomainAddrBookDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDomainAddrBook, "Error occurred during retrieving domain address book!", ex);
            }

            return addrBParam;
        }
        #endregion

        #region Configuration Value
        /// <summary>
        /// get config value
        /// </summary>
        /// <param name="id">id for config</param>
        /// <param name="configID">config id</param>
        /// <returns>config value</returns>
        public string GetConfigValue(Int64 id, string configID) 
        {
            string retVal = string.Empty;

            try 
            {
                // Delegates to Retrieval with this instance's connection; GetABEditMinReqUserRole
                // calls through here, so it inherits this method's wrapping.
                retVal = Retrieval.GetConfigValue(id, configID, _ConnStr);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.Config, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetConfigValue, "Error occurred during retrieving config value!", ex);
            }

            return retVal;
        }
        #endregion

        #region Username
        /// <summary>
        /// get username of user
        /// </summary>
        /// <param name="userID">user id</param>
        /// <returns>username</returns>
        public string GetUserName(Int64 userID)
        {
            string retVal = string.Empty;

            try 
            {
                // The provider returns the username and domain as a single string.
                retVal = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetUserNameAndDomain(userID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.User, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUserName, "Error occurred during retrieving username!", ex);
            }

            return retVal;
        } 
        #endregion

        /// <summary>
        /// get user's permission base on number range
        /// </summary>
        /// <param name="userID">user id</param>
        /// <param name="configID">number range</param>
        /// <returns>user's permission</returns>
        public bool GetUserPermission(long userID, string configID)
        {
            try
            {
                // Returns straight from the try, so no local is needed. Project failures are
                // logged under ErrorGroup.DelgProfileDb.
                return Retrieval.GetUserPermission(userID, configID, _ConnStr);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.DelgProfileDb, ErrorLevel.Critical);
                throw fex; 
            }
            catch (Exception ex) 
            { 
                throw new GARTEVIOException(ErrorCodeRef.GetUserPermission, "Error occurred during retrieving user permission!", ex); 
            }
        }

        /// <summary>
        /// get user display
        /// (user name < domain >)
        /// </summary>
        /// <param name="userID">user id</param>
        /// <returns>username</returns>
        public string GetUserDisplay(long userID)
        {
            try
            {
                // Returns the provider's display string as-is; failures are logged under the same
                // DelgProfileDb group as GetUserPermission.
                return ProviderBL.CreateUsrRetrProvider(_ConnStr).GetUserDisplayByID(userID);
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.DelgProfileDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUserDisplay, "Error occurred during retrieving user's display.", ex);
            }
        }

        #region Message
        /// <summary>
        /// get message
        /// </summary>
        /// <param name="msgID">message id</param>
        /// <param name="getDetails">is get details</param>
        /// <returns>message</returns>
        public MsgDetails GetMessage(long msgID, bool getDetails)
        {
            MsgDetails msgParam = null;

            try 
            {
                // getDetails=true delegates the whole load to Retrieval.GetMessageByID. Otherwise
                // only summary info is read, and an external image path may be added to it.
                if (getDetails)
                {
                    msgParam = Retrieval.GetMessageByID(msgID, _ConnStr);
                }
                else
                {
                    // Summary info comes from the message provider. The code below requires a
                    // non-null result, since it reads StorageID directly.
                    msgParam = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetMessageInfoByID(msgID);

                    // A StorageID of 0 or less means no store is linked, so ExtImagePath is left
                    // unset.
                    if (msgParam.StorageID > 0)
                    {
                        // The store record is fetched through GetDocStore, which has no role
                        // check. It is combined with the message's ImagePath to build the extended
                        // file path.
                        Storage storeParam = new Storage(GetDocStore(msgParam.StorageID), msgParam.ImagePath, true);

                        // The extended path is encrypted before it is returned. GetPDImage and
                        // GetImageMetaInfo decrypt such paths with DocHelper.DecryptExtFilePath.
                        msgParam.ExtImagePath = DocHelper.EncryptExtFilePath(storeParam.ExtendedFilePath);
                    }
                }
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgSummary, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetMessage, "Error occurred during retrieving message!", ex);
            }

            return msgParam;
        }
        #endregion

        #region Transaction
        /// <summary>
        /// get transaction details
        /// </summary>
        /// <param name="xsactID">transaction id</param>
        /// <returns>transaction details</returns>
        public XsactDetails GetTransactDetails(long xsactID)
        {
            XsactDetails xsactDetailsParam = null;

            try 
            {
                // Transaction details are read by id with no role or ownership check in this
                // method.
                xsactDetailsParam = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetXsactDetailsByID(xsactID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.XsactDetailsDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTransactDetails, "Error occurred during retrieving transaction details!", ex);
            }

            return xsactDetailsParam;
        }

        /// <summary>
        /// get transmission details
        /// </summary>
        /// <param name="xmitID">transmission id</param>
        /// <param name="addrTypeID">address type id</param>
        /// <returns>transmission details</returns>
        public XmitDetails GetTransmitDetails(long xmitID, int addrTypeID)
        {
            XmitDetails xmitDetailsParam = null;

            try 
            {
                // addrTypeID is passed with the id, so the same transmission id can yield
                // different details depending on the address type.
                xmitDetailsParam = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetXmitDetailsByID(xmitID, addrTypeID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.XmitDetailsDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTransmitDetails, "Error occurred during retrieving transmission details!", ex);
            }

            return xmitDetailsParam;
        }

        /// <summary>
        /// get list of transaction
        /// </summary>
        /// <param name="msgID">message id</param>
        /// <returns>list of transaction</returns>
        public List<XsactDetails> GetTransactDetailsList(long msgID)
        {
            List<XsactDetails> xsactDetailsList = new List<XsactDetails>();

            try 
            {
                // Lists every transaction recorded for a message.
                xsactDetailsList = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetXsactListByMsg(msgID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.XsactDetailsDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTransactDetailsList, "Error occurred during retrieving list of transactions!", ex);
            }

            return xsactDetailsList;
        }
        #endregion

        #region Approval
        /// <summary>
        /// get approval
        /// </summary>
        /// <param name="approvalReqID">approval request id</param>
        /// <returns>approval</returns>
        public Approval GetApproval(long approvalReqID) 
        {
            Approval apvlParam = null;

            try 
            {
                // Reads the approval request by id; failures are logged under
                // ErrorGroup.ApprovalDb.
                apvlParam = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetApprovalByID(approvalReqID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.ApprovalDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetApproval, "Error occurred during retrieving approval!", ex);
            }

            return apvlParam;
        }
        #endregion

        #region Track Record
        /// <summary>
        /// get list of track record
        /// </summary>
        /// <param name="msgID">message id</param>
        /// <returns>list of track record</returns>
        public List<TrackRec> GetTrackRecList(long msgID)
        {
            List<TrackRec> trackRecList = new List<TrackRec>();

            try 
            {
                // A positive msgID lists the message's tracking records. A msgID of 0 or less
                // switches source, and the configuration provider then returns the caller's
                // tracking configurations instead. For example, GetTrackRecList(0) uses _UserID,
                // not a message.
                if (msgID > 0)
                {
                    trackRecList = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetTrackRecListByMsg(msgID);
                }
                else
                {
                    trackRecList = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetConfigListByUser(_UserID);
                }
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.TrackRecDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTrackRecList, "Error occurred during retrieving list of tracking records!", ex);
            }

            return trackRecList;
        }

        /// <summary>
        /// get track record
        /// </summary>
        /// <param name="trackRecID">tracking record id</param>
        /// <returns>tracking record</returns>
        public TrackRec GetTrackRec(long trackRecID)
        {
            TrackRec trackRecParam = null;

            try 
            {
                // Single tracking record by id, from the message provider.
                trackRecParam = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetTrackRecByID(trackRecID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.TrackRecDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTrackRec, "Error occurred during retrieving tracking record!", ex);
            }

            return trackRecParam;
        }
        #endregion

        #region User Preference
        /// <summary>
        /// get user preference
        /// </summary>
        /// <param name="delegatorID">delegator id</param>
        /// <param name="profileID">profile id</param>
        /// <returns>user preference</returns>
        public UserPreference GetUserPreference(long delegatorID, int profileID)
        {
            UserPreference userPrefParam = null;

            try 
            {
                IUsrRetrieval usrModel = ProviderBL.CreateUsrRetrProvider(_ConnStr);

                // Every lookup here targets the delegator when delegatorID is positive, and
                // otherwise the caller, so a delegate sees the delegator's settings.
                List<UserConfig> usrConfigList = usrModel.GetAllSetting(delegatorID > 0 ? delegatorID : _UserID);
                // The permission list is held apart from the settings list, because the
                // forward-to-user flag is read from permissions while the others come from
                // settings.
                List<UserConfig> usrPermList = usrModel.GetUserPermissionList(delegatorID > 0 ? delegatorID : _UserID);

                // Flags are first filled from user settings; a delegation profile may then
                // overwrite them.
                userPrefParam = new UserPreference();
                // Each Lookup call finds the value of one named key in the fetched list; the key
                // strings must match the stored setting ids.
                userPrefParam.PrintSaveFormat = UserHelper.LookupUserConfig(usrConfigList, "USER.PREFER.PRINT.SAVE.FORMAT");
                userPrefParam.AllowAssign = UserHelper.LookupUserConfigInBool(usrConfigList, "USER.MSG.ASSIGN");
                userPrefParam.AllowDeletePermanent = UserHelper.LookupUserConfigInBool(usrConfigList, "USER.MSG.DELETE.PERMANENT.ALLOW");
                userPrefParam.AllowForwardToUser = UserHelper.LookupUserConfigInBool(usrPermList, "FORWARD.CTRL.USER.ON");
                userPrefParam.AllowBroadcast = UserHelper.LookupUserConfigInBool(usrConfigList, "USER.BROADCAST.ALLOW");
                userPrefParam.AllowViewMsgHistory = UserHelper.LookupUserConfigInBool(usrConfigList, "USER.MSG.HISTORY.VIEW.ALLOW");
                // The domain-level value must be an integer string: "0" gives false and any other
                // integer gives true. A non-numeric value throws FormatException, which is wrapped
                // with the GetUserPreference code.
                userPrefParam.AllowOCR = Convert.ToBoolean(int.Parse(Retrieval.GetConfigValue(delegatorID > 0 ? delegatorID : _UserID, "DOMAIN.OCR.ALLOW", _ConnStr)));
                // When acting for a delegator, the profile's flags replace the ones just read.
                // AllowAssign and AllowForwardToUser are overwritten, and the other flags set
                // below are filled only on this path.
                if (delegatorID > 0)
                {
                    // profileID is used only in this branch; without a delegator it is ignored.
                    DelgProfile delgParam = ProviderBL.CreateDelgRetrProvider(_ConnStr).GetProfileByID(profileID);
                    userPrefParam.AllowAssign = delgParam.AllowAssign;
                    userPrefParam.AllowApproval = delgParam.AllowApproval;
                    userPrefParam.AllowDelete = delgParam.AllowDelete;
                    userPrefParam.AllowForwardToUser = delgParam.AllowForwardToUser;
                    userPrefParam.AllowForward = delgParam.AllowForwardToFax;
                    userPrefParam.AllowMoveToTrash = delgParam.AllowMoveToTrash;
                    userPrefParam.AllowPrint = delgParam.AllowPrint;
                    userPrefParam.AllowResend = delgParam.AllowResendMessage;
                    userPrefParam.AllowRetry = delgParam.AllowRetryFailed;
                    // AllowSend is numeric on the profile, so any positive value maps to true. For
                    // example, 0 gives false and 2 gives true.
                    userPrefParam.AllowSend = delgParam.AllowSend > 0 ? true : false;
                    userPrefParam.AllowTracking = delgParam.AllowTracking;
                    userPrefParam.AllowPersonalFolder = delgParam.AllowPersonalFolder;
                }
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.User, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUserPreference, "Error occurred during retrieving user preference!", ex);
            }

            return userPrefParam;
        }
        #endregion

        #region System Setting
        /// <summary>
        /// get message config for resend and forward
        /// </summary>
        /// <param name="userMsgID">user message id</param>
        /// <param name="resend">is resend message</param>
        /// <param name="delegatorID">delegator id</param>
        /// <returns>message config for resend and forward</returns>
        public RFMessage GetRFMessage(long userMsgID, bool resend, long delegatorID)
        {
            RFMessage rfParm = null;

            try 
            {
                IMsgRetrieval msgModel = ProviderBL.CreateMsgRetrProvider(_ConnStr);

                // The owner record resolves the user-message id to the underlying MessageID used
                // by every later query.
                Owner userMsg = msgModel.GetOwnerByUserMsg(userMsgID);

                // The message, its documents and its tracking records are loaded for both resend
                // and forward.
                OBMessage obMsg = msgModel.GetOBMessageByID(userMsg.MessageID);

                List<OBDocument> docList = msgModel.GetDocListByMsg(userMsg.MessageID);

                // Stays empty for forwards, so only resends return recipients.
                List<OBRecipient> recpList = new List<OBRecipient>();
                List<TrackRec> trackRecList = msgModel.GetTrackRecListByMsg(userMsg.MessageID);

                bool recvForward = false;

                // Resend copies the original recipients. Each recipient's notify list is then
                // fetched by its TransactID, one query per recipient.
                if (resend)
                {
                    recpList = msgModel.GetRecpListByMsg(userMsg.MessageID);

                    foreach (OBRecipient recp in recpList)
                    {
                        recp.NotifyList = msgModel.GetRecpNotifyList(recp.TransactID);
                    }
                }
                else
                {
                    if (delegatorID > 0)
                    {
                        // When forwarding for a delegator, the ownership is re-read for that
                        // delegator, and the grant type in the check below is taken from this
                        // record.
                        userMsg = msgModel.GetOwnerByMsgAndUser(userMsg.MessageID, delegatorID, false);
                    }

                    if (userMsg.GrantOwnerType > 1 && obMsg.MsgTypeID == 1 || obMsg.MsgTypeID == 2)
                    {
                        recvForward = true;
                    }
                }

                // The result bundles everything loaded above. RecvForward can only be true on the
                // forward path.
                rfParm = new RFMessage();

                rfParm.IsResend = resend;
                rfParm.RecvForward = recvForward;
                rfParm.Message = obMsg;
                rfParm.RecipientList = recpList;
                rfParm.DocumentList = docList;
                rfParm.TrackRecList = trackRecList;
                // MessageID comes from the owner record, which may have been replaced by the
                // delegator lookup above.
                rfParm.MessageID = userMsg.MessageID;
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgSummary, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetRFMessage, "Error occurred during retrieving message config for resend/forward!", ex);
            }

            return rfParm;
        }
        #endregion
        
        #region Document
        /// <summary>
        /// get document
        /// </summary>
        /// <param name="documentID">document id</param>
        /// <returns>document</returns>
        public Document GetDocument(long documentID)
        {
            Document dcParam = null;

            try 
            {
                // Document record by id; failures are logged under ErrorGroup.DocSummary.
                dcParam = ProviderBL.CreateDocRetrProvider(_ConnStr).GetDocByID(documentID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.DocSummary, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDocument, "Error occurred during retrieving document!", ex);
            }

            return dcParam;
        }
        
        /// <summary>
        /// get cover page content
        /// </summary>
        /// <param name="documentID">document id</param>
        /// <returns>cover page</returns>
        public string GetCoverPageContent(long documentID)
        {
            string coverpg = string.Empty;

            try 
            {
                // DocHelper reads the cover page text for the document using this instance's
                // connection.
                coverpg = DocHelper.ReadCoverPage(documentID, _ConnStr);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.DocSummary, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                // Unlike most methods here, non-project exceptions are also logged before being
                // wrapped.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DocSummary, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetCoverPageContent, "Error occurred during retrieving cover page content!", ex);
            }

            return coverpg;
        }

        /// <summary>
        /// get document image
        /// </summary>
        /// <param name="documentID">document id</param>
        /// <returns>document image</returns>
        public byte[] GetDocumentImage( long documentID )
        {
            byte[] resBytes = null;

            try 
            {
                // MsgBytes returns the raw image bytes for the document; both kinds of failure are
                // logged under ErrorGroup.MsgPage.
                resBytes = MsgBytes.GetDocImage( documentID, _ConnStr );
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetDocumentImage, "Error occurred during retrieving document image!", ex);
            }

            return resBytes;
        }

        /// <summary>
        /// get document converted to tif or pdf
        /// </summary>
        /// <param name="documentID">document id</param>
        /// <returns>rendered document</returns>
        public byte[] GetRenderedDoc(long documentID)
        {
            byte[] resBytes = null;

            try
            {
                // Returns the document converted by MsgBytes. Failures reuse the GetDocumentImage
                // code and message.
                resBytes = MsgBytes.GetRenderedDoc(documentID, _ConnStr);
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetDocumentImage, "Error occurred during retrieving document image!", ex);
            }

            return resBytes;
        }

        /// <summary>
        /// get list of folder by id
        /// </summary>
        /// <param name="folderID">folder id</param>
        /// <returns>list of folder</returns>
        public List<Document> GetDocListByFolder(int folderID)
        {
            List<Document> dcList = new List<Document>();

            try 
            {
                // Lists documents in a folder with no role or ownership check in this method.
                dcList = ProviderBL.CreateDocRetrProvider(_ConnStr).GetDocListByFolder(folderID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.DocSummary, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDocListByFolder, "Error occurred during retrieving list of documents!", ex);
            }

            return dcList;
        }

        /// <summary>
        /// Turns a password-reset token into a user id and rejects it once its time window has
        /// passed. The token is Base64 text that decrypts to "userId;timestamp".
        /// </summary>
        public long CheckResetExpiry(string input, double expSetting)
        {
            long userID = 0;

            try 
            {
                // Base64 decoding runs before decryption with UserHelper.resetPwdKey. Malformed
                // input of either kind ends up in the generic handler with code 6002037.
                string all = InfoSecure.GARTEVIODecrypt(DataManipulate.Base64Decode(input), UserHelper.resetPwdKey);
                // Only the first two parts are read. A token without a ';' leaves parts[1] out of
                // range, and that error is also wrapped with code 6002037.
                string[] parts = (string[])all.Split(new char[]{';'});

                // Surrounding spaces are trimmed before conversion; a non-numeric id throws and is
                // wrapped.
                userID = Convert.ToInt64(parts[0].Trim());

                // The stamp must match "yyyyMMdd HH:mm:ss" exactly under the invariant culture, or
                // parsing fails.
                DateTime dt = DateTime.ParseExact(parts[1].Trim(), "yyyyMMdd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                DateTime now = DateTime.UtcNow;

                // DateTime.Compare compares ticks and ignores Kind, so the stamp is treated as
                // UTC. With expSetting 30 and a stamp T, a call at T+29 minutes returns the id,
                // while a call at T+31 minutes throws. Fractional minutes are allowed because
                // AddMinutes takes a double.
                if (DateTime.Compare(now, dt.AddMinutes(expSetting)) > 0)
                {
                    // Expiry is reported with its own code, 6002036, separate from the format
                    // error code 6002037. The third argument, false, is passed to this
                    // GARTEVIOException constructor.
                    throw new GARTEVIOException(6002036, "Error occured during reset password!", false);
                }
            }
            catch( GARTEVIOException fex )
            {
                LoggerManager.LogError( _ConnStr, fex, ErrorGroup.User, ErrorLevel.Critical );
                throw fex;
            }
            catch (Exception ex) 
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.User, ErrorLevel.Critical);
                // Decode, split and parse failures are logged under ErrorGroup.User and then
                // wrapped with code 6002037.
                throw new GARTEVIOException(6002037, "Error occured during reset password!", ex);
            }

            return userID;
        }

        /// <summary>
        /// get list of shared document
        /// </summary>
        /// <returns>list of shared document</returns>
        public List<Document> GetSharedDocList()
        {
            List<Document> dcList = new List<Document>();

            try 
            {
                // Shared documents are selected for the caller held in _UserID.
                dcList = ProviderBL.CreateDocRetrProvider(_ConnStr).GetSharedDocList(_UserID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.DocSummary, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetSharedDocList, "Error occurred during retrieving list of shared documents!", ex);
            }

            return dcList;
        }

        /// <summary>
        /// get list of images by folder
        /// </summary>
        /// <param name="folderID">folder id</param>
        /// <returns>list of images</returns>
        public List<Document> GetImageListByFolder(int folderID)
        {
            List<Document> imgList = new List<Document>();

            try
            {
                // Image documents in a folder; same error handling as GetDocListByFolder, with its
                // own code.
                imgList = ProviderBL.CreateDocRetrProvider(_ConnStr).GetImageListByFolder(folderID);
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.DocSummary, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetImageListByFolder, "Error occurred during retrieving list of images!", ex);
            }

            return imgList;
        }

        /// <summary>
        /// get list of shared images
        /// </summary>
        /// <returns>list of shared images</returns>
        public List<Document> GetSharedImageList()
        {
            List<Document> imgList = new List<Document>();

            try
            {
                // Shared images are selected for _UserID, as with shared documents.
                imgList = ProviderBL.CreateDocRetrProvider(_ConnStr).GetSharedImageList(_UserID);
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.DocSummary, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetSharedImageList, "Error occurred during retrieving list of shared images!", ex);
            }

            return imgList;
        }
        #endregion

        #region Send Message
        /// <summary>
        /// get send message setting
        /// </summary>
        /// <param name="delegatorID">delegator id</param>
        /// <returns>send message setting list</returns>
        public List<UserConfig> GetSendMsgSetting(long delegatorID)
        {
            List<UserConfig> usrConfigList = new List<UserConfig>();

            try 
            {
                // A positive delegatorID reads the delegator's send settings; otherwise the
                // caller's own settings are read.
                usrConfigList = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetSendMsgCfg(delegatorID > 0 ? delegatorID : _UserID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.Config, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetSendMsgSetting, "Error occurred during retrieving send message setting!", ex);
            }

            return usrConfigList;
        }
        #endregion

        #region Message Image
        /// <summary>
        /// get message image
        /// </summary>
        /// <param name="msgID">message id</param>
        /// <returns>image</returns>
        public byte[] GetMsgImage(Int64 msgID)
        {
            byte[] rawFile = null;

            try 
            {
                // The third argument is true here, and false in GetXsactImage, which passes a
                // transaction id in the same slot. The fixed arguments ask for a TIF built from
                // all pages.
                rawFile = MsgBytes.GetMsgFileInBytes(msgID, _UserID, true, DownloadFileType.TIF, new List<Int32>(), false, false, _ConnStr);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.MsgPage, ErrorLevel.Critical);
            }

            return rawFile;
        }

        /// <summary>
        /// get transaction image
        /// </summary>
        /// <param name="xsactID">transaction id</param>
        /// <returns>image</returns>
        public byte[] GetXsactImage(Int64 xsactID)
        {
            byte[] rawFile = null;

            try 
            {
                // Same call as GetMsgImage, but keyed by a transaction id with the third argument
                // false.
                rawFile = MsgBytes.GetMsgFileInBytes(xsactID, _UserID, false, DownloadFileType.TIF, new List<Int32>(), false, false, _ConnStr);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetXsactImage, "Error occurred during retrieving transction's image!", ex);
            }

            return rawFile;
        }

        /// <summary>
        /// get message image based on allowed page
        /// </summary>
        /// <param name="msgID">message id</param>
        /// <returns>image</returns>
        public byte[] GetUnroutedImage(Int64 msgID)
        {
            byte[] rawFile = null;

            try 
            {
                List<Int32> pageList = new List<Int32>(); //list is empty, means all pages

                // Identical to the GetApprovalImage call: a message-level TIF of all pages for the
                // caller.
                rawFile = MsgBytes.GetMsgFileInBytes(msgID, _UserID, true, DownloadFileType.TIF, pageList, false, false, _ConnStr);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetImage, "Error occurred during retrieving image!", ex);
            }

            return rawFile;
        }

        /// <summary>
        /// Fetches a message's full TIF for the caller; it differs from GetUnroutedImage only in
        /// name.
        /// </summary>
        public byte[] GetApprovalImage(Int64 msgID)
        {
            byte[] rawFile = null;

            try
            {
                List<Int32> pageList = new List<Int32>(); //list is empty, means all pages

                rawFile = MsgBytes.GetMsgFileInBytes(msgID, _UserID, true, DownloadFileType.TIF, pageList, false, false, _ConnStr);
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetImage, "Error occurred during retrieving image!", ex);
            }

            return rawFile;
        }
        #endregion

        #region Message Count
        /// <summary>
        /// get total count of unread message
        /// </summary>
        /// <param name="folderID">folder id</param>
        /// <param name="delegatorID">owner id</param>
        /// <returns>total count of unread message</returns>
        public int GetNewMsgCount( int folderID, long delegatorID )
        {
            int count = 0;

            try 
            {
                // Counts unread messages in folderID for the delegator when delegatorID is
                // positive, and otherwise for the caller.
                count = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetNewMsgCount( delegatorID > 0 ? delegatorID : _UserID, folderID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgSummary, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetNewMsgCount, "Error occurred during retrieving total count of unread messages!", ex);
            }

            return count;
        }
        #endregion

        #region User
        /// <summary>
        /// get list of user active
        /// </summary>
        /// <param name="domainID">domain id</param>
        /// <returns>list of user</returns>
        public List<User> GetActiveUsrListByDomain(Int64 domainID)
        {
            List<User> usrList = new List<User>();

            try 
            {
                // No role check, unlike GetActiveUserListByDmnNotInGrp, which requires role 2 or
                // lower.
                usrList = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetAllActiveUserListByDomain(domainID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.User, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetActiveUserList, "Error occurred during retrieving list of active users!", ex);
            }

            return usrList;
        }
        #endregion

        #region Internal User
        /// <summary>
        /// get list of internal user
        /// </summary>
        /// <param name="userList">list of target user</param>
        /// <returns>list of internal user</returns>
        public List<InternalUser> GetInternalUserList(string userList)
        {
            List<InternalUser> intUserList = new List<InternalUser>();

            try 
            {
                // userList is a single string passed straight to the provider; its format is
                // defined there.
                intUserList = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetInternalUserList(userList);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.User, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetInternalUserList, "Error occurred during retrieving list of internal users!", ex);
            }

            return intUserList;
        }
        #endregion

        #region Page Count
        /// <summary>
        /// get page count info
        /// </summary>
        /// <returns>page count info</returns>
        public PageCount GetPageCountInfo()
        {
            PageCount pgCntParam = null;

            try 
            {
                // Page counts are gathered by DataRetrieval from the user id alone, without this
                // instance's connection.
                pgCntParam = DataRetrieval.GetPageCount(_UserID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.User, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetPageCount, "Error occurred during retrieving page count info!", ex);
            }

            return pgCntParam;
        }
        #endregion

        #region Accessible
        /// <summary>
        /// for checking the accessible to message
        /// </summary>
        /// <param name="msgID">message id</param>
        /// <returns>true or false</returns>
        public bool IsMsgAccessible( long msgID )
        {
            bool result = true;

            try 
            {
                // The result is always replaced by the provider's answer or an exception. The
                // initial true is never returned.
                result = ProviderBL.CreateMsgRetrProvider(_ConnStr).IsMsgAccessibleBy(_UserID, msgID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgSummary, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.IsMsgAccessible, "Error occurred during checking message is accessible!", ex);
            }

            return result;
        }
        #endregion
        #region Owner
        /// <summary>
        /// get owner of specific user's message
        /// </summary>
        /// <param name="msgID">message id</param>
        /// <param name="forViewer">is for viewer</param>
        /// <returns>owner of message</returns>
        public Owner GetMsgOwner(long msgID, bool forViewer = false)
        {
            Owner ownrParam = null;

            try 
            {
                // forViewer defaults to false and is passed through unchanged, as in GetRFMessage,
                // which passes false explicitly.
                ownrParam = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetOwnerByMsgAndUser(msgID, _UserID, forViewer);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgSummary, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetMsgOwner, "Error occurred during retrieving message's ownership!", ex);
            }

            return ownrParam; 
        } 
        #endregion

        #region Delegator
        /// <summary>
        /// get username of delegator
        /// </summary>
        /// <param name="msgID">message id</param>
        /// <returns>username of delegator</returns>
        public string GetDelegator(long msgID)
        {
            string delName = string.Empty;

            try 
            {
                // Resolves the delegator's username for the message as seen by the caller.
                delName = ProviderBL.CreateDelgRetrProvider(_ConnStr).GetDelegatorByMsg(_UserID, msgID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgSummary, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDelegator, "Error occurred during retrieving delgator!", ex);
            }

            return delName;
        }
        #endregion

        #region AddrBooks
        /// <summary>
        /// get all address books that can used to broadcast message
        /// </summary>
        /// <returns>address book name</returns>
        public IDictionary GetBroadcastAddrBooks()
        {
            // ListDictionary keeps insertion order, so callers see the books in the order they are
            // added below. Keys take the form "id|type" and values the form "name [label]".
            IDictionary abNames = new System.Collections.Specialized.ListDictionary();

            try
            {
                //If it doesn't work, it will be assigned to the English string
                string abUser = (System.Web.HttpContext.GetGlobalResourceObject("Common", "ABMy") == null ? "My Address Book" : System.Web.HttpContext.GetGlobalResourceObject("Common", "ABMy").ToString().Trim());
                // Each label is read from the "Common" global resources, and an English fallback
                // is used when the resource is missing. This needs an ASP.NET HttpContext resource
                // provider at run time.
                string abPub = (System.Web.HttpContext.GetGlobalResourceObject("Common", "ABShared") == null ? "Shared Contacts" : System.Web.HttpContext.GetGlobalResourceObject("Common", "ABShared").ToString().Trim());
                string abExch = (System.Web.HttpContext.GetGlobalResourceObject("Common", "ABExch") == null ? "Exchange Address Book" : System.Web.HttpContext.GetGlobalResourceObject("Common", "ABExch").ToString().Trim());
                string abSrv = (System.Web.HttpContext.GetGlobalResourceObject("Common", "ABDomain") == null ? "Domain Address Book" : System.Web.HttpContext.GetGlobalResourceObject("Common", "ABDomain").ToString().Trim());
                string abImp = (System.Web.HttpContext.GetGlobalResourceObject("Common", "ABImport") == null ? "Import From CSV" : System.Web.HttpContext.GetGlobalResourceObject("Common", "ABImport").ToString().Trim());

                // Private address book
                foreach (DictionaryEntry de in DataRetrieval.GetUserDataSources(_UserID, RetrieveTypes.UserAddrBooks))
                {
                    // Private books get type 0 with their data-source key as id. For example, key
                    // 12 named "Sales" becomes "12|0" mapped to "Sales [My Address Book]" when the
                    // fallback label is used.
                    abNames.Add(string.Format("{0}|0", de.Key), string.Format("{0} [{1}]", de.Value, abUser));
                }

                // Public address book
                abNames.Add("|1", abPub);

                // Domain books are read as a DataTable, and the column names below must match that
                // query's result.
                DataTable dt = ProviderBL.CreateABRetrProvider(_ConnStr).GetDomainAddrBookDtByUser(_UserID);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Domain books default to type 4, and external ones become type 3.
                        string addrBookType = "4";
                        if (Convert.ToBoolean(dr["xIsAddrBookExt"]))
                        {
                            addrBookType = "3";
                            if (dr["xAddrBookConnTypeID"].ToString().Trim().Equals("1") || dr["xAddrBookConnTypeID"].ToString().Trim().Equals("2"))
                            {
                                if (dr["xQueryExpr"].ToString().Trim().Contains("@filter"))
                                {
                                    // An external book with connection type "1" or "2" whose query
                                    // expression contains "@filter" becomes type 6.
                                    addrBookType = "6";
                                }
                            }
                        }
                        // ListDictionary.Add throws on a duplicate key, so two rows with the same
                        // id and type would abort the whole call.
                        abNames.Add(string.Format("{0}|{1}", dr["xAddrBookID"], addrBookType), string.Format("{0} [{1}]", dr["xAddrBookName"], abSrv));
                    }
                }

                // Exchange address book
                List<BRIRONIX.EA.Exch.ExchFolder> exchFolderList = Retrieval.GetExchAddrBooks(_UserID, _ConnStr);
                if (exchFolderList.Count > 0)
                {
                    foreach (BRIRONIX.EA.Exch.ExchFolder exchFolder in exchFolderList)
                    {
                        // Exchange folders get type 5, keyed by their FolderID.
                        abNames.Add(string.Format("{0}|5", exchFolder.FolderID), string.Format("{0} [{1}]", exchFolder.DisplayName, abExch));
                    }
                }

                //CSV import
                abNames.Add("|7", abImp);
            }
            catch (Exception)
            {
                // Bare rethrow: any failure reaches the caller unwrapped and unlogged.
                throw;
            }

            return abNames;
        }
        #endregion

        #region Contact
        /// <summary>
        /// get contact
        /// </summary>
        /// <param name="contactID">contact id</param>
        /// <returns>contact</returns>
        public Contact GetContact(long contactID)
        {
            Contact contParam = null;

            try 
            {
                IABRetrieval abModel = ProviderBL.CreateABRetrProvider(_ConnStr);

                // The contact is read by id with no ownership check in this method, and its
                // addresses are attached from a second query.
                contParam = abModel.GetContactByID(contactID);
                contParam.AddressList = abModel.GetAddrListByContact(contactID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.ContactDb, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetContact, "Error occurred during retrieving contact!", ex);
            }

            return contParam;
        }
        #endregion
        #region Image from Network Storage

        public byte[] GetPDImage(string filePath)
        {
            byte[] pdImage = null;
            try
            {
                // The decrypted path is read through DocHelper, and the result must be a
                // FileMetaInfo. Any other ImageMetaInfo type fails the cast, and that failure is
                // logged and wrapped.
                FileMetaInfo imgInfo = (FileMetaInfo)DocHelper.GetImageInfo(DocHelper.DecryptExtFilePath(filePath));
                pdImage = imgInfo.FileBytes;
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetInternalUserList, "Error occurred during retrieving list of internal users!", ex);
            }

            return pdImage;
        }

        public ImageMetaInfo GetImageMetaInfo(string filePath)
        {
            // Debug messages bracket each step, and the finally block logs "End" on both success
            // and failure.
            log.Debug("[GetImageMetaInfo]Begin");
            ImageMetaInfo retVal = null;
            try
            {
                log.Debug("[GetImageMetaInfo]DecryptExtFilePath begin");
                // The caller passes the encrypted path produced by GetMessage, so it is decrypted
                // before the image is read.
                string extFilePath = DocHelper.DecryptExtFilePath(filePath);
                log.Debug("[GetImageMetaInfo]DecryptExtFilePath end");
                retVal = DocHelper.GetImageInfo(extFilePath);
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.MsgPage, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetInternalUserList, "Error occurred during retrieving list of internal users!", ex);
            }
            finally
            {
                log.Debug("[GetImageMetaInfo]End");
            }

            return retVal;
        }

        #endregion


        #region User General Setting
        /// <summary>
        /// get user's general setting
        /// </summary>
        /// <returns>user's general setting</returns>
        public List<UserConfig> GetUserGeneralSetting()
        {
            List<UserConfig> ugsParam = new List<UserConfig>();

            try 
            {
                // General settings are read for the caller in _UserID.
                ugsParam = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetUserGeneralSetting(_UserID);
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.Config, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUserGeneralSetting, "Error occurred during retrieving user's general setting!", ex);
            }

            return ugsParam;
        }
        #endregion

        #region default role
        /// <summary>
        /// get default role
        /// </summary>
        /// <returns>default roles</returns>
        public string GetDefaultUserRole(long domainID)
        {
            string retVal = string.Empty;

            try 
            {
                // Reads the "USER.OPTION.SET" value for the given domain from configuration and
                // returns the raw string.
                retVal = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetConfigValueByID(domainID, "USER.OPTION.SET");
            }
            catch (GARTEVIOException fex) 
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.User, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex) 
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDefaultUserRole, "Error occurred during retrieving default user role!", ex);
            }

            return retVal;
        }
        #endregion

        /// <summary>
        /// for checking is allowed to user upload new document
        /// </summary>
        /// <returns>true or false</returns>
        public bool AllowToUploadDoc()
        {
            bool returnVal = true;

            try
            {
                // The permission value must be an integer string: "0" gives false and "1" gives
                // true. A non-numeric value throws FormatException, which is wrapped with the
                // AllowToUploadDoc code.
                returnVal = Convert.ToBoolean(int.Parse(ProviderBL.CreateUsrRetrProvider(_ConnStr).GetUserPermission(_UserID, "DOC.CTRL.USER.UPLOAD.ALLOW")));
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.User, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.AllowToUploadDoc, "Error occurred during retrieving user's permission to upload document!", ex);
            }

            return returnVal;
        }

        /// <summary>
        /// get user telco
        /// </summary>
        /// <returns>user telco</returns>
        public string GetUserTelco()
        {
            string retVal = string.Empty;

            try
            {
                List<UserConfig> usrConfigList = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetFaxSetting(_UserID);
                // Joins the country code and area code from the caller's fax settings after a plus
                // sign. For example, country "1" and area "212" give "+1212".
                retVal = string.Format("+{0}{1}", 
                    UserHelper.LookupUserConfig(usrConfigList, "TELCO.DIAL.RULES.COUNTRY.CODE"),
                    UserHelper.LookupUserConfig(usrConfigList, "TELCO.DIAL.RULES.AREA.CODE"));
            }
            catch (GARTEVIOException fex)
            {
                LoggerManager.LogError(_ConnStr, fex, ErrorGroup.User, ErrorLevel.Critical);
                throw fex;
            }
            catch (Exception)
            {
            }

            return retVal;
        }

        /// <summary>
        /// get user address book configuration
        /// </summary>
        /// <returns>address book configuration</returns>
        public int GetABEditMinReqUserRole()
        {
            // The caller's user record supplies the domain whose setting is read.
            User usr = Retrieval.GetUserByID(_UserID, _ConnStr);
            // The configuration value must be an integer string. Convert.ToInt32 throws on other
            // text, and that exception is not wrapped here.
            return Convert.ToInt32(GetConfigValue(usr.DomainID, "USER.ADDRBOOK.EDIT.PRIV"));
        }
        #endregion
    }
}
