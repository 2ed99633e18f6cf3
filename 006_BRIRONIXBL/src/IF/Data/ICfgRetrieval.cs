/*
 * Reads the entity types that the Cfg write interfaces take: blacklist entries and publications
 * with their subscribed domains and users, email maps, external profiles, printers, purge
 * profiles, templates with raw components, and tracking configurations, dictionaries and values.
 * It also returns system serial data, module licence status, sequence values and version strings.
 * Many lookups come as a typed list and as a DataTable of the same data.
 */
using System.Collections.Generic;
using BRIRONIX.DL;
using BRIRONIX.Entity;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Cfg;
using System.Data;
using Dapper;

namespace BRIRONIX.BL.IF.Data
{
    public interface ICfgRetrieval
    {
        /// <summary>
        /// The same entries are available as a DataTable here and as a typed list in the next
        /// method.
        /// </summary>
        DataTable GetBLEntryDtByBLPub(long blpID); 
        List<BlackListEntry> GetBLEntryListByBLPub(long blpID);

        List<BlackListEntry> GetUserInboundBlackList(long userID);

        BlackListPub GetBLPubByID(long blpID);
        DataTable GetBLPubDt();
        /// <summary>
        /// Each WithFilter variant takes a filter string; the Active variants return only active
        /// publications.
        /// </summary>
        DataTable GetBLPubDtWithFilter(string filter);
        DataTable GetActiveBLPubDt();
        DataTable GetActiveBLPubDtWithFilter(string filter);
        List<string> GetDomainListSubsByBLPub(long blpID);
        DataTable GetUserDtSubsByBLPub(long domainID, long blpID);
        /// <summary>
        /// Adds a search string to GetUserDtSubsByBLPub, which is otherwise keyed the same way by
        /// domain and publication.
        /// </summary>
        DataTable GetUserDtSubsByBLPubFilter(long domainID, long blpID, string search);

        List<BlackListEntry> GetUserBlackList(long userID);

        /// <summary>
        /// Returns a string value and takes a long id together with a string configuration key.
        /// </summary>
        string GetConfigValueByID(long id, string cfgID);
        long GetUserIDBySyncObject(string syncObjectID);
        long GetContactIDBySyncObject(string syncObjectID);

        EmailMap GetEmailMapByID(int emailMapID);
        DataTable GetEmailMapDt();
        List<EmailMap> SearchEmailMapList(string extDomain); 

        /// <summary>
        /// Although named ByID, it is keyed by a domain identifier.
        /// </summary>
        ExtProfile GetExtProfileByID(long domainID);
        List<ExtProfile> GetAutoSyncProfilList(string id);

        Printer GetPrinterByID(int printerID);
        DataTable GetPrinterDt();
        /// <summary>
        /// Resolves a printer label within a domain to an int identifier.
        /// </summary>
        int GetPrinterID(string printerLabel, long domainID);

        PurgeProfile GetPurgeProfileByID(long domainID);

        /// <summary>
        /// The inclComponent flag controls whether the template's components are loaded along with
        /// it.
        /// </summary>
        Template GetTemplateByID(long templateID, bool inclComponent);
        List<Template> GetTemplateListByDomain(long domainID);
        DataTable GetTemplateDtByDomain(long domainID);
        /// <summary>
        /// Filters by template and an int address type.
        /// </summary>
        List<RawComponent> GetRawComponentList(long templateID, int addrTypeID);

        TrackCfg GetConfigByID(long cfgID);
        List<TrackCfg> GetConfigListByDomain(long domainID);
        DataTable GetConfigDtByDomain(long domainID);
        /// <summary>
        /// Returns TrackRec items, whereas the domain variants return TrackCfg.
        /// </summary>
        List<TrackRec> GetConfigListByUser(long userID);

        TrackDict GetDictByID(int dictID);
        List<TrackDict> GetDictListByDomain(long domainID);
        DataTable GetDictDtByDomain(long domainID);

        List<TrackDictValue> GetDictValueListByDict(int dictID);
        DataTable GetDictValueDtByDict(int dictID);
        string GetTrackValue(int dictValueID);
        TrackDictValue GetDictValue(int dictValueID);

        SysSerial GetSystemInfo();
        List<License> GetModuleStatus();
        /// <summary>
        /// Takes a sequence identifier and an increment as ints and returns a long.
        /// </summary>
        long GetSysSeqValue(int seqID, int seqIncValue);

        string GetDbVersion();
        string GetFXCDLVersionInfo();
        string GetFXCDLLibVersionInfo();
    }
}
