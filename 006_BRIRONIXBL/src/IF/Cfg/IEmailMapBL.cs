/*
 * Creates, updates and deletes email maps. Check takes a user name, an address, a domain and a
 * sub-domain search flag and returns a long.
 */
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.BL.IF.Cfg
{
    public interface IEmailMapBL
    {
        long Check(string userName, string emailAddr, long domainID, bool isAllowSubDomainSearch);
        int Create(EmailMap obj);
        void Update(EmailMap obj);
        void Delete(int mapID);
    }
}
