/*
 * Serves the DataTables behind the application's grids: each method checks the role cached at
 * construction, creates a ProviderBL data provider from the shared connection string, runs one
 * query and returns the table. The constructor must run first, because it loads the user's role
 * and domain once. Later calls read those cached values, so a role change made afterwards is not
 * seen by an existing instance. Paged methods write their total row count into a field that
 * ItemCount exposes, so callers read it right after the paged call, before another paged call
 * overwrites it. Most methods log a GARTEVIOException under an error group and rethrow it, and
 * wrap any other exception in a new GARTEVIOException with a method-specific code without logging
 * it. Exchange contacts and broadcast CSV uploads are built in memory, into tables whose columns
 * are defined here.
 */
using System;
using System.Collections.Generic;
using System.Data;      // DataTable
using System.DirectoryServices; // DirectorySearcher
using System.Web;
using System.Security.Principal;
using System.IO;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BL;
using BRIRONIX.DL.IF;
using BRIRONIX.DL.DC;
using BRIRONIX.DL;
using BRIRONIX.EA.ES;
using BRIRONIX.EA.Exch._2003;
using BRIRONIX.EA.Exch._2007;
using BRIRONIX.EA.Exch;
using BRIRONIX.Entity;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Log;
using BRIRONIX.Img;
using BRIRONIX.Secure;
using BRIRONIX.BP.Helper;
using BRIRONIX.BP.IF.Retr;

namespace BRIRONIX.BP.Retr
{
    /// <summary>
    /// One instance is bound to one user ID. Role and domain are fixed by the constructor, and the
    /// item count and the delegator ID are the only state that changes afterwards.
    /// </summary>
    public class GridRetrieval : IGridRetrieval 
    {
        #region private member

        /// <summary>
        /// ID of the user the instance works for. It scopes the personal grids (own messages,
        /// approvals, shared contacts, shared documents, self-delegation, route setting) and is
        /// passed to UserHelper.GetUserCulture for the searches that take a culture.
        /// </summary>
        private Int64 _UserID;
        /// <summary>
        /// Role copied from the user record. Methods compare it with 1 (only role 1 passes), with 2
        /// (any value above 2 is rejected), or with 4 in SearchUsrMsgDt, where it selects the
        /// own-messages search.
        /// </summary>
        private int _RoleID;
        /// <summary>
        /// Total row count of the last paged query. It is reset to 0 before each paged call and
        /// then filled by the provider through an out argument, so it holds the figure for
        /// whichever paged method ran last on this instance.
        /// </summary>
        private int _ItemCount;
        /// <summary>
        /// Domain of the constructing user. The action log and SearchUsrMsgDt use it as a fixed
        /// domain, instead of taking the domain from the caller.
        /// </summary>
        private Int64 _DomainID;
        /// <summary>
        /// Defaults to 0. When set above 0, the message-control address lookups query this user's
        /// contacts instead of _UserID's.
        /// </summary>
        private Int64 _DelegatorID;
        /// <summary>
        /// Connection settings built once in the constructor. They are handed to every provider
        /// factory, config lookup, culture lookup and error-log call in the class.
        /// </summary>
        private DbConnectionString _ConnStr;

        #endregion // end of "private member"

        #region public property

        /// <summary>
        /// Read after a paged grid call (message searches, logs, contact grids, documents, user
        /// search) to get the total for a pager. Methods that are not paged leave the field
        /// untouched, so it may still hold an earlier count.
        /// </summary>
        public int ItemCount
        {
            get { return _ItemCount; }
        }

        /// <summary>
        /// Write-only. Callers set it before GetMsgContactAddrDt or GetSharedContactAddrDt to list
        /// the delegator's contacts. Setting 0 or a negative value returns those lookups to the
        /// user's own contacts.
        /// </summary>
        public Int64 DelegatorID
        {
            set { _DelegatorID = value; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initialize the DAL IService.
        /// Get the user I.D., role I.D, domain I.D.
        /// </summary>
        /// <param name="userID"></param>
        public GridRetrieval(Int64 userID)
        {
            // Created before the user lookup below, which needs a connection to run; every later
            // provider call reuses this same instance.
            this._ConnStr = new DbConnectionString(true);
            // Init. private member
            this._UserID = userID;
            // The user record is read only here. Role and domain are copied into fields so that
            // the permission checks in every method work without another user query.
            User user = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetUserByID(userID);
            this._RoleID = user.RoleID;
            this._DomainID = user.DomainID;
        }

        #endregion

        #region System configuration

        #region document store

        /// <summary>
        /// Only role 1 may list document stores. Any other role raises InvalidAdmin inside the try,
        /// so the rejection is logged under DocumentStore before it reaches the caller.
        /// </summary>
        public DataTable GetDocStoreDt ()
        {
            // The empty table is only a starting value: every failure path below throws, so the
            // caller receives either the provider's table or an exception, never this blank one.
            DataTable dt = new DataTable();
            try
            {
                if (this._RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                dt = ProviderBL.CreateDocRetrProvider (_ConnStr).GetDocStoreDt();
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DocumentStore, ErrorLevel.Error);
                // A GARTEVIOException, including the role rejection above, is logged once here and
                // passed on to the caller.
                throw ex;
            }
            catch (System.Exception ex)
            {
                // Provider or database failures of any other type are wrapped with the GetDocStore
                // code, keeping the original as inner exception; this branch writes no log entry.
                throw new GARTEVIOException(ErrorCodeRef.GetDocStore, "Error occurred during retrieving document store!", ex);
            }
            return dt;
        }
        
        #endregion // end of "document store"

        #region email mapping
        /// <summary>
        /// Same role-1 gate as the document store grid. The mapping rows come from the
        /// configuration provider, rejections and provider errors are logged under EmailMapping,
        /// and other failures are wrapped with GetEmailMap.
        /// </summary>
        public DataTable GetEmailMapDt ()
        {
            DataTable dt = new DataTable();
            try
            {
                if (this._RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                dt = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetEmailMapDt();
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.EmailMapping, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetEmailMap, "Error occurred during retrieving email mapping!", ex);
            }
            return dt;
        }
        #endregion // end of "email mapping"

        #region inbound route

        /// <summary>
        /// Lists inbound routes for role 1 only. A null, empty or whitespace-only filter returns
        /// the full list; any other text is passed untrimmed to the provider's filtered query.
        /// </summary>
        public DataTable GetIBRouteDt ( String filter )
        {
            DataTable dt = new DataTable();
            try
            {
                if (this._RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                // The provider is created once and reused for whichever of the two queries the
                // filter selects.
                IFaxRetrieval dalFax = ProviderBL.CreateFaxRetrProvider(_ConnStr);

                // String.IsNullOrWhiteSpace treats null, "" and "   " alike, so a blank search box
                // shows every route rather than an empty result.
                if (String.IsNullOrWhiteSpace(filter))
                {
                    dt = dalFax.GetInboundRouteList();
                }
                else
                {
                    dt = dalFax.FilterInboundRouteList(filter);
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.InboundRoute, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetIBRoute, "Error occurred during retrieving inbound route!", ex);
            }
            return dt;
        }
        #endregion // end of "inbound route"

        #region outbound route

        /// <summary>
        /// Role-1 list of outbound routes from the fax provider. Errors are logged under
        /// OutboundRoute, and other exceptions are wrapped with GetOBRoute.
        /// </summary>
        public DataTable GetOBRouteDt ( String filter )
        {
            DataTable dt = new DataTable();
            try
            {
                if (this._RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                dt = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetOutboundRouteList();
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OutboundRoute, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetOBRoute, "Error occurred during retrieving outbound route!", ex);
            }
            return dt;
        }
        #endregion  // end of "outbound route"

        #region outbound route attempt

        /// <summary>
        /// Returns the attempt rows of one outbound route for role 1. routeID reaches the provider
        /// unchanged, so 0 or an unknown ID yields whatever the provider returns for it.
        /// </summary>
        public DataTable GetOBRouteAttemptDt (int routeID)
        {
            DataTable dt = new DataTable();
            try
            {
                if (this._RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }
              
                dt = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetOutbountRouteAttemptList(routeID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OutboundRouteAttempt, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetOBRouteAttempt, "Error occurred during retrieving alternative outbound route!", ex);
            }
            return dt;
        }

        #endregion  // end of outbound route attempt

        #region network printer
        /// <summary>
        /// Role-1 printer list from the configuration provider. Rejections are logged under
        /// Printer, and other failures are wrapped with GetPrinter.
        /// </summary>
        public DataTable GetPrinterDt ()
        {
            DataTable dt = new DataTable();
            try
            {
                if (this._RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                dt = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetPrinterDt();
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Printer, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetPrinter, "Error occurred during retrieving network printer!", ex);
            }
            return dt;
        }
        #endregion  // end of "network printer"
        #endregion // end of "System config"

        #region black list

        #region black list publication

        /// <summary>
        /// Role-1 list of all black list publications. Compare GetActiveBlackListPubDt, which
        /// admits roles 1 and 2 and can filter.
        /// </summary>
        public DataTable GetBLPublicationDt ()
        {
            DataTable dt = new DataTable();
            try
            {
                if (this._RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                dt = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetBLPubDt();
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BlackList, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetBLPub, "Error occurred during retrieving black list publication!", ex);
            }
            return dt;
        }
        #endregion // end of "black list publication"
        #endregion // end of "black list"

        #region Tracking configuration

        #region track configuration

        /// <summary>
        /// GetTrackConfigDt - Get tracking configuration of the specified domain.
        /// </summary>
        /// <param name="domainID"></param>
        /// <returns></returns>
        public DataTable GetTrackConfigDt(Int64 domainID)
        {
            DataTable dt = new DataTable();
            try
            {
                // Roles up to 2 pass, including 0 or any negative value. domainID comes from the
                // caller and is not compared with the instance's own domain.
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // Reads the tracking configuration rows of the requested domain from the
                // configuration provider.
                dt = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetConfigDtByDomain(domainID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.TrackConfig, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTrackConfig, "Error occurred during retrieving tracking config!", ex);
            }
            return dt;
        }

        #endregion // end of "track configuration"

        #region track dictionary

        /// <summary>
        /// Dictionaries of the given domain for roles up to 2. Failures are logged under
        /// TrackDictionary, or wrapped with GetTrackDictionary when they are not GARTEVIOException.
        /// </summary>
        public DataTable GetTrackDictionaryDt(Int64 domainID)
        {
            DataTable dt = new DataTable();
            try
            {
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                dt = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetDictDtByDomain(domainID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.TrackDictionary, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTrackDictionary, "Error occurred during retrieving track dictionary!", ex);
            }
            return dt;
        }
        
        /// <summary>
        /// Entries of one tracking dictionary for roles up to 2. The dictValueID argument is handed
        /// unchanged to GetDictValueDtByDict, and failures use the TrackDictionaryEntry group.
        /// </summary>
        public DataTable GetTrackDictEntryDt(int dictValueID)
        {
            DataTable dt = new DataTable();
            try
            {
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                dt = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetDictValueDtByDict(dictValueID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.TrackDictionaryEntry, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTrackDictionaryEntry, "Error occurred during retrieving track dictionary entry!", ex);
            }
            return dt;
        }

        #endregion // end of "track dictionary"

        #endregion // end of "Tracking configuration"

        #region Dialing rule

        /// <summary>
        /// GetDomainCustomDialRuleDt - Get list of custom dialing rules for the domain - Admin only
        /// </summary>
        /// <param name="domainID"></param>
        /// <returns></returns>
        public DataTable GetDomainCustomDialRuleDt(Int64 domainID)
        {
            DataTable dt = new DataTable();
            try
            {
                // Roles above 2 get NonAdminRole, logged under DialingRule. Allowed callers read
                // the domain's custom dialing rules from the fax provider.
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                dt = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetCustomDRDtByDomain(domainID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DialingRule, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDomainCustRule, "Error occurred during retrieving domain custom dialing rule!", ex);
            }
            return dt;
        }

        #endregion // end of "Dialing rule"

        #region Admin page

        #region subscribe black list

        /// <summary>
        /// GetActiveBlackListPubDt - Get active black list publication for the domain - Admin only
        /// </summary>
        /// <returns></returns>
        public DataTable GetActiveBlackListPubDt(String filter)
        {
            DataTable dt = new DataTable();


            try
            {
                // Unlike GetBLPublicationDt, roles 1 and 2 both pass here. A blank filter lists
                // every active publication, and other text goes to the filtered query.
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }
                ICfgRetrieval dalCfg = ProviderBL.CreateCfgRetrProvider(_ConnStr);

                if (String.IsNullOrWhiteSpace(filter))
                {
                    dt = dalCfg.GetActiveBLPubDt();
                }
                else
                {
                    dt = dalCfg.GetActiveBLPubDtWithFilter(filter);
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BlackList, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetBLPub, "Error occurred during retrieving black list publication!", ex);
            }
            return dt;
        }
       

        #endregion // end of "black list subscription" 

        #region user

        /// <summary>
        /// GetUserDtForBLSub - Get list of user for blacklist publication subscription
        /// </summary>
        /// <param name="domainID"></param>
        /// <param name="blPubID"></param>
        /// <param name="search"></param>
        public DataTable GetUserDtForBLSub(Int64 domainID, Int64 blPubID, String search)
        {
            DataTable dt = new DataTable();
            try
            {
                // Roles up to 2 only. Both branches pass the domain and publication IDs; the
                // search text only decides between the plain and the filtered subscription query,
                // and whitespace-only text counts as no search.
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                ICfgRetrieval dalCfg = ProviderBL.CreateCfgRetrProvider(_ConnStr);

                if (String.IsNullOrWhiteSpace(search))
                {
                    dt = dalCfg.GetUserDtSubsByBLPub(domainID, blPubID);
                }
                else
                {
                    dt = dalCfg.GetUserDtSubsByBLPubFilter(domainID, blPubID, search);
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.User, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUser, "Error occurred during retrieving user!", ex);
            }
            return dt;
        }

        public DataTable GetActiveUserDtByAdminID()
        {
            DataTable dt = new DataTable();
            try
            {
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // Passes the instance's own user ID, so the result depends on who constructed this
                // object rather than on any argument.
                dt = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetActiveUserDtByAdminID(_UserID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.User, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUser, "Error occurred during retrieving user!", ex);
            }
            return dt;
        }

        #endregion // end of "user"

        #region inbound route

        public DataTable GetAllActiveUserDtByDomain(Int64 domainID, String filter)
        {
            DataTable dt = new DataTable();
            try
            {
                // Roles up to 2. The filter chooses between listing every active user of the
                // domain and the provider's search.
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }
                IUsrRetrieval dalUsr = ProviderBL.CreateUsrRetrProvider(_ConnStr);
                if (String.IsNullOrWhiteSpace(filter))
                {
                    dt = dalUsr.GetAllActiveUserByDomain(domainID);
                }
                else
                {
                    dt = dalUsr.SearchAllActiveUserByDomain(domainID, filter);
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.User, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUser, "Error occurred during retrieving user!", ex);
            }
            return dt;
        }

        public DataTable GetIBRouteDtByDomain(Int64 domainID, String filter)
        {
            DataTable dt = new DataTable();
            try
            {
                // Same role limit as the other domain-scoped grids (up to 2), but a rejection
                // carries InvalidAdmin rather than NonAdminRole, which matters to callers that
                // branch on the error code.
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                // A blank filter lists the domain's inbound routes; other text narrows them
                // through FilterInboundRouteListByDomain.
                IFaxRetrieval dalFax = ProviderBL.CreateFaxRetrProvider(_ConnStr);

                if (String.IsNullOrWhiteSpace(filter))
                {
                    dt = dalFax.GetInboundRouteListByDomain(domainID);
                }
                else
                {
                    dt = dalFax.FilterInboundRouteListByDomain(domainID, filter);
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.InboundRoute, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetIBRoute, "Error occurred during retrieving inbound route!", ex);
            }
            return dt;
        }

        #endregion // end of "inbound route"

        #endregion // end of "Admin page"

        #region Grid in Directory page

        #region user

        /// <summary>
        /// GetUserDt - Get all users of the specified domain - Admin only
        /// </summary>
        /// <param name="domainID"></param>
        /// <returns></returns>
        public DataTable GetUserDt(Int64 domainID, String filter)
        {
            DataTable dt = new DataTable();
            try
            {
                // Roles up to 2. The filter decides whether all users of the domain come back or
                // only those the provider's search matches.
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                IUsrRetrieval dalUsr = ProviderBL.CreateUsrRetrProvider(_ConnStr);

                if (String.IsNullOrWhiteSpace(filter))
                {
                    dt = dalUsr.GetUserDtByDomain(domainID);
                }
                else
                {
                    dt = dalUsr.SearchUserDtByDomain(domainID, filter);
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.User, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUser, "Error occurred during retrieving user!", ex);
            }
            return dt;
        }

        /// <summary>
        /// GetActiveUserDt - Get enabled user of the specified domain - Admin only
        /// </summary>
        /// <param name="domainID"></param>
        /// <returns></returns>
        public DataTable GetActiveUserDt(Int64 domainID, String filter)
        {
            DataTable dt = new DataTable();

            try
            {
                // Active-user variant of GetUserDt. Non-GARTEVIO failures get the
                // GetActiveUserList code, where GetUserDt uses GetUser.
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                IUsrRetrieval dalUsr = ProviderBL.CreateUsrRetrProvider(_ConnStr);
                if (String.IsNullOrWhiteSpace(filter))
                {
                    dt = dalUsr.GetActiveUserDtByDomain(domainID);
                }
                else
                {
                    dt = dalUsr.SearchActiveUserDtByDomain(domainID, filter);
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.User, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetActiveUserList, "Error occurred during retrieving list of active users!", ex);
            }
            return dt;
        }

        #endregion // end of "user"

        #region user group

        /// <summary>
        /// GetUserGroupDt - Get all user group of the specified domain - Admin only
        /// </summary>
        /// <param name="domainID"></param>
        /// <returns></returns>
        public DataTable GetUserGroupDt(Int64 domainID, String filter)
        {
            DataTable dt = new DataTable();
            try
            {
                // Roles up to 2. A blank filter lists every user group of the domain; other text
                // goes to SearchUserGrpDyByDomain.
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                IUsrRetrieval dalUsr = ProviderBL.CreateUsrRetrProvider(_ConnStr);

                if (String.IsNullOrWhiteSpace(filter))
                {
                    dt = dalUsr.GetUserGrpDtByDomain(domainID);
                }
                else
                {
                    dt = dalUsr.SearchUserGrpDyByDomain(domainID, filter);
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.UserGroup, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUserGroup, "Error occurred during retrieving user group!", ex);
            }
            return dt;
        }

        /// <summary>
        /// GetActiveUserGrpDt - Get enabled user group of the specified domain - Admin only
        /// </summary>
        /// <param name="domainID"></param>
        /// <returns></returns>
        public DataTable GetActiveUserGrpDt(Int64 domainID, String filter)
        {
            DataTable dt = new DataTable();
            try
            {
                // Active-group variant with the same gate and filter branching. Errors use the
                // UserGroup group and the GetUserGroup code, like GetUserGroupDt.
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                IUsrRetrieval dalUsr = ProviderBL.CreateUsrRetrProvider(_ConnStr);
                if (String.IsNullOrWhiteSpace(filter))
                {
                    dt = dalUsr.GetActiveUserGrpDtByDomain(domainID);
                }
                else
                {
                    dt = dalUsr.SearchActiveUserGrpDtByDomain(domainID, filter);
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.UserGroup, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUserGroup, "Error occurred during retrieving user group!", ex);
            }
            return dt;
        }

        #endregion // end of "user group"

        #region address book

        /// <summary>
        /// GetDomainAddrBookDt - Get domain address book - Admin only
        /// </summary>
        /// <param name="domainID"></param>
        /// <returns></returns>
        public DataTable GetDomainAddrBookDt(Int64 domainID)
        {
            DataTable dt = new DataTable();
            try
            {
                // Roles up to 2 read the domain's address books through the address-book provider;
                // failures are logged under AddressBook.
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                dt = ProviderBL.CreateABRetrProvider(_ConnStr).GetDomainAddrBookDt(domainID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBook, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDomainAddrBook, "Error occurred during retrieving domain address book!", ex);
            }

            return dt;
        }
        #endregion // end of "address book"

        #region delivery template

        /// <summary>
        /// GetTemplateDt - Get delivery template of the specified domain - Admin only
        /// </summary>
        /// <param name="domainID"></param>
        /// <returns></returns>
        public DataTable GetTemplateDt(Int64 domainID)
        {
            DataTable dt = new DataTable();
            try
            {
                // Roles up to 2 read the domain's delivery templates from the configuration
                // provider; failures are logged under DeliveryTemplate.
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                dt = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetTemplateDtByDomain(domainID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DeliveryTemplate, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetTemplate, "Error occurred during retrieving delivery template!", ex);
            }
            return dt;
        }
        #endregion // end of "delivery template"

        #region instant messenger

        /// <summary>
        /// GetUserAddressDt - Get contact address of the user
        /// </summary>
        /// <param name="userID"></param>
        public DataTable GetUserAddressDt(Int64 userID)
        {
            DataTable dt = new DataTable();
            try
            {
                // Administrative view of another user's own addresses. The parameterless overload
                // further down makes the same provider call for the current user without a role
                // check.
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                dt = ProviderBL.CreateABRetrProvider(_ConnStr).GetSelfAddrDtByUser(userID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Address, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetAddress, "Error occurred during retrieving address!", ex);
            }
            return dt;
        }
        #endregion // end of "instant messenger"

        #region delegation

        /// <summary>
        /// GetUserDelgProfileDt - Get user's delegation profile for administration purpose - user can only delegate, can't be delegated
        /// </summary>
        /// <param name="userID"></param>
        public DataTable GetUserDelgProfileDt(Int64 userID)
        {
            DataTable dt = new DataTable();
            try
            {
                // Two gates run in order. A role above 2 fails first; then comes the target user's
                // USER.DELEGATION.ALLOW setting, checked below.
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // A trimmed value of exactly "0" rejects. Any other text, including an empty one,
                // lets the query run. A null setting makes Trim throw, and the generic catch wraps
                // that as GetDelgProfile.
                if (Retrieval.GetConfigValue(userID, "USER.DELEGATION.ALLOW", _ConnStr).Trim().Equals("0"))
                {
                    throw new GARTEVIOException(ErrorCodeRef.DelgNotAllow, "User[{0}] is not allow to do delegation!");
                }

                dt = ProviderBL.CreateDelgRetrProvider(_ConnStr).GetProfileDtByUser(userID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Delegation, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDelgProfile, "Error occurred during retrieving delegation profile!", ex);
            }
            return dt;
        }

        /// <summary>
        /// GetUnassignedDelegatee - Get list of users can be assigned as delegatee for the specified user - Admin only
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="domainID"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public DataTable GetUnassignedDelegateeDt(Int64 userID, Int64 domainID, String filter)
        {
            DataTable dt = new DataTable ();

            try
            {
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                // Same delegation gate as the profile grid, checked against the target user passed
                // in, not against the caller.
                if (Retrieval.GetConfigValue(userID, "USER.DELEGATION.ALLOW", _ConnStr).Trim().Equals("0"))
                {
                    throw new GARTEVIOException(ErrorCodeRef.DelgNotAllow, "User[{0}] is not allow to do delegation!");
                }

                IDelgRetrieval dalDelg = ProviderBL.CreateDelgRetrProvider(_ConnStr);

                // The domain and target user go to both queries. A blank filter lists every
                // unassigned delegatee, and other text is passed to SearchUnassignedDelegatee.
                if (String.IsNullOrWhiteSpace(filter))
                {
                    dt = dalDelg.GetUnassignedDelegatee(domainID, userID);
                }
                else
                {
                    dt = dalDelg.SearchUnassignedDelegatee(domainID, userID, filter);
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Delegation, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUnassignedDelegatee, "Error occurred during retriving list of unassigned delegatee!", ex);
            }

            return dt;
        }

        /// <summary>
        /// GetDelegateeDt - Get list of assigned delegatee - Admin only
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="profileID"></param>
        /// <returns></returns>
        public DataTable GetDelegateeDt ( Int64 userID, int profileID )
        {
            DataTable dt = new DataTable ();

            try
            {
                // Role gate first, then the delegation setting of userID. Only when both pass are
                // the delegatees of the given profile read.
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                if (Retrieval.GetConfigValue(userID, "USER.DELEGATION.ALLOW", _ConnStr).Trim().Equals("0"))
                {
                    throw new GARTEVIOException(ErrorCodeRef.DelgNotAllow, "User[{0}] is not allow to do delegation!");
                }

                dt = ProviderBL.CreateDelgRetrProvider(_ConnStr).GetDelegateeDt(userID, profileID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Delegation, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDelegatee, "Error occurred during retriving list of delegatees!", ex);
            }

            return dt;
        }

        #endregion // end of "delegation"

        #region document library

        /// <summary>
        /// GetDmnDocFolderDt - Get list of domain document folder
        /// </summary>
        /// <returns></returns>
        public DataTable GetDmnDocFolderDt(Int64 domainID)
        {
            DataTable dt = new DataTable();
            try
            {
                // Roles up to 2 list the domain's document folders through the document provider;
                // failures are logged under DocumentFolder.
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                dt = ProviderBL.CreateDocRetrProvider(_ConnStr).GetDmnDocFolderDtByDomain(domainID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DocumentFolder, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDmnDocFolderList, "Error occurred during retrieving list of domain document folders!", ex);
            }
            return dt;
        }

        #endregion // end of "document library"

        #region fax channel

        /// <summary>
        /// GetChannelDt - Get list of channel of the specified fax agent
        /// </summary>
        /// <param name="agentID"></param>
        public DataTable GetChannelDt(int agentID)
        {
            DataTable dt = new DataTable();
            try
            {
                // Role 1 only. Lists the channels of one fax agent, with agentID passed to the fax
                // provider unchanged.
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                dt = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetChannelDtByAgent(agentID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FaxChannel, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetChannelByID, "Error occurred during retrieving fax channel!", ex);
            }
            return dt;
        }
        #endregion
        #region agent's dialing rule

        public DataTable GetAgentCustomDialRuleDt(int agentID)
        {
            DataTable dt = new DataTable();
            try
            {
                // Role 1 only. Reads the custom dialing rules attached to one fax agent, logging
                // under DialingRule like the domain-level variant.
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                dt = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetCustomDRDtByAgent(agentID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DialingRule, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDialingRuleByAgent, "Error occurred during retrieving agent's dialing rule!", ex);
            }
            return dt;
        }
        #endregion // end of "Agent's dialing rule"

        #region fax channel group

        public DataTable GetChannelGroupDt(int agentID)
        {
            DataTable dt = new DataTable();
            try
            {
                // Role 1 only. Reads the channel groups of one fax agent; failures are logged
                // under ChannelGroup.
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                dt = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetChannelGrpDtByAgent(agentID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.ChannelGroup, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetFaxChannelGrp, "Error occurred during retriving fax channel groups!", ex);
            }
            return dt;
        }
        #endregion // end of "fax channel group"

        #region message queue

        public DataTable GetMsgInQueueDt(int addrTypeID)
        {
            DataTable dt = new DataTable();
            try
            {
                // Role 1 only. addrTypeID is forwarded to GetMessageInQueue as given, so its
                // meaning is fixed by that provider.
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                dt = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetMessageInQueue(addrTypeID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetMsgInQueue, "Error occurred during retrieving messages in queue!", ex);
            }

            return dt;
        }
        #endregion // end of "message queue"

        #region message schedule

        public DataTable GetMsgInScheduleDt(int addrTypeID)
        {
            DataTable dt = new DataTable();
            try
            {
                // Role 1 only. Same pattern as the queue grid, reading scheduled messages for the
                // given address type.
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, "Invalid admin role!");
                }

                dt = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetMessageInSchedule(addrTypeID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetMsgInSchedule, "Error occurred during retrieving messages in schedule!", ex);
            }

            return dt;
        }
        #endregion // end of "message schedule"

        #region message

        #region domain level - manager only

        /// <summary>
        /// SearchDmnMsgDt - Get messages that meet the criteria in the specified domain 
        /// </summary>
        /// <param name="pageNum"></param>
        /// <param name="pageSize"></param>
        /// <param name="orderByField"></param>
        /// <param name="orderByType"></param>
        /// <param name="domainID"></param>
        /// <param name="inclSubDomain"></param>
        /// <param name="userName"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="msgNo"></param>
        /// <param name="trackValue"></param>
        /// <param name="recpName"></param>
        /// <param name="faxAddr"></param>
        /// <param name="email"></param>
        /// <param name="status"></param>
        /// <param name="msgType"></param>
        /// <param name="isFailed"></param>
        /// <param name="routingInfo"></param>
        /// <param name="keywords"></param>
        public DataTable SearchDmnMsgDt ( 
            int pageNum,
            int pageSize,
            String orderByField,
            OrderBy orderByType,
            Int64 domainID, 
            Boolean inclSubDomain, 
            String userName, 
            Boolean fixUserName,
            String fromDate, 
            String toDate, 
            String msgNo, 
            Boolean fixMsgNo,
            String trackValue,
            Boolean fixTrackValue, 
            String recpName,
            Boolean fixRecpName, 
            String faxAddr,
            Boolean fixFaxAddr, 
            String email,
            Boolean fixEmail,
            String localCSID,
            Boolean fixLocalCSID,
            String subject,
            Boolean fixSubject,
            String status,
            MsgType msgType,
            YesNoOption isFailed,
            YesNoOption isHeld,
            String routingInfo,
            Boolean fixRoutingInfo,
            YesNoOption isPrinted,
            YesNoOption isSave,
            String keywords )
        {
            DataTable dt = new DataTable ();
            try
            {
                // Roles up to 2 may search any domain passed in, optionally including sub-domains.
                if (this._RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }
                // Reset so a stale count from an earlier grid is not reported if the provider
                // fails before writing the out argument.
                _ItemCount = 0;
                // Enum filters become strings: a None or NONE value turns into "" (no filter),
                // MsgType and YesNoOption become their integer text, and OrderBy becomes its name.
                // The provider's order is positional and differs from this method's: keywords
                // comes before the fix flags, and fixUserName stays beside userName, so reordering
                // here silently swaps filters.
                dt = ProviderBL.CreateMsgRetrProvider(_ConnStr).SearchDomainMsgDt(
                        domainID,
                        inclSubDomain,
                        userName,
                        fixUserName,
                        fromDate,
                        toDate,
                        msgNo,
                        trackValue,
                        recpName,
                        faxAddr,
                        email,
                        localCSID,
                        subject,
                        status,
                        msgType == MsgType.None ? String.Empty : ((int)msgType).ToString (),
                        isFailed == YesNoOption.None ? String.Empty : ((int)isFailed).ToString(),
                        isHeld == YesNoOption.None ? String.Empty : ((int)isHeld).ToString(),
                        routingInfo,
                        keywords,
                        fixMsgNo,
                        fixSubject,
                        fixTrackValue,
                        fixRecpName,
                        fixFaxAddr,
                        fixEmail,
                        fixLocalCSID,
                        fixRoutingInfo,
                        isPrinted == YesNoOption.None ? String.Empty : ((int)isPrinted).ToString(),
                        isSave == YesNoOption.None ? String.Empty : ((int)isSave).ToString(),
                        pageNum,
                        pageSize,
                        orderByField,
                        orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),
                        out _ItemCount,
                        UserHelper.GetUserCulture(_UserID, _ConnStr)
                    );
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.SearchMsg, "Error occurred during searching message!", ex);
            }

            return dt;
        }
        #endregion // end of "domain level"

        #region user level

        #region No message search

        /// <summary>
        /// SearchUserDt - Get user that meet the criteria in the specified domain 
        /// </summary>
        /// <param name="pageNum"></param>
        /// <param name="pageSize"></param>
        /// <param name="orderByField"></param>
        /// <param name="orderByType"></param>
        /// <param name="domainID"></param>
        /// <param name="inclSubDomain"></param>
        /// <param name="userName"></param>
        /// <param name="displayName"></param>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        /// <param name="preferAddr"></param>
        /// <param name="compName"></param>
        /// <param name="isActive"></param>
        /// <param name="isSync"></param>
        /// <param name="isExtAuth"></param>
        public DataTable SearchUserDt ( 
                int pageNum,
                int pageSize, 
                String orderByField,
                OrderBy orderByType,
                Int64 domainID,
                Boolean inclSubDomain,
                String userName,
                String displayName,
                String firstName,
                String lastName,
                String preferAddr,
                String compName, 
                YesNoOption isActive,
                YesNoOption isSync,
                YesNoOption isExtAuth
            )
        {
            DataTable dt = new DataTable ();
            try
            {
                // Roles up to 2. The user profile search is paged and fills _ItemCount like the
                // message searches.
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }
                _ItemCount = 0;
                // YesNoOption values become "True" or "False" through Convert.ToBoolean(int),
                // which gives False only for 0. An option whose integer value is 0 sends "False",
                // and any nonzero value sends "True". The message searches send integer text
                // instead.
                dt = ProviderBL.CreateUsrRetrProvider(_ConnStr).SearchUserProfileGrid(
                        domainID,
                        inclSubDomain,
                        userName,
                        displayName,
                        firstName,
                        lastName,
                        preferAddr,
                        compName,
                        isActive == YesNoOption.None ? String.Empty : Convert.ToBoolean((int)isActive).ToString (),
                        isSync == YesNoOption.None ? String.Empty :Convert.ToBoolean((int)isSync).ToString(),
                        isExtAuth == YesNoOption.None ? String.Empty : Convert.ToBoolean((int)isExtAuth).ToString(),
                        pageNum,
                        pageSize,
                        orderByField,
                        orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),
                        out _ItemCount
                    );
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.User, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.SearchUser, "Error occurred during searching users!", ex);
            }
            return dt;
        }

        #endregion // end of "No message search"

        #region action log

        public DataTable GetActionLogDt(int pageNum, int pageSize, string orderByField, OrderBy orderByType,
                                        string startDate, string endDate, string actionGrp, string actionTitle,
                                        string searchPriUser, string searchSecUser, int isError)
        {
            DataTable dt = new DataTable();
            try
            {
                // Roles up to 2 may read the action log; the rejection is logged under General.
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                _ItemCount = 0;

                // Dates, action group and title, the two user searches and isError go to the
                // provider as given. The domain is this instance's _DomainID, not a parameter, and
                // the user's culture is passed along.
                dt = ProviderBL.CreateLogRetrProvider(_ConnStr).GetActionGrid(pageNum, pageSize, orderByField,
                                                                              orderByType == OrderBy.NONE
                                                                                  ? string.Empty
                                                                                  : orderByType.ToString(),
                                                                              startDate, endDate, actionGrp,
                                                                              actionTitle, searchPriUser, searchSecUser,
                                                                              isError, out _ItemCount,
                                                                              UserHelper.GetUserCulture(_UserID,
                                                                                                        _ConnStr), _DomainID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.General, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetActionLog, "Error occurred during retrieving action log!", ex);
            }

            return dt;
        }
        #endregion // end of "action log"

        #region error log

        public DataTable GetErrorLogDt ( 
            int pageNum,
            int pageSize, 
            String orderByField,
            OrderBy orderByType
            )
        {
            DataTable dt = new DataTable();
            try
            {
                // Roles up to 2. The error log grid takes only paging and sort arguments, with no
                // domain or culture.
                if (_RoleID > 2)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
                }

                _ItemCount = 0;
                dt = ProviderBL.CreateLogRetrProvider(_ConnStr).GetErrorGrid(
                        pageNum,
                        pageSize,
                        orderByField,
                        orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),
                        out _ItemCount
                    );
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.General, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetErrorLog, "Error occurred during retrieving error log!", ex);
            }
            return dt;
        }
        #endregion // end of "error log"

        #region fax agent

        /// <summary>
        /// GetFaxAgentStatusDt - Get list of fax agents with their current status
        /// </summary>
        /// <returns></returns>
        public DataTable GetFaxAgentStatusDt()
        {
            DataTable dt = new DataTable();
            try
            {
                // Role 1 only. This method raises and wraps with numeric codes instead of
                // ErrorCodeRef members.
                if (_RoleID != 1)
                {
                    throw new GARTEVIOException(2000001, "Invalid admin role!");
                }

                // The agent status rows arrive with three encrypted license columns, which are
                // decrypted below.
                dt = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetAgentStatusDt();

                // Each row is changed in place, so the returned rows hold plain values. Under
                // DataTable rules this also marks unchanged rows as Modified.
                foreach (DataRow row in dt.Rows)
                {
                    // Each cell is converted to text and trimmed before decryption. A missing
                    // column raises ArgumentException, which the generic catch wraps.
                    row["xLicCode"] = InfoSecure.GARTEVIODecrypt(row["xLicCode"].ToString().Trim(), "LICENSE-KEY-PLACEHOLDER");
                    row["xLicStatus"] = InfoSecure.GARTEVIODecrypt(row["xLicStatus"].ToString().Trim(), "LICENSE-KEY-PLACEHOLDER");
                    row["xLicEvalInfo"] = InfoSecure.GARTEVIODecrypt(row["xLicEvalInfo"].ToString().Trim(), "LICENSE-KEY-PLACEHOLDER");
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(6000040, "Error occurred during searching message!", ex);
            }
            return dt;
        }
        #endregion // end of "fax agent"

        #region my message
        public DataTable GetUserMsgDt ( 
            int pageNum,
            int pageSize, 
            String orderByField,
            OrderBy orderByType,
            Int32 folderID,
            String quickSearch
            )
        {
            DataTable dt = new DataTable();
            try
            {
                // No role check: the query is scoped by passing _UserID, so any role sees only its
                // own messages in the chosen folder.
                _ItemCount = 0;
                dt = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetUserMsgDt (
                        _UserID,
                        folderID,
                        quickSearch,
                        pageNum,
                        pageSize,
                        orderByField,
                        orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),                        
                        out _ItemCount
                    );
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetMessage, "Error occurred during retrieving message!", ex);
            }

            return dt;
        }

        #endregion // end of "my message"

        #region in approval
        public DataTable GetApprovalMsgDt ( 
            ApprovalFilter appFilter,
            String quickSearch,
            int pageNum,
            int pageSize, 
            String orderByField,
            OrderBy orderByType
            )
        {
            DataTable dt = new DataTable();
            try
            {
                // No role check. appFilter is cast to its integer value, and the approval query is
                // scoped to _UserID.
                _ItemCount = 0;
                dt = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetApprovalGrid(
                        _UserID,
                        (int)appFilter,
                        quickSearch,
                        pageNum,
                        pageSize,
                        orderByField,
                        orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),
                        out _ItemCount
                    );
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Approval, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetMessage, "Error occurred during retrieving message!", ex);
            }
            return dt;
        }
        #endregion // end of "in approval"

        #region message history
        public DataTable GetMsgHistory(Int64 msgID)
        {
            DataTable dt = new DataTable ();
            try
            {
                // No role or ownership check here; the history is read purely by message ID.
                dt = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetMsgHistory(msgID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.MessageHistory, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetMsgHistory, "Error occurred during retriving message history!", ex);
            }

            return dt;
        }
        #endregion // end of " message history"

        #region delegated user action trail
        public DataTable GetDelgActionTrail(Int64 msgID)
        {
            DataTable dt = new DataTable ();
            try
            {
                // Reads the delegation action trail of one message by ID, without a role check;
                // failures are logged under Delegation.
                dt = ProviderBL.CreateDelgRetrProvider(_ConnStr).GetDelgActionTrail(msgID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Delegation, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDelgActionTrail, "Error occurred during retriving delegation's action trail!", ex);
            }

            return dt;
        }
        #endregion // end of "delegated user action trail"

        #region get message content
        public DataTable GetMessageContent(Int64 xsactID)
        {
            DataTable dt = new DataTable ();
            try
            {
                // Reads message content by transaction ID, without a role check; failures are
                // logged under MessageContent.
                dt = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetMessageContent(xsactID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.MessageContent, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetMsgContent, "Error occurred during retrieving message content!", ex);
            }
            return dt;

        }

        #endregion // end of "get message content"

        #region User Reply Grid
        public DataTable GetUserReplyGrid (
                int pageNum,
                int pageSize,
                String orderByField,
                String orderByType,
                out int itemCount
            )
        {
            // The count goes to the caller's out parameter instead of _ItemCount, so ItemCount is
            // not updated by this grid.
            itemCount = 0;
            DataTable dt = new DataTable ();

            try
            {
                // orderByType is a string here and is passed through as-is, with no OrderBy
                // translation.
                dt = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetReplyGrid(this._UserID, pageNum, pageSize, orderByField, orderByType, out itemCount);
            }
            catch (GARTEVIOException ex)
            {
                // Neither catch logs or wraps; each passes the exception on.
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return dt;
        }
        #endregion  // end of "User Reply Grid"

        #region get fax address
        public DataTable GetFaxAddrDt(String addrBookID, String filter, List<Byte[]> csvBytes)
        {
            DataTable dt = new DataTable ();
            try
            {
                // addrBookID must be "<id>|<type>", where the type is the integer value of an
                // AddrBookRefType. "7|3" gives id "7" and type 3. A value without a '|' makes
                // values[1] throw IndexOutOfRangeException, and a non-numeric type throws
                // FormatException.
                String[] values = addrBookID.Split(new Char[] { '|' });
                String id = values[0].Trim();
                Int32 addrBookType = Convert.ToInt32(values[1].Trim());

                // The id is used differently per source: as a numeric book ID, as an Exchange
                // folder ID, or not at all for the personal and CSV cases.
                switch (addrBookType)
                {
                    case (int)AddrBookRefType.DomainAddrBook:
                    case (int)AddrBookRefType.PersonalAddrBook:
                    case (int)AddrBookRefType.SharedContactGroup:
                        IABRetrieval dalAB = ProviderBL.CreateABRetrProvider(this._ConnStr);
                        // The personal book ignores id and reads the user's shared-contact fax
                        // addresses. The domain book and shared contact group look up fax
                        // addresses by the numeric id.
                        if (addrBookType == (int)AddrBookRefType.PersonalAddrBook)
                        {
                            dt = dalAB.GetSharedContactFaxAddrDtByUser(this._UserID);
                        }
                        else
                        {
                            dt = dalAB.GetFaxAddrDtByAddrBook(Convert.ToInt32(id));
                        }
                        break;

                    case (int)AddrBookRefType.LDAPType:
                    case (int)AddrBookRefType.SQLType:
                        // LDAP and SQL books are read live from the external source, using the
                        // book record and the user's name. Passing true here differs from
                        // GetExtDmnABContactDt, which passes false.
                        AddrBook ab = ProviderBL.CreateABRetrProvider(this._ConnStr).GetDomainAddrBookByID(Convert.ToInt32(id));
                        User user = Retrieval.GetUserByID(this._UserID, this._ConnStr);
                        dt = UserHelper.ReadExtSourceData(this._UserID, ab, user.UserName, filter, true, (int)AddressType.none, this._ConnStr);
                        break;

                    case (int)AddrBookRefType.Exchange:
                        // The private overload is called with getFaxAddrOnly true and no
                        // address-type filter.
                        dt = GetExchContactsDt(id, true, (int)AddressType.none);
                        break;

                    case (int)AddrBookRefType.BroadcastCSV:
                        // For broadcast CSV the filter argument serves as the CSV format string,
                        // and csvBytes supplies the uploaded files.
                        dt = GetBroadcastCSV(filter, csvBytes);
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Unlike the other methods, every exception is logged under AddressBook and
                // rethrown unwrapped, so callers may see raw system exceptions.
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.AddressBook, ErrorLevel.Error);
                throw ex;
            }

            // An address book type that matches no case leaves the initial empty table, which is
            // returned without error.
            return dt;
        }

        private DataTable GetBroadcastCSV(String csvFormat, List<Byte[]> csvByteList)
        {
            DataTable csvTable = new DataTable ();
            // Fixed leading columns; imported CSV fields are copied into them by position.
            csvTable.Columns.Add("xCompanyName");
            csvTable.Columns.Add("xDisplayName");
            csvTable.Columns.Add("xDisplayAddress");
            // Adds one column per tracking configuration of the user, named by its display label
            // and tagged with its TrackCfgID. Two configurations with the same label make
            // Columns.Add throw DuplicateNameException.
            foreach (TrackRec tCfg in ProviderBL.CreateCfgRetrProvider(_ConnStr).GetConfigListByUser(_UserID))
            {
                csvTable.Columns.Add(tCfg.DisplayLabel);
                csvTable.Columns[tCfg.DisplayLabel].ExtendedProperties.Add("ConfigID", tCfg.TrackCfgID);
            }
            // Sequence column added last; the copy loop below skips it by index, and DataTable
            // fills it itself.
            csvTable.Columns.Add("xSeq", typeof(Int32));
            // Numbering starts at 1 and continues across files: two files of 3 rows each give 1 to
            // 6.
            csvTable.Columns["xSeq"].AutoIncrement = true;
            csvTable.Columns["xSeq"].AutoIncrementSeed = 1;
            csvTable.Columns["xSeq"].AutoIncrementStep = 1;

            // The same table object serves as the reader's template; it is not a copy.
            DataTable sampleTable = csvTable;
            foreach (Byte[] csvContent in csvByteList)
            {
                // Each upload is written to a temporary file, because the CSV reader works from a
                // file name.
                String tempFileName = Importer.SaveCSVImportToTemp(csvContent);

                // Read csv file
                DataTable rawCSV = new CSV(tempFileName, false, csvFormat).ReadDataSource(sampleTable);

                // Copy records into old table
                foreach (DataRow importRow in rawCSV.Rows)
                {
                    DataRow retRow = csvTable.NewRow();
                    // Copies by position up to the last non-sequence column, and stops early when
                    // the file has fewer columns. With two tracking columns the table has 6
                    // columns, so indexes 0 to 4 are copied; a 4-column file copies 0 to 3 and
                    // then breaks.
                    for (int importIndex = 0; importIndex < csvTable.Columns.Count - 1; importIndex++)
                    {
                        if (rawCSV.Columns.Count - 1 < importIndex)
                            break;
                        retRow[importIndex] = importRow[importIndex];
                    }

                    // Adding the row appends it to the table that is returned.
                    csvTable.Rows.Add(retRow);
                }

                // delete temporary csv file
                try
                {
                    // A failed delete is ignored, so the import still succeeds and the temporary
                    // file is left behind.
                    System.IO.File.Delete(tempFileName);
                }
                catch (System.Exception)
                {
                }
            }

            // Returns the accumulated rows of every uploaded file.
            return csvTable;
        }
        #endregion  // end of "get fax address"

        #region get ab for personal and domain

        public DataTable GetAddrBookContactDt(
                int pageNum,
                int pageSize,
                String orderByField,
                OrderBy orderByType,
                int addrBookID,
                String filter
                    )
        {
            DataTable dt = new DataTable ();
            try
            {
                // Paged contact grid of one address book. It makes the same provider call as
                // GetIntDmnABContactDt, but errors are logged under AddressBook instead of
                // Contact.
                _ItemCount = 0;
                dt = ProviderBL.CreateABRetrProvider(_ConnStr).GetContactGrid(
                        addrBookID,
                        filter,
                        pageNum,
                        pageSize,
                        orderByField,
                        orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),
                        out _ItemCount);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBook, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetContact, "Error occurred during retrieving contact!", ex);
            }
            return dt;
        }

        #region personal group contact

        public DataTable GetGroupContactDt(Int64 grpID)
        {
            DataTable dt = new DataTable ();
            try
            {
                // Contacts of one personal group, looked up by group ID with no paging, so
                // ItemCount is not touched.
                dt = ProviderBL.CreateABRetrProvider(_ConnStr).GetContactGrpDtByID(grpID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.ContactGroup, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetContact, "Error occurred during retrieving contact!", ex);
            }

            return dt;
        }
        #endregion // end of personal group contact

        #region shared contact

        public DataTable GetSharedContactDt(
            int pageNum,
            int pageSize,
            String orderByField,
            OrderBy orderByType,
            String filter
                )
        {
            DataTable dt = new DataTable ();
            try
            {
                // Paged shared contacts visible to _UserID; the filter is passed to the provider
                // as given.
                _ItemCount = 0;
                dt = ProviderBL.CreateABRetrProvider(_ConnStr).GetSharedContactGrid(
                        _UserID,
                        filter,
                        pageNum,
                        pageSize,
                        orderByField,
                        orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),
                        out _ItemCount);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Contact, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetSharedContact, "Error occurred during retrieving shared contacts!", ex);
            }

            return dt;
        }
        #endregion // end of "shared contact"

        #region external domain book ([LDAP|Database])
        public DataTable GetExtDmnABContactDt(Int32 addrBookID, String filter, Int32 filterAddrType)
        {
            DataTable extSourceTable = new DataTable ();
            try
            {
                AddrBook ab = ProviderBL.CreateABRetrProvider(this._ConnStr).GetDomainAddrBookByID(addrBookID);
                // A book ID that no record matches becomes a plain Exception, which the generic
                // catch wraps as GetContact.
                if (ab == null)
                {
                    throw new System.Exception();
                }

                User user = Retrieval.GetUserByID(this._UserID, this._ConnStr);

                // The user is reloaded because the external source read needs the user name.
                // filterAddrType narrows the result, and the public two-argument overload passes
                // AddressType.none.
                extSourceTable = UserHelper.ReadExtSourceData(this._UserID, ab, user.UserName, filter, false, filterAddrType, this._ConnStr);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Contact, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetContact, "Error occurred during retrieving contact!", ex);
            }

            return extSourceTable;

        }
        #endregion // end of "external domain book ([LDAP|Database])"

        #region internal domain book

        public DataTable GetIntDmnABContactDt(
            int pageNum,
            int pageSize,
            String orderByField,
            OrderBy orderByType,
            int addrBookID,
            String searchStr
            )
        {
            DataTable dt = new DataTable ();
            try
            {
                _ItemCount = 0;
                // Same call as GetAddrBookContactDt, with searchStr as the filter; it differs only
                // in logging under Contact.
                dt = ProviderBL.CreateABRetrProvider(_ConnStr).GetContactGrid(
                        addrBookID,
                        searchStr,
                        pageNum,
                        pageSize,
                        orderByField,
                        orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),
                        out _ItemCount);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Contact, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetContact, "Error occurred during retrieving contact!", ex);
            }
            return dt;
        }
        #endregion // end of "internal domain book"

        #region Exchange Contact
        public DataTable GetExchContactsDt(String exchFolderID, Int32 filterAddrType)
        {
            // Public entry point: it keeps every address, not only fax, and applies the given
            // address-type filter.
            return this.GetExchContactsDt(exchFolderID, false, filterAddrType);
        }

        /// <summary>
        /// Get exchange contact by adress type
        /// </summary>
        /// <param name="exchFolderID"></param>
        /// <param name="getFaxAddrOnly">True - Fax address only</param>
        /// <param name="filterAddrType">0 - All</param>
        /// <returns></returns>
        private DataTable GetExchContactsDt(String exchFolderID, Boolean getFaxAddrOnly, Int32 filterAddrType)
        {
            DataTable dt = new DataTable ();
            // The schema is defined here because the Exchange contact list is bound into this
            // table rather than read from the database.
            dt.Columns.Add("xDisplayName");
            dt.Columns.Add("xCompanyName");
            dt.Columns.Add("xAddressTypeID", typeof(Int32));
            dt.Columns.Add("xAddress");
            dt.Columns.Add("xNotifyAddress");
            dt.Columns.Add("xIsRRSOn", typeof(Boolean));
            dt.Columns.Add("xIsRRFOn", typeof(Boolean));
            dt.Columns.Add("xCanonicalAddress");
            dt.Columns.Add("xDisplayAddress");
            dt.Columns.Add("xSeq", typeof(Int32));
            // Rows get 1, 2, 3 and so on as UserHelper.BindECListToDt adds them.
            dt.Columns["xSeq"].AutoIncrement = true;
            dt.Columns["xSeq"].AutoIncrementSeed = 1;
            dt.Columns["xSeq"].AutoIncrementStep = 1;
            // The receipt flags default to false, so rows added without them still hold a Boolean.
            dt.Columns["xIsRRSOn"].DefaultValue = false;
            dt.Columns["xIsRRFOn"].DefaultValue = false;

            try
            {
                // The email attachment format setting of the user goes to the binder along with
                // the contacts.
                String emailFmt = Retrieval.GetConfigValue(this._UserID, "RENDER.EMAIL.ATTACHMENT.FORMAT", _ConnStr);
                User user = Retrieval.GetUserByID(this._UserID, this._ConnStr);
                // The external profile is fetched with the user's DomainID. If none exists, a
                // plain Exception is thrown and then wrapped as GetExchangeContact.
                ExtProfile extProfile = ProviderBL.CreateCfgRetrProvider(this._ConnStr).GetExtProfileByID(user.DomainID);
                if (extProfile == null)
                {
                    throw new System.Exception();
                }

                // Exchange domain, user name and password are read from the user's general
                // settings, not from the profile.
                List<UserConfig> userConfigList = ProviderBL.CreateUsrRetrProvider(this._ConnStr).GetGeneralSetting(this._UserID);
                String domainName = UserHelper.LookupUserConfig(userConfigList, "USER.EXCHANGE.DOMAIN");
                String exchUserName = UserHelper.LookupUserConfig(userConfigList, "USER.EXCHANGE.USERNAME");
                String password = UserHelper.LookupUserConfig(userConfigList, "USER.EXCHANGE.PASSWORD");

                List<ExchContact> ecList = new List<ExchContact>();
                // The version text is trimmed and matched exactly: "2003" uses WebDAV, "2007" the
                // 2007 web service, and "2007SP1" the newer service in SP1 mode.
                if (extProfile.ExchangeVersion.Trim().Equals("2003"))
                {
                    ecList = new ExchangeSearch(new WebDAVConnection(extProfile.ExchangeServer, domainName, exchUserName, password, extProfile.FBAEnabled)).SearchExchByAddrBook(exchFolderID);           // Exchange 2003 
                }
                else if (extProfile.ExchangeVersion.Trim().Equals("2007"))
                {
                    ecList = new BRIRONIX.EA.Exch._2007.Exch2007WS(extProfile.ExchangeServer, domainName, exchUserName, password).GetExchContactListByFolder(exchFolderID);  // Exchange 2007
                }
                else if (extProfile.ExchangeVersion.Trim().Equals("2007SP1"))
                {
                    ecList = new BRIRONIX.EA.ExtSource.Exch._2010.ExchWS(extProfile.ExchangeServer, domainName, exchUserName, password, BRIRONIX.EA.ExtSource.Exch._2010.ExchVersion.Exchange2007_SP1).GetExchContactListByFolder(exchFolderID); // Exchange 2007 SP1
                }
                else
                {
                    // Any other version text, including an empty string, falls through to the
                    // newer web service in Exchange2010 mode.
                    ecList = new BRIRONIX.EA.ExtSource.Exch._2010.ExchWS(extProfile.ExchangeServer, domainName, exchUserName, password, BRIRONIX.EA.ExtSource.Exch._2010.ExchVersion.Exchange2010).GetExchContactListByFolder(exchFolderID); // Exchange 2010
                }

                // The binder fills the prepared table from the contact list, applying the fax-only
                // flag and the address-type filter.
                dt = UserHelper.BindECListToDt(dt, ecList, emailFmt, getFaxAddrOnly, filterAddrType);

            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Contact, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetExchangeContact, "Error occurred during retrieving exchange contacts!", ex);
            }
            return dt;
        }
        #endregion

        #region get ab for message control

        public DataTable GetMsgContactAddrDt(
            int pageNum,
            int pageSize,
            String orderByField,
            OrderBy orderByType,
            int addrBookID,
            String filter,
            Int32 filterAddrType
            )
        {
            DataTable dt = new DataTable ();
            try
            {
                _ItemCount = 0;
                // A positive _DelegatorID replaces the current user as the contact owner, so a
                // delegate sees the delegator's addresses.
                dt = ProviderBL.CreateABRetrProvider(_ConnStr).GetMsgContactDt(
                        _DelegatorID > 0 ? _DelegatorID : _UserID,
                        addrBookID,
                        filter,
                        filterAddrType,
                        pageNum,
                        pageSize,
                        orderByField,
                        orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),
                        out _ItemCount);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Address, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetAddress, "Error occurred during retrieving address!", ex);
            }
            return dt;
        }
        #endregion // end of "get ab for message control"

        #region get shared contact for message control

        public DataTable GetSharedContactAddrDt(Int32 filterAddrType)
        {
            DataTable dt = new DataTable ();
            try
            {
                IABRetrieval dalAB = ProviderBL.CreateABRetrProvider(this._ConnStr);
                // AddressType.none selects the unfiltered provider overload; any other value is
                // passed as a filter.
                if (filterAddrType == (int)AddressType.none)
                {
                    dt = dalAB.GetSharedContactAddrDtByUser(_DelegatorID > 0 ? _DelegatorID : _UserID);
                }
                else
                {
                    dt = dalAB.GetSharedContactAddrDtByUser(_DelegatorID > 0 ? _DelegatorID : _UserID, filterAddrType);
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Address, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetAddress, "Error occurred during retrieving address!", ex);
            }
            return dt;
        }
        #endregion // end of "get shared contact for message control"

        #region overloads for all address types

        public DataTable GetExtDmnABContactDt(Int32 addrBookID, String filter)
        {
            // Two-argument overload that asks for every address type.
            return this.GetExtDmnABContactDt(addrBookID, filter, (int)AddressType.none);
        }

        public DataTable GetExchContactsDt(String exchFolderID)
        {
            // Single-argument overload with no address-type filter; it reaches the private method
            // with getFaxAddrOnly false.
            return this.GetExchContactsDt(exchFolderID, (int)AddressType.none);
        }

        public DataTable GetMsgContactAddrDt(
            int pageNum,
            int pageSize,
            String orderByField,
            OrderBy orderByType,
            int addrBookID,
            String filter
            )
        {
            // Same as the full overload, with every address type included.
            return this.GetMsgContactAddrDt(pageNum, pageSize, orderByField, orderByType, addrBookID, filter, (int)AddressType.none);
        }

        public DataTable GetSharedContactAddrDt()
        {
            // Parameterless overload listing shared contacts of all address types for the current
            // owner.
            return this.GetSharedContactAddrDt((int)AddressType.none);
        }

        #endregion // end of "overloads for all address types"
        #endregion  // end of "get ab for personal and domain"

        #region document

        public DataTable GetDocumentDt(
            int pageNum,
            int pageSize,
            String orderByField,
            OrderBy orderByType,
            int folderID,
            String filter
            )
        {
            DataTable dt = new DataTable ();
            try
            {
                _ItemCount = 0;
                // Paged documents of one folder. The user ID is not passed, so the provider scopes
                // by folderID alone.
                dt = ProviderBL.CreateDocRetrProvider(_ConnStr).GetUserDocGrid(
                        pageNum,
                        pageSize,
                        orderByField,
                        orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),
                        folderID,
                        filter,
                        out _ItemCount);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDocumentList, "Error occurred during retrieving list of documents!", ex);
            }
            return dt;
        }

        #region share document
        public DataTable GetSharedDocumentDt(
            int pageNum,
            int pageSize,
            String orderByField,
            OrderBy orderByType,
            String filter
            )
        {
            DataTable dt = new DataTable ();
            try
            {
                _ItemCount = 0;
                // Paged documents shared with _UserID; the filter narrows them.
                dt = ProviderBL.CreateDocRetrProvider(_ConnStr).GetSharedDocGrid(
                        pageNum,
                        pageSize,
                        orderByField,
                        orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),
                        _UserID,
                        filter,
                        out _ItemCount);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetSharedDocList, "Error occurred during retrieving list of shared documents!", ex);
            }
            return dt;
        }
        #endregion // end of "share document"
        #endregion // end of "document"

        #endregion

        #endregion // end of "message"

        #endregion // end of "Grids in Directory page"

        #region Grids in Message Control page

        /// <summary>
        /// GetUserAddressDt - Get Contacts list of the current user [Instant Messenger]
        /// </summary>
        /// <returns></returns>
        public DataTable GetUserAddressDt()
        {
            // No role check: any user reads their own addresses, using the same provider call as
            // the administrative overload.
            DataTable tempDataTable = new DataTable ();
            try
            {
                // Read database
                tempDataTable = ProviderBL.CreateABRetrProvider(_ConnStr).GetSelfAddrDtByUser(_UserID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Address, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetAddress, "Error occurred during retrieving address!", ex);
            }
            return tempDataTable;
        }
        
        #region delegation

        /// <summary>
        /// GetUserDelgProfileDt - Get delegation profile of the current user
        /// </summary>
        public DataTable GetUserDelgProfileDt()
        {
            DataTable dt = new DataTable ();
            try
            {
                // Self-service variant: no role gate, only the caller's own USER.DELEGATION.ALLOW
                // setting, where a trimmed "0" rejects.
                if (Retrieval.GetConfigValue(_UserID, "USER.DELEGATION.ALLOW", _ConnStr).Trim().Equals("0"))
                {
                    throw new GARTEVIOException(ErrorCodeRef.DelgNotAllow, "User[{0}] is not allow to do delegation!");
                }
                dt = ProviderBL.CreateDelgRetrProvider(_ConnStr).GetProfileDtByUser(_UserID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Delegation, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDelgProfile, "Error occurred during retrieving delegation profile!", ex);
            }
            return dt;
        }
        
        /// <summary>
        /// GetUnassignedDelegateeDt - Get list of unassigned delegatee for the current user
        /// </summary>
        /// <param name="domainID"></param>
        /// <param name="filter"></param>
        public DataTable GetUnassignedDelegateeDt(Int64 domainID, String filter)
        {
            DataTable dt = new DataTable ();

            try
            {
                // Checks the caller's delegation setting, then lists unassigned delegatees for
                // _UserID in the given domain.
                if (Retrieval.GetConfigValue(_UserID, "USER.DELEGATION.ALLOW", _ConnStr).Trim().Equals("0"))
                {
                    throw new GARTEVIOException(ErrorCodeRef.DelgNotAllow, "User[{0}] is not allow to do delegation!");
                }

                IDelgRetrieval dalDelg = ProviderBL.CreateDelgRetrProvider(_ConnStr);

                // A blank filter lists every unassigned delegatee; other text goes to the search
                // query.
                if (String.IsNullOrWhiteSpace(filter))
                {
                    dt = dalDelg.GetUnassignedDelegatee(domainID, _UserID);
                }
                else
                {
                    dt = dalDelg.SearchUnassignedDelegatee(domainID, _UserID, filter);
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Delegation, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUnassignedDelegatee, "Error occurred during retriving list of unassigned delegatee!", ex);
            }

            return dt;
        }

        /// <summary>
        /// GetDelegateeDt - Get list of assigned delegatee for the current user
        /// </summary>
        /// <param name="profileID"></param>
        public DataTable GetDelegateeDt(int profileID)
        {
            DataTable dt = new DataTable ();

            try
            {
                // Checks the caller's delegation setting before listing the delegatees of their
                // profile.
                if (Retrieval.GetConfigValue(_UserID, "USER.DELEGATION.ALLOW", _ConnStr).Trim().Equals("0"))
                {
                    throw new GARTEVIOException(ErrorCodeRef.DelgNotAllow, "User[{0}] is not allow to do delegation!");
                }

                dt = ProviderBL.CreateDelgRetrProvider(_ConnStr).GetDelegateeDt(_UserID, profileID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Delegation, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetDelegatee, "Error occurred during retriving list of delegatees!", ex);
            }

            return dt;
        }

        #endregion // end of "delegation"

        #region Route setting

        /// <summary>
        /// GetUserRouteSetting - Get user's route setting
        /// </summary>
        /// <returns></returns>
        public DataTable GetUserRouteSetting()
        {
            DataTable dt = new DataTable ();
            try
            {
                // Reads the route setting of _UserID with no role check; failures are logged under
                // InboundRoute.
                dt = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetRouteSetting(_UserID);
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.InboundRoute, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.GetUserRouteSetting, "Error occurred during retrieving user's route setting!", ex);
            }
            return dt;
        }

        #endregion // end of "Route setting" 
        
        #region Search message

        #region message
        /// <summary>
        /// GetSearchMsgDt - Get messages that meet the criteria 
        /// </summary>
        /// <param name="pageNum"></param>
        /// <param name="pageSize"></param>
        /// <param name="orderByField"></param>
        /// <param name="orderByType"></param>
        /// <param name="searchDomain"></param>
        /// <param name="userName"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="msgNo"></param>
        /// <param name="trackValue"></param>
        /// <param name="recpName"></param>
        /// <param name="faxAddr"></param>
        /// <param name="email"></param>
        /// <param name="status"></param>
        /// <param name="msgType"></param>
        /// <param name="isFailed"></param>
        /// <param name="routingInfo"></param>
        /// <param name="keywords"></param>
        public DataTable SearchUsrMsgDt(
            int pageNum,
            int pageSize,
            String orderByField,
            OrderBy orderByType,
            Boolean searchDomain,
            String userName, 
            Boolean fixUserName,
            String fromDate, 
            String toDate, 
            String msgNo, 
            Boolean fixMsgNo,
            String trackValue,
            Boolean fixTrackValue,
            String recpName, 
            Boolean fixRecpName,
            String faxAddr,
            Boolean fixFaxAddr, 
            String email,
            Boolean fixEmail,
            String localCSID,
            Boolean fixLocalCSID,
            String subject,
            Boolean fixSubject,
            String status,
            MsgType msgType,
            YesNoOption isFailed,
            YesNoOption isHeld,
            String routingInfo,
            Boolean fixRoutingInfo,
            YesNoOption isPrinted,
            YesNoOption isSave,
            String keywords )
        {
            DataTable dt = new DataTable ();

            try
            {
                // Reset before either branch, so both searches start from a zero count.
                _ItemCount = 0;
                IMsgRetrieval dalMsg = ProviderBL.CreateMsgRetrProvider(_ConnStr);

                // Every role except 4 searches the instance's own domain, with searchDomain as the
                // include-sub-domain flag. Role 4 takes the own-messages branch below.
                if (this._RoleID != 4)
                {

                    // Same positional order and enum-to-string translation as SearchDmnMsgDt, but
                    // the domain is always _DomainID.
                    dt = dalMsg.SearchDomainMsgDt(
                            _DomainID,
                            searchDomain,
                            userName,
                            fixUserName,
                            fromDate,
                            toDate,
                            msgNo,
                            trackValue,
                            recpName,
                            faxAddr,
                            email,
                            localCSID,
                            subject,
                            status,
                            msgType == MsgType.None ? String.Empty : ((int)msgType).ToString(),
                            isFailed == YesNoOption.None ? String.Empty : ((int)isFailed).ToString(),
                            isHeld == YesNoOption.None ? String.Empty : ((int)isHeld).ToString(),
                            routingInfo,
                            keywords,
                            fixMsgNo,
                            fixSubject,
                            fixTrackValue,
                            fixRecpName,
                            fixFaxAddr,
                            fixEmail,
                            fixLocalCSID,
                            fixRoutingInfo,
                            isPrinted == YesNoOption.None ? String.Empty : ((int)isPrinted).ToString(),
                            isSave == YesNoOption.None ? String.Empty : ((int)isSave).ToString(),
                            pageNum,
                            pageSize,
                            orderByField,
                            orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),
                            out _ItemCount,
                            UserHelper.GetUserCulture (_UserID, _ConnStr)
                        );
                }
                // for regular user, search only the user's own messages
                else
                {
                    // This branch ignores userName, fixUserName and searchDomain, and scopes the
                    // search by _UserID alone.
                    dt = dalMsg.SearchUserMsgDt (
                            _UserID,
                            fromDate,
                            toDate,
                            msgNo,
                            trackValue,
                            recpName,
                            faxAddr,
                            email,
                            localCSID,
                            subject,
                            status,
                            msgType == MsgType.None ? String.Empty : ((int)msgType).ToString(),
                            isFailed == YesNoOption.None ? String.Empty : ((int)isFailed).ToString(),
                            isHeld == YesNoOption.None ? String.Empty : ((int)isHeld).ToString(),
                            routingInfo,
                            keywords,
                            fixMsgNo,
                            fixSubject,
                            fixTrackValue,
                            fixRecpName,
                            fixFaxAddr,
                            fixEmail,
                            fixLocalCSID,
                            fixRoutingInfo,
                            isPrinted == YesNoOption.None ? String.Empty : ((int)isPrinted).ToString(),
                            isSave == YesNoOption.None ? String.Empty : ((int)isSave).ToString(),
                            pageNum,
                            pageSize,
                            orderByField,
                            orderByType == OrderBy.NONE ? String.Empty : orderByType.ToString(),
                            out _ItemCount,
                            UserHelper.GetUserCulture (_UserID, _ConnStr)
                        );
                }
            }
            catch (GARTEVIOException ex)
            {
                // Write Error log
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.SearchMsg, "Error occurred during searching message!", ex);
            }

            return dt;
        }
        #endregion // end of "message"
        #endregion // end of "search message"

        #endregion // end of "Grids in Message Control page"
    }
}
