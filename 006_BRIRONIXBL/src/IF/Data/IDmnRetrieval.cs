/*
 * Reads domains and their hierarchy: by id, children by parent or by user, or every domain.
 * Converts between domain names and identifiers, and builds summaries with or without child
 * domains. Fetches each domain configuration category as a list of DomainConfig rows.
 */
using System.Collections.Generic;
using BRIRONIX.DL;
using BRIRONIX.Entity;
using BRIRONIX.Entity.Dir;

namespace BRIRONIX.BL.IF.Data
{
    public interface IDmnRetrieval
    {
        Domain GetDomainByID(long domainID);

        List<Domain> GetChildDomainList(long parentDomainID);
        List<Domain> GetChildDomainListByUser(long userID);
        List<Domain> GetAllDomain();

        long GetDomainIDByName(string domainName);

        DomainSummary GetDomainSummary(long domainID);
        DomainSummaryInclChild GetDomainSummaryInclChild(long domainID);

        string GetDomainNameByID(long domainID);

        /// <summary>
        /// These seven getters carry the same names as the seven DomainConfigType members, in a
        /// different order and with SmtpRelay cased differently. Each takes a domain identifier and
        /// returns the same entity type.
        /// </summary>
        List<Entity.Cfg.DomainConfig> GetServerSetting(long domainID);
        List<Entity.Cfg.DomainConfig> GetDomainSetting(long domainID);
        List<Entity.Cfg.DomainConfig> GetDomainPermission(long domainID);
        List<Entity.Cfg.DomainConfig> GetFaxSetting(long domainID);
        List<Entity.Cfg.DomainConfig> GetUserPermission(long domainID);
        List<Entity.Cfg.DomainConfig> GetSmtpRelay(long domainID);
        List<Entity.Cfg.DomainConfig> GetDomainCustomRule(long domainID);
    }
}
