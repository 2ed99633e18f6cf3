/*
 * Reads domain records and per-domain configuration from the database. The lookup methods bind a
 * domain ID, parent ID, user ID or domain name into a DataParameterCollection. They run a fixed
 * Sql_Domain query, or the FN_fxfn_Domain_DomainName_get function, through DbUtil with the
 * constructor's connection string, and return Domain objects, summaries or one scalar. The seven
 * configuration getters all call GetDomainConfigList, which picks a Sql_Domain_Cfg query by
 * DomainConfigType and reads one wide row. Each column of that row becomes a DomainConfig whose
 * ConfigID is rebuilt from the column name, while companion "isset" columns set the IsSet flag of
 * an entry already built. Failures are logged and rethrown.
 */
using BRIRONIX.BL.IF.Cfg;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.Function;
using BRIRONIX.DL.Lib.Query;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Log;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace BRIRONIX.BL.Data
{
    public class DmnRetrieval : IDmnRetrieval
    {
        /// <summary>
        /// Used for every query and for logging. It is set once by the constructor.
        /// </summary>
        private DbConnectionString _ConnStr;

        public DmnRetrieval(DbConnectionString connStr)
        {
            _ConnStr = connStr;

        }


        public Domain GetDomainByID(Int64 domainID)
        {
            Domain domain = null;

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                // RetrieveObject maps the result to a single Domain. Null is the local's initial
                // value.
                domain = DbUtil.RetrieveObject<Domain>(Sql_Domain.Sql_Get_DomainInfo_ByID, coll, _ConnStr);

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainSetting, ErrorLevel.High);
                throw ex;
            }

            return domain;
        }

        public List<Domain> GetChildDomainList(Int64 parentDomainID)
        {
            List<Domain> lst = new List<Domain>();

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, parentDomainID, DbType.Int64));
                // The parent domain ID is the only parameter. Each returned row becomes one Domain
                // in the list.
                lst = DbUtil.RetrieveObjectList<Domain>(Sql_Domain.Sql_Get_ChildDomainList_ByID, coll, _ConnStr);

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainSetting, ErrorLevel.High);
                throw ex;
            }

            return lst;
        }

        public List<Domain> GetChildDomainListByUser(Int64 userID)
        {
            List<Domain> lst = new List<Domain>();

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
                lst = DbUtil.RetrieveObjectList<Domain>(Sql_Domain.Sql_Get_ChildDomainList_ByUser, coll, _ConnStr);

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainSetting, ErrorLevel.High);
                throw ex;
            }

            return lst;
        }

        public List<Domain> GetAllDomain()
        {
            List<Domain> domains = new List<Domain>();

            try
            {
                // The query takes no parameters, so an empty collection is passed in place of one.
                domains = DbUtil.RetrieveObjectList<Domain>(Sql_Domain.Sql_Get_AllDomainList, new DataParameterCollection(), _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainSetting, ErrorLevel.High);
                throw ex;
            }

            return domains;
        }

        public long GetDomainIDByName(string domainName)
        {
            // This value is returned when no row matches the name.
            Int64 domainID = -1;

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                // The name is bound as a String of size 100.
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, domainName, System.Data.DbType.String, 100));

                using (DataConnector dConnector = DbUtil.ExecuteReader(Sql_Domain.Sql_Get_DomainID_ByName, coll, _ConnStr))
                {
                    if (dConnector.DataReader.Read())
                    {
                        // GetInt64 expects the first column to be a non-null 64-bit integer. Only
                        // the first matching row is used.
                        domainID = dConnector.DataReader.GetInt64(0);
                    }

                    // The reader is disposed here, before the using block disposes the
                    // DataConnector that owns it.
                    dConnector.DataReader.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainSetting, ErrorLevel.High);
                throw ex;
            }

            return domainID;
        }

        public DomainSummary GetDomainSummary(long domainID)
        {
            DomainSummary domain = null;

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                domain = DbUtil.RetrieveObject<DomainSummary>(Sql_Domain.Sql_Get_Domain_Summary, coll, _ConnStr);

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainSetting, ErrorLevel.High);
                throw ex;
            }

            return domain;

        }

        public DomainSummaryInclChild GetDomainSummaryInclChild(long domainID)
        {
            DomainSummaryInclChild domain = null;

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                // This is the same call shape as GetDomainSummary, but it uses the InclChild query
                // and maps to DomainSummaryInclChild.
                domain = DbUtil.RetrieveObject<DomainSummaryInclChild>(Sql_Domain.Sql_Get_Domain_Summary_InclChild, coll, _ConnStr);

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainSetting, ErrorLevel.High);
                throw ex;
            }

            return domain;
        }

        public string GetDomainNameByID(long domainID)
        {
            string domainName = string.Empty;

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(FN_fxfn_Domain_DomainName_get.pDomainID, domainID, System.Data.DbType.Int64));
                // The function's result comes back through a return-value parameter rather than a
                // result set. The parameter is declared as a String of size 255 and starts with a
                // null value.
                coll.Add(new ReturnValueDataParameter(FN_fxfn_Domain_DomainName_get.pDomainName, null, System.Data.DbType.String, 255));

                DbUtil.ExecuteSP(FN_fxfn_Domain_DomainName_get.FN_Name, coll, _ConnStr);

                // After ExecuteSP, the name is read back from the collection by the same parameter
                // name used to add it.
                domainName = coll[FN_fxfn_Domain_DomainName_get.pDomainName].Value.ToString();

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainSetting, ErrorLevel.High);
                throw ex;
            }

            return domainName;
        }
        
        /// <summary>
        /// The seven getters here differ only in the DomainConfigType they pass. That type selects
        /// the query in GetDomainConfigList.
        /// </summary>
        public List<DomainConfig> GetServerSetting(long domainID)
        {
            return GetDomainConfigList(domainID, DomainConfigType.ServerSetting);
        }

        public List<DomainConfig> GetDomainSetting(long domainID)
        {
            return GetDomainConfigList(domainID, DomainConfigType.DomainSetting);
        }

        public List<DomainConfig> GetDomainPermission(long domainID)
        {
            return GetDomainConfigList(domainID, DomainConfigType.DomainPermission);
        }

        public List<DomainConfig> GetFaxSetting(long domainID)
        {
            return GetDomainConfigList(domainID, DomainConfigType.FaxSetting);
        }

        public List<DomainConfig> GetUserPermission(long domainID)
        {
            return GetDomainConfigList(domainID, DomainConfigType.UserPermission);
        }

        public List<DomainConfig> GetSmtpRelay(long domainID)
        {
            return GetDomainConfigList(domainID, DomainConfigType.SMTPRelay);
        }

        public List<DomainConfig> GetDomainCustomRule(long domainID)
        {
            return GetDomainConfigList(domainID, DomainConfigType.DomainCustomRule);
        }


        /// <summary>
        /// Builds one DomainConfig per value column of the first result row and tags each with
        /// domainID. The ConfigID is the column name with underscores turned into dots,
        /// upper-cased, and then one separator changed back to an underscore according to the
        /// name's prefix. If there is no row, the method returns an empty list.
        /// </summary>
        private List<DomainConfig> GetDomainConfigList(long domainID, DomainConfigType cfgType)
        {

            List<DomainConfig> allCfg = new List<DomainConfig>();

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                string sql = string.Empty;
                // Each case maps one DomainConfigType to its query, one for each public getter
                // above.
                switch (cfgType)
                {
                    case DomainConfigType.ServerSetting:
                        sql = Sql_Domain_Cfg.Sql_Get_ServerSetting;
                        break;
                    case DomainConfigType.DomainSetting:
                        sql = Sql_Domain_Cfg.Sql_Get_DomainSetting;
                        break;
                    case DomainConfigType.DomainPermission:
                        sql = Sql_Domain_Cfg.Sql_Get_DomainPermission;
                        break;
                    case DomainConfigType.UserPermission:
                        sql = Sql_Domain_Cfg.Sql_Get_UserPermission;
                        break;
                    case DomainConfigType.FaxSetting:
                        sql = Sql_Domain_Cfg.Sql_Get_FaxSetting;
                        break;
                    case DomainConfigType.SMTPRelay:
                        sql = Sql_Domain_Cfg.Sql_Get_SmtpRelay;
                        break;
                    case DomainConfigType.DomainCustomRule:
                        sql = Sql_Domain_Cfg.Sql_Get_DomainCustomRule;
                        break;
                    default:
                        break;
                }


                using (DataConnector dataConnector = DbUtil.ExecuteReader(sql, coll, _ConnStr))
                {
                    // Only the first row is read, because every setting is a separate column of
                    // that row.
                    if (dataConnector.DataReader.Read())
                    {
                        int columns = dataConnector.DataReader.FieldCount;
                        for (int i = 0; i < columns; i++)
                        {
                            // A column named Fax_Retry_1 gives the name FAX.RETRY.1. From here on,
                            // name keeps the full normalized column name.
                            string name = dataConnector.DataReader.GetName(i).Trim().Replace("_", ".").Trim().ToUpper();
                            // The test looks for "isset" at the end, but six characters are
                            // removed, the length of ".isset". So FAX.RETRY.1.ISSET becomes
                            // FAX.RETRY.1, the same key its value column produced.
                            string trimName = name.ToLowerInvariant().Trim().EndsWith("isset") ? name.Remove(name.Length - ".isset".Length) : name;
                            // The last character is needed by the FAX test below, which checks
                            // whether the name ends in a digit.
                            string lastChar = trimName.Substring(trimName.Length - 1, 1);
                            Double lastDigit;
                            if ((trimName.ToUpper().StartsWith("RECV") && !(trimName.ToUpper().EndsWith("ON"))) ||
                                (trimName.ToUpper().StartsWith("FAX") && Double.TryParse(lastChar, NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture, out lastDigit)) ||
                                trimName.ToUpper().StartsWith("SEND") && trimName.ToUpper().Contains("ATTACH"))
                            {
                                // This covers RECV names not ending in ON, FAX names ending in a
                                // digit, and SEND names containing ATTACH. The second-to-last
                                // character is replaced with an underscore, so FAX.RETRY.1 becomes
                                // FAX.RETRY_1.
                                trimName = trimName.Remove(trimName.Length - 2, 1).Insert(trimName.Length - 2, "_");
                            }
                            else if ((trimName.ToUpper().StartsWith("SEND") && !(trimName.ToUpper().EndsWith("ON")) && !trimName.ToUpper().Contains("TRACK")))
                            {
                                // This branch is reached for SEND names that do not end in ON, do
                                // not contain TRACK, and do not contain ATTACH, which the previous
                                // branch already took. The first check is whether the name
                                // contains USER.
                                if (trimName.ToUpper().Contains("USER"))
                                {
                                    if(trimName.ToUpperInvariant().Contains("XSACT.LIMIT"))
                                    {
                                        // XSACT.LIMIT is handled before the generic USER rule, so
                                        // that its inner dot is the one turned into an underscore.
                                        trimName = trimName.Replace("XSACT.LIMIT", "XSACT_LIMIT");
                                    }
                                    else
                                    {
                                        // The character right after USER is replaced. In
                                        // SEND.USER.MAX, USER starts at index 5, so index 9 (the
                                        // dot) becomes an underscore, giving SEND.USER_MAX.
                                        trimName = trimName.Remove(trimName.ToUpper().IndexOf("USER") + 4, 1).Insert(trimName.ToUpper().IndexOf("USER") + 4, "_");
                                    }
                                }
                                else if (trimName.ToUpper().Contains("DOMAIN"))
                                {
                                    // This uses the same rule as USER but with an offset of 6, so
                                    // SEND.DOMAIN.MAX becomes SEND.DOMAIN_MAX.
                                    trimName = trimName.Remove(trimName.ToUpper().IndexOf("DOMAIN") + 6, 1).Insert(trimName.ToUpper().IndexOf("DOMAIN") + 6, "_");
                                }
                                else if (trimName.ToUpper().Contains("MX.ATTEMPT"))
                                {
                                    // Both dots around ATTEMPT are replaced in one step, so
                                    // SEND.MX.ATTEMPT.X becomes SEND_MX_ATTEMPT_X's equivalent,
                                    // SEND.MX_ATTEMPT_X.
                                    trimName = trimName.Replace("MX.ATTEMPT.", "MX_ATTEMPT_");
                                }
                                else
                                {
                                    // Any other qualifying SEND name gets the same
                                    // second-to-last-character replacement as the first branch.
                                    trimName = trimName.Remove(trimName.Length - 2, 1).Insert(trimName.Length - 2, "_");
                                }
                            }

                            object value = dataConnector.DataReader[i];

                            // This test uses name rather than trimName, because trimName has
                            // already had its isset suffix removed.
                            if (name.ToLowerInvariant().EndsWith("isset"))
                            {
                                string cfgID = trimName;
                                // Find searches only the entries added so far, ignoring case and
                                // spaces. The value column must therefore come earlier in the row
                                // than its isset column. If no entry matches, Find returns null
                                // and the assignment throws; that exception is logged and rethrown
                                // below.
                                allCfg.Find(c => c.ConfigID.ToLowerInvariant().Trim().Equals(cfgID.Trim().ToLowerInvariant())).IsSet = Convert.ToBoolean(value);
                            }
                            else
                            {
                                DomainConfig cfg = new DomainConfig
                                {
                                    ConfigID = trimName,
                                    ConfigValue = value != null ? value.ToString() : string.Empty,
                                    DomainID = domainID,
                                };

                                allCfg.Add(cfg);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // This method logs under ErrorGroup.System, while the other methods in this class
                // log under DomainSetting.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.System, ErrorLevel.High);
                throw ex;
            }

            return allCfg;
        }

    }
}
