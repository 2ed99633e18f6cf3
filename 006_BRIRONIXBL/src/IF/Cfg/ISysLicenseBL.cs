/*
 * Creates and updates system licences; IsExist checks for a licence by source identifier and
 * licence type.
 */
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.BL.IF.Cfg
{
    public interface ISysLicenseBL
    {
        void Create(SysLicense license);
        void Update(SysLicense license);
        bool IsExist(int sourceID, string licType);
    }
}
