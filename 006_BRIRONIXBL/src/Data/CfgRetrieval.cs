/*
 * Reads configuration data for black lists and their subscriptions, per-user black lists, general
 * settings, sync-object IDs, email maps, external and purge profiles, printers, templates,
 * tracking dictionaries, and system serial, sequence and version details. Most methods follow one
 * pattern: build a DataParameterCollection, then pass it to DbUtil together with a query constant,
 * function name or procedure name and the stored connection string. They return a DataTable, a
 * mapped object, a list, or a scalar read back from an output or return-value parameter. Any
 * exception in a database call is logged through LoggerManager under the error group of its region
 * and then rethrown, so the caller still receives it. The connection string set by the constructor
 * is the only state, and nothing is cached between calls.
 */
using BRIRONIX.DL.DC;
using BRIRONIX.DL.IF;
using BRIRONIX.DL.Lib.Function;
using BRIRONIX.DL.Lib.Query;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.Entity.Cfg; 
using BRIRONIX.Entity.Msg; 
using BRIRONIX.Log;
using System; 
using System.Data;
using System.Collections.Generic;

namespace BRIRONIX.BL.Data
{
    /// <summary>
    /// Implements ICfgRetrieval; an instance holds nothing beyond its connection string, so each
    /// method issues its own DbUtil call or calls and keeps no result afterwards.
    /// </summary>
    public class CfgRetrieval:ICfgRetrieval
    {
        /// <summary>
        /// Passed to every DbUtil call and also to LoggerManager.LogError, so failures are logged
        /// with the same connection string the failing query used.
        /// </summary>
        private DbConnectionString _ConnStr = null;
        
        /// <summary>
        /// Stores the reference as given; no validation is done here.
        /// </summary>
        public CfgRetrieval(DbConnectionString connStr)
        {
            _ConnStr = connStr;
        }

        #region Black List
        /// <summary>
        /// Returns the entries of one black list pub as a DataTable; it runs the same query
        /// constant as GetBLEntryListByBLPub, so the two differ only in whether rows are mapped to
        /// BlackListEntry objects.
        /// </summary>
        public DataTable GetBLEntryDtByBLPub(long blpID)
        {
            // This empty table is replaced on success by the result of RetrieveDt, and the catch
            // always rethrows, so the placeholder itself never reaches a caller; the same holds in
            // the other methods that assign a DbUtil result straight to their variable.
            DataTable dtResult = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                // Sql_Parameter.pParam is the placeholder name shared by most queries in this
                // class; the ID is bound as Int64 to match the long argument.
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, blpID, DbType.Int64));
                dtResult = DbUtil.RetrieveDt(Sql_BlackList.Sql_Get_BLEList_ByBLP, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                // The error is logged before the rethrow, so it is recorded even if the caller
                // swallows it; every catch in this class follows this log-then-rethrow order and
                // varies only the ErrorGroup.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_BlackList, ErrorLevel.Error);
                throw ex;
            }
            return dtResult;
        }
        /// <summary>
        /// Same query and parameter as GetBLEntryDtByBLPub, but DbUtil maps each row onto a
        /// BlackListEntry; the caller gets whatever list DbUtil returns in place of the empty one
        /// created here.
        /// </summary>
        public List<BlackListEntry> GetBLEntryListByBLPub(long blpID)
        {
            List<BlackListEntry> listResult = new List<BlackListEntry>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, blpID, DbType.Int64));
                listResult = DbUtil.RetrieveObjectList<BlackListEntry>(Sql_BlackList.Sql_Get_BLEList_ByBLP, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_BlackList, ErrorLevel.Error);
                throw ex;
            }
            return listResult;
        }
        /// <summary>
        /// Looks up a single black list pub by ID and returns RetrieveObject's result unchanged.
        /// </summary>
        public BlackListPub GetBLPubByID(long blpID)
        {

            BlackListPub blp = null;
            try
            {

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, blpID, DbType.Int64));
                blp = DbUtil.RetrieveObject<BlackListPub>(Sql_BlackList.Sql_Get_BLP_ByID, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_BlackList, ErrorLevel.Error);
                throw ex;
            }
            return blp;

        }
        /// <summary>
        /// Lists all black list pubs; an empty parameter collection is still passed because
        /// RetrieveDt takes one even when the query has no placeholders.
        /// </summary>
        public DataTable GetBLPubDt()
        {
            DataTable dtResult = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dtResult = DbUtil.RetrieveDt(Sql_BlackList.Sql_Get_BLPList, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_BlackList, ErrorLevel.Error);
                throw ex;
            }
            return dtResult;
        }
        /// <summary>
        /// The filter string is bound as given, up to 255 characters, with no wildcards added here;
        /// GetUserDtSubsByBLPubFilter, by contrast, wraps its search text in percent signs before
        /// binding.
        /// </summary>
        public DataTable GetBLPubDtWithFilter(string filter)
        {
            DataTable dtResult = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, filter, DbType.String, 255));
                dtResult = DbUtil.RetrieveDt(Sql_BlackList.Sql_Get_BLPList_Filter, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_BlackList, ErrorLevel.Error);
                throw ex;
            }
            return dtResult;
        }

        #endregion

        #region BlackList Subscription

        /// <summary>
        /// Same shape as GetBLPubDt but runs the active-pub query constant, so the two differ only
        /// in which rows that SQL selects.
        /// </summary>
        public DataTable GetActiveBLPubDt()
        {
            DataTable dtResult = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dtResult = DbUtil.RetrieveDt(Sql_BlackList.Sql_Get_ActiveBLPList, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_BlackList, ErrorLevel.Error);
                throw ex;
            }
            return dtResult;
        }
        /// <summary>
        /// Active-pub counterpart of GetBLPubDtWithFilter: the filter is bound unchanged at 255
        /// characters under pParam.
        /// </summary>
        public DataTable GetActiveBLPubDtWithFilter(string filter)
        {
            DataTable dtResult = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, filter, DbType.String, 255));
                dtResult = DbUtil.RetrieveDt(Sql_BlackList.Sql_Get_ActiveBLPList_Filter, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_BlackList, ErrorLevel.Error);
                throw ex;
            }
            return dtResult;
        }
        /// <summary>
        /// Flattens the subscription query into plain strings: only the xDomainID column of each
        /// row is kept, converted with ToString and trimmed, so a row holding 42 yields "42". A
        /// query with no rows gives an empty list rather than null.
        /// </summary>
        public List<string> GetDomainListSubsByBLPub(long blpID)
        {

            List<string> listResult = new List<string>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, blpID, DbType.Int64));
                DataTable dt = DbUtil.RetrieveDt(Sql_BlackList.Sql_Get_DomainList_Subs_ByBLP,dpc,_ConnStr);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    { 
                        // The column is read by name, so the query must return a column called
                        // xDomainID; a missing column makes the DataRow indexer throw, which is
                        // logged and rethrown below.
                        listResult.Add(dr["xDomainID"].ToString().Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_BlackList, ErrorLevel.Error);
                throw ex;
            }
            return listResult;

        }
        /// <summary>
        /// blpID is bound to pParam and domainID to pParam1, the reverse of the argument order;
        /// keep this pairing if the query changes, as the filtered variant below uses the same one.
        /// </summary>
        public DataTable GetUserDtSubsByBLPub(long domainID, long blpID)
        {
            DataTable dtResult = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, blpID, DbType.Int64));
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam1, domainID, DbType.Int64));
                dtResult = DbUtil.RetrieveDt( Sql_BlackList.Sql_Get_UserList_Subs_ByBLPub,dpc,_ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_BlackList, ErrorLevel.Error);
                throw ex;
            }
            return dtResult;
        }
        public DataTable GetUserDtSubsByBLPubFilter(long domainID, long blpID, string search)
        {
            DataTable dtResult = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, blpID, DbType.Int64));
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam1, domainID, DbType.Int64));
                // The search text is wrapped for a contains match: "ann" becomes "%ann%", and a
                // null search becomes "%%" because string.Format renders null as empty. The size
                // of 100 applies to the wrapped value, so the two percent signs count toward it.
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam2, string.Format("%{0}%", search), DbType.String, 100));
                dtResult = DbUtil.RetrieveDt(Sql_BlackList.Sql_Get_UserList_Subs_ByBLPub_Filter, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_BlackList, ErrorLevel.Error);
                throw ex;
            }
            return dtResult;
        }
        #endregion
        #region User Black List

        /// <summary>
        /// Returns a user's black list entries, with userID bound under pParam as Int64;
        /// GetUserInboundBlackList below has the same shape with a different query constant.
        /// </summary>
        public List<BlackListEntry> GetUserBlackList(long userID)
        {
            List<BlackListEntry> listResult = new List<BlackListEntry>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
                listResult = DbUtil.RetrieveObjectList<BlackListEntry>(Sql_BlackList.Sql_Get_BLList_ByUser, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_BlackList, ErrorLevel.Error);
                throw ex;
            }
            return listResult;
        }
        /// <summary>
        /// Inbound counterpart of GetUserBlackList; only the query constant differs, so any
        /// difference in the entries returned comes from that SQL.
        /// </summary>
        public List<BlackListEntry> GetUserInboundBlackList(long userID)
        {
            List<BlackListEntry> listResult = new List<BlackListEntry>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
                listResult = DbUtil.RetrieveObjectList<BlackListEntry>(Sql_BlackList.Sql_Get_BLList_ByUser_In, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_BlackList, ErrorLevel.Error);
                throw ex;
            }
            return listResult;
        }
        #endregion
        #region General Configuration

        /// <summary>
        /// Reads one setting through a database function: id and cfgID are inputs, and the
        /// function's result arrives in the return-value parameter, declared with room for 2000
        /// characters. The value is read back from the same collection by name only after
        /// ExecuteFunction has run, then trimmed, so " abc " is returned as "abc".
        /// </summary>
        public string GetConfigValueByID(long id, string cfgID)
        {
            string configValue = string.Empty; 
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(FN_fxfn_CfgValue_get.pID, id, DbType.Int64));
                dpc.Add(new InputDataParameter(FN_fxfn_CfgValue_get.pConfigID, cfgID, DbType.String, 50));
                // Starts null and is read back by name after the call, so its name here must match
                // the one used in the lookup below.
                dpc.Add(new ReturnValueDataParameter(FN_fxfn_CfgValue_get.pConfigValue, null, DbType.String, 2000)); 
                DbUtil.ExecuteFunction(FN_fxfn_CfgValue_get.FN_Name, dpc, _ConnStr);
                configValue= dpc[FN_fxfn_CfgValue_get.pConfigValue].Value.ToString().Trim(); 
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_GeneralConfig, ErrorLevel.Error);
                throw ex; 
            }
            return configValue; 
         

        }
        #endregion
        #region User & Contact

        /// <summary>
        /// Resolves a user's ID from its sync object ID by passing the fixed type tag "USER"; the
        /// tag also decides the error group if the lookup fails.
        /// </summary>
        public long GetUserIDBySyncObject(string syncObjectID)
        {
            long id = GetIDBySyncObject(syncObjectID, "USER");
            return id; 
        }
        /// <summary>
        /// Same lookup with the tag "CONTACT", so failures here are logged under BL_Contact.
        /// </summary>
        public long GetContactIDBySyncObject(string syncObjectID)
        {
            long id = GetIDBySyncObject(syncObjectID, "CONTACT");
            return id;
        }

        /// <summary>
        /// Shared by the user and contact lookups. The sync object ID is bound as a string of at
        /// most 255 characters and the type tag at most 10, and the result arrives in a
        /// return-value parameter of type Int64.
        /// </summary>
        private long GetIDBySyncObject(string syncObjectID, string syncObjectType)
        {
            long id = 0;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(FN_fxfn_ID_get_bySyncObjectID.pSyncObjectID, syncObjectID, DbType.String, 255));
                dpc.Add(new InputDataParameter(FN_fxfn_ID_get_bySyncObjectID.pSyncObjectType, syncObjectType, DbType.String, 10));
                dpc.Add(new ReturnValueDataParameter(FN_fxfn_ID_get_bySyncObjectID.pID, null, DbType.Int64));
                // The ID is read from the return-value parameter only after ExecuteSP completes.
                DbUtil.ExecuteSP(FN_fxfn_ID_get_bySyncObjectID.FN_Name, dpc, _ConnStr);
                // Convert.ToInt64 turns a null Value into 0 but throws InvalidCastException on
                // DBNull; that exception is logged and rethrown by the catch below like any
                // database error.
                id = Convert.ToInt64(dpc[FN_fxfn_ID_get_bySyncObjectID.pID].Value);
            }
            catch (Exception ex)
            {
                // The tag is compared in upper case using the invariant culture, so "user" or
                // "User" also log under BL_User; any tag other than USER or CONTACT is logged
                // under BL_SyncObject.
                if (syncObjectType.ToUpperInvariant().Equals("USER"))
                {
                    LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_User, ErrorLevel.Error);
                }
                else if (syncObjectType.ToUpperInvariant().Equals("CONTACT"))
                {
                    LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Contact, ErrorLevel.Error);
                }
                else
                {
                    LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_SyncObject, ErrorLevel.Error);
                }
                throw ex;
            }
            return id;
        }
        
        #endregion
        #region Email Map

        /// <summary>
        /// Fetches one email map by its int ID, bound as Int32, and returns the EmailMap that
        /// RetrieveObject maps.
        /// </summary>
        public EmailMap GetEmailMapByID(int emailMapID)
        {

            EmailMap emailMap = null;
            try
            {

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, emailMapID, DbType.Int32));
                emailMap = DbUtil.RetrieveObject<EmailMap>(Sql_Email_Map.Sql_Get_EmailMap_ByID, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_EmailMap, ErrorLevel.Error);
                throw ex;
            }
            return emailMap;

        }

        /// <summary>
        /// Returns every email map row as a DataTable, with an empty parameter collection because
        /// the query takes no placeholder.
        /// </summary>
        public DataTable GetEmailMapDt()
        {

            DataTable dtResult = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection(); 
                dtResult = DbUtil.RetrieveDt(Sql_Email_Map.Sql_Get_EmailMapList, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_EmailMap, ErrorLevel.Error);
                throw ex;
            }
            return dtResult;

        }

        /// <summary>
        /// The external domain is bound exactly as given, up to 256 characters, with no wildcards
        /// added, so any partial matching rests on the query itself and not on this method.
        /// </summary>
        public List<EmailMap> SearchEmailMapList(string extDomain)
        {

            List<EmailMap> listEMail = new List<EmailMap>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, extDomain, DbType.String, 256));
                listEMail = DbUtil.RetrieveObjectList<EmailMap>(Sql_Email_Map.Sql_Search_EmailMapList, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_EmailMap, ErrorLevel.Error);
                throw ex;
            }
            return listEMail;
        }
        #endregion

        #region External Profile 
        /// <summary>
        /// The key bound under pParam is domainID as Int64, so one external profile is looked up
        /// per domain.
        /// </summary>
        public ExtProfile GetExtProfileByID(long domainID)
        {

            ExtProfile extProfile = null;
            try
            {

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                extProfile = DbUtil.RetrieveObject<ExtProfile>(Sql_Ext_Profile.Sql_Get_ExtProfile_ByID, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_ExtPrifle, ErrorLevel.Error);
                throw ex;
            }
            return extProfile;

        }
        /// <summary>
        /// Unlike most lookups here, this one calls a stored procedure through
        /// RetrieveObjectListBySP. The id argument is bound to the procedure's sync-sign parameter
        /// as a string of at most 255 characters, and each result row is mapped to ExtProfile.
        /// </summary>
        public List<ExtProfile> GetAutoSyncProfilList(string id)
        {

            List<ExtProfile> listProfile = new List<ExtProfile>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(SP_fxsp_Domain_AutoSync_Profile_get.pSyncSign, id, DbType.String, 255));
                listProfile = DbUtil.RetrieveObjectListBySP<ExtProfile>(SP_fxsp_Domain_AutoSync_Profile_get.SP_Name, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_ExtPrifle, ErrorLevel.Error);
                throw ex;
            }
            return listProfile;
        }
         
        #endregion
        #region Printer Config

        /// <summary>
        /// Loads one printer by its int ID, bound as Int32, and returns the Printer that
        /// RetrieveObject maps.
        /// </summary>
        public Printer GetPrinterByID(int printerID)
        {

            Printer printer = null;
            try
            {

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, printerID, DbType.Int32));
                printer = DbUtil.RetrieveObject<Printer>(Sql_Printer.Sql_Get_Printer_ByID, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Printer, ErrorLevel.Error);
                throw ex;
            }
            return printer;

        }
        /// <summary>
        /// Returns all printers as a DataTable; no parameters are bound.
        /// </summary>
        public DataTable GetPrinterDt()
        {

            DataTable dtPritner = new DataTable();
            try
            {

                DataParameterCollection dpc = new DataParameterCollection();
                dtPritner = DbUtil.RetrieveDt(Sql_Printer.Sql_Get_PrinterList, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Printer, ErrorLevel.Error);
                throw ex;
            }
            return dtPritner;

        }

        /// <summary>
        /// Resolves a printer ID from its label within a domain by reading raw rows: only the first
        /// row's first column is used, read as Int32. With no matching row the method returns 0,
        /// and if two rows match, only the first one read counts.
        /// </summary>
        public int GetPrinterID(string printerLabel, long domainID)
        {
            int printerID = 0;
            try
            {

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam1, printerLabel, DbType.String, 256));
                // domainID goes to pParam and the label to pParam1, the reverse of the argument
                // order. The using block disposes the DataConnector even if reading throws.
                using (DataConnector dc = DbUtil.ExecuteReader(Sql_Printer.Sql_Get_Printer_ByLabelAndDomain, dpc, _ConnStr))
                {
                    // GetInt32 needs the first column to hold a non-null int; anything else
                    // throws, and the catch logs and rethrows it.
                    if (dc.DataReader.Read()) printerID = dc.DataReader.GetInt32(0);
                }

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Printer, ErrorLevel.Error);
                throw ex;
            }
            return printerID;
        }
        #endregion
        #region Purge

        /// <summary>
        /// Fetches the purge profile for a domain, with domainID bound under pParam using
        /// DbType.Int32.
        /// </summary>
        public PurgeProfile GetPurgeProfileByID(long domainID)
        {

            PurgeProfile purgeProfile = null;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection(); 
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int32));
                purgeProfile = DbUtil.RetrieveObject<PurgeProfile>(Sql_Purge.Sql_Get_PurgeProfile, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_PurgeProfile, ErrorLevel.Error);
                throw ex;
            }

            return purgeProfile;

        }

        #endregion
        #region Template 
        /// <summary>
        /// Loads a template and, only when the template exists and inclComponent is true, runs a
        /// second query to fill its ComponentList. With inclComponent false or no template found,
        /// only one query runs and ComponentList is left as RetrieveObject produced it.
        /// </summary>
        public Template GetTemplateByID(long templateID, bool inclComponent)
        {

            Template template = null;
            try
            {

                DataParameterCollection dpc = new DataParameterCollection(); 
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, templateID, DbType.Int64));
                template = DbUtil.RetrieveObject<Template>(Sql_Template.Sql_Get_Template_ByID, dpc, _ConnStr);
                if (template != null & inclComponent)
                {
                    // Reuses dpc, so the component query is bound to the same templateID under
                    // pParam and must use that placeholder name.
                    template.ComponentList = DbUtil.RetrieveObjectList<RawComponent>(Sql_Template.Sql_Get_ComponentList_ByTempl, dpc, _ConnStr);
                   
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Template, ErrorLevel.Error);
                throw ex;
            }
            return template;

        }

        /// <summary>
        /// Maps the domain's templates to Template objects; GetTemplateDtByDomain runs the same
        /// query constant, and neither runs the component query.
        /// </summary>
        public List<Template> GetTemplateListByDomain(long domainID)
        {

            List<Template> templateList = new List<Template>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection(); 
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                templateList = DbUtil.RetrieveObjectList<Template>(Sql_Template.Sql_Get_TemplateList_ByDomain, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Template, ErrorLevel.Error);
                throw ex;
            }
            return templateList;

        }

        /// <summary>
        /// DataTable form of GetTemplateListByDomain, with the same query and the same domainID
        /// binding.
        /// </summary>
        public DataTable GetTemplateDtByDomain(long domainID)
        {

            DataTable dtResult = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection(); 
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                dtResult = DbUtil.RetrieveDt(Sql_Template.Sql_Get_TemplateList_ByDomain, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Template, ErrorLevel.Error);
                throw ex;
            }
            return dtResult;

        }

        /// <summary>
        /// Returns the raw components of one template for one address type: templateID is bound
        /// under pParam as Int64 and addrTypeID under pParam1 as Int32.
        /// </summary>
        public List<RawComponent> GetRawComponentList(long templateID, int addrTypeID) {

            List<RawComponent> listRawComps = new List<RawComponent>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, templateID, DbType.Int64));
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam1, addrTypeID, DbType.Int32));  
                listRawComps = DbUtil.RetrieveObjectList<RawComponent>(Sql_Template.Sql_Get_RawComponent_List, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Template, ErrorLevel.Error);
                throw ex;
            }
            return listRawComps;

        } 


        #endregion
        #region Track

        /// <summary>
        /// Loads one tracking configuration by ID; the methods in this region all log under
        /// BL_Track except GetTrackValue, which uses BL_TrackValue.
        /// </summary>
        public TrackCfg GetConfigByID(long cfgID)
        {

            TrackCfg trackCfg = null;
            try
            {

                DataParameterCollection dpc = new DataParameterCollection(); 
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, cfgID, DbType.Int64));
                trackCfg = DbUtil.RetrieveObject<TrackCfg>(Sql_Track.Sql_Get_TrackCfg_ByID, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Track, ErrorLevel.Error);
                throw ex;
            }
            return trackCfg;

        }
        /// <summary>
        /// List form of the domain's tracking configurations; GetConfigDtByDomain runs the same
        /// query constant and returns it as a DataTable.
        /// </summary>
        public List<TrackCfg> GetConfigListByDomain(long domainID)
        {

            List<TrackCfg> trackCfgList = new List<TrackCfg>();
            try
            {

                DataParameterCollection dpc = new DataParameterCollection(); 
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                trackCfgList = DbUtil.RetrieveObjectList<TrackCfg>(Sql_Track.Sql_Get_TrackCfgList_ByDomain, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Track, ErrorLevel.Error);
                throw ex;
            }
            return trackCfgList;

        }
        public DataTable GetConfigDtByDomain(long domainID)
        {

            DataTable dtResult = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection(); 
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                dtResult = DbUtil.RetrieveDt(Sql_Track.Sql_Get_TrackCfgList_ByDomain, dpc, _ConnStr);


            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Track, ErrorLevel.Error);
                throw ex;
            }
            return dtResult;

        }
        /// <summary>
        /// The per-user query is mapped to TrackRec rather than TrackCfg, so the user view has a
        /// different shape from the domain view above.
        /// </summary>
        public List<TrackRec> GetConfigListByUser(long userID)
        {

            List<TrackRec> listConfig = new List<TrackRec>();
            try
            {

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
                listConfig = DbUtil.RetrieveObjectList<TrackRec>(Sql_Track.Sql_Get_TrackCfgList_ByUser, dpc, _ConnStr);


            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Track, ErrorLevel.Error);
                throw ex;
            }
            return listConfig;

        }

        /// <summary>
        /// Loads one tracking dictionary by its int ID, bound as Int32.
        /// </summary>
        public TrackDict GetDictByID(int dictID)
        {

            TrackDict tDict = null;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, dictID, DbType.Int32));
                tDict = DbUtil.RetrieveObject<TrackDict>(Sql_Track.Sql_Get_TrackDict_ByID, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Track, ErrorLevel.Error);
                throw ex;
            }
            return tDict;

        }
        /// <summary>
        /// List form of a domain's dictionaries; GetDictDtByDomain below returns the same query as
        /// a DataTable.
        /// </summary>
        public List<TrackDict> GetDictListByDomain(long domainID)
        {

            List<TrackDict> listDict = new List<TrackDict>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));                
                listDict = DbUtil.RetrieveObjectList<TrackDict>(Sql_Track.Sql_Get_TrackDictList_ByDomain, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Track, ErrorLevel.Error);
                throw ex;
            }
            return listDict;

        }
        public DataTable GetDictDtByDomain(long domainID)
        {

            DataTable dtResult = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                dtResult = DbUtil.RetrieveDt(Sql_Track.Sql_Get_TrackDictList_ByDomain, dpc, _ConnStr);


            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Track, ErrorLevel.Error);
                throw ex;
            }
            return dtResult;

        }
        /// <summary>
        /// Returns the values of one dictionary as TrackDictValue objects; GetDictValueDtByDict
        /// runs the same query to produce a DataTable.
        /// </summary>
        public List<TrackDictValue> GetDictValueListByDict(int dictID)
        {

            List<TrackDictValue> valueList = new List<TrackDictValue>();
            try
            {

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, dictID, DbType.Int32));                
                valueList =  DbUtil.RetrieveObjectList<TrackDictValue>(Sql_Track.Sql_Get_TrackDictValueList_ByTrackDict, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Track, ErrorLevel.Error);
                throw ex;
            }

            return valueList;

        }
        public DataTable GetDictValueDtByDict(int dictID)
        {

            DataTable dtResult = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, dictID, DbType.Int32));                
                dtResult = DbUtil.RetrieveDt(Sql_Track.Sql_Get_TrackDictValueList_ByTrackDict, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Track, ErrorLevel.Error);
                throw ex;
            }

            return dtResult;

        }
        /// <summary>
        /// Loads a single dictionary value by its own ID, as opposed to the list of values for a
        /// whole dictionary above.
        /// </summary>
        public TrackDictValue GetDictValue(int dictValueID)
        {

            TrackDictValue dictValue = null;
            try
            {

                DataParameterCollection dpc = new DataParameterCollection(); 
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, dictValueID, DbType.Int32));
                dictValue = DbUtil.RetrieveObject<TrackDictValue>(Sql_Track.Sql_Get_TrackDictValue_ByID, dpc, _ConnStr);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Track, ErrorLevel.Error);
                throw ex;
            }

            return dictValue;

        }
        /// <summary>
        /// Asks a stored procedure for the track output of a dictionary value. The ID is an input,
        /// and the result comes back in an output parameter of up to 255 characters, read only
        /// after ExecuteSP. Unlike GetConfigValueByID, the value is not trimmed, so any padding the
        /// procedure returns reaches the caller.
        /// </summary>
        public string GetTrackValue(int dictValueID)
        {

            string trackValue = string.Empty;
            try
            {

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(SP_fxsp_Msg_Track_Value_get.pDictValueID, dictValueID, DbType.Int32));
                dpc.Add(new OutputDataParameter(SP_fxsp_Msg_Track_Value_get.pTrackOutput, null, DbType.String, 255));
                DbUtil.ExecuteSP(SP_fxsp_Msg_Track_Value_get.SP_Name, dpc, _ConnStr);
                trackValue= dpc[SP_fxsp_Msg_Track_Value_get.pTrackOutput].Value.ToString();
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_TrackValue, ErrorLevel.Error);
                throw ex;
            }

            return trackValue;

        } 
        #endregion 
        #region System
        /// <summary>
        /// Reads the system serial record with a parameterless query and returns the SysSerial that
        /// RetrieveObject maps.
        /// </summary>
        public SysSerial GetSystemInfo()
        {

            SysSerial sysSerial = null;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection(); 
                sysSerial = DbUtil.RetrieveObject<SysSerial>(Sql_System.Sql_Get_System_Serial, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Sys, ErrorLevel.Error);
                throw ex;
            }
            return sysSerial;

        }
        /// <summary>
        /// Returns one License object per row of the module status query; the parameter collection
        /// is empty.
        /// </summary>
        public List<License> GetModuleStatus()
        {

            List<License> listLic = new List<License>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                listLic = DbUtil.RetrieveObjectList<License>(Sql_System.Sql_Get_ModuleStatus_List, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Sys, ErrorLevel.Error);
                throw ex;
            }
            return listLic;

        }

        /// <summary>
        /// Obtains a system sequence value: seqID and seqIncValue are passed as Int32 inputs, and
        /// the Int64 result comes back in an output parameter read after ExecuteSP. Convert.ToInt64
        /// yields 0 for a null value and throws on DBNull, which is then logged under
        /// BL_SysSeqValue and rethrown.
        /// </summary>
        public long GetSysSeqValue(int seqID, int seqIncValue)
        {
            long seqValue = 0;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(SP_fxsp_Sys_Seq_get.pSeqID, seqID, DbType.Int32));
                dpc.Add(new InputDataParameter(SP_fxsp_Sys_Seq_get.pSeqIncrementValue, seqIncValue, DbType.Int32));   
                dpc.Add(new OutputDataParameter(SP_fxsp_Sys_Seq_get.pSeqValue, null, DbType.Int64));
                DbUtil.ExecuteSP(SP_fxsp_Sys_Seq_get.SP_Name, dpc, _ConnStr);
                seqValue = Convert.ToInt64(dpc[SP_fxsp_Sys_Seq_get.pSeqValue].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_SysSeqValue, ErrorLevel.Error);
                throw ex;
            }
            return seqValue;
        }
        #endregion
        #region garteVio Version
        /// <summary>
        /// Reads the database version string from the first row of a query through a raw reader,
        /// taking the xversionno column by name and trimming it.
        /// </summary>
        public string GetDbVersion()
        {
            string dbVersion = string.Empty;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                using (DataConnector dc = DbUtil.ExecuteReader(Sql_System.Sql_Get_DbVersion, dpc, _ConnStr))
                {
                    // Read moves the reader onto the first row; the column can be read by name
                    // only after this call.
                    dc.DataReader.Read();
                    dbVersion = dc.DataReader["xversionno"].ToString().Trim();
                    // The reader and connection are closed explicitly on the normal path; when an
                    // exception skips these lines, disposal of the DataConnector by the using
                    // block is what remains.
                    dc.CloseReader();
                    dc.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL_Version, ErrorLevel.Error);
                throw ex;
            }
            return dbVersion;


        }
        /// <summary>
        /// Reports the version of the assembly that defines IDataConnector using reflection only;
        /// there is no database call and no logging, so an exception here reaches the caller
        /// unlogged.
        /// </summary>
        public string GetFXCDLVersionInfo()
        {
            return System.Reflection.Assembly.GetAssembly(typeof(IDataConnector)).GetName().Version.ToString();
        }
        /// <summary>
        /// Same approach for the assembly that defines FN_fxfn_CfgValue_get, whose version can
        /// differ from the one above when the two types live in separate assemblies.
        /// </summary>
        public string GetFXCDLLibVersionInfo()
        {
            return        System.Reflection.Assembly.GetAssembly(typeof(FN_fxfn_CfgValue_get)).GetName().Version.ToString();
        }
        #endregion
    }
}
