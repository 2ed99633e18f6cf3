/*
 * Declares two internal enums that number user and domain configuration categories, plus the
 * interface that saves domain and user configuration and applies a domain configuration to all,
 * optionally including sub-domains.
 */
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.BL.IF.Cfg
{
    /// <summary>
    /// All is 0, so the other categories run from 1 to 7 in declared order, with SMTPRelay as 7.
    /// </summary>
    internal enum UserConfigType
    {
        All = 0,
        GeneralSetting,
        FaxSetting,
        Permission,
        SendMsg,
        UserGeneralSetting,
        UserPermission,
        SMTPRelay
    }

    /// <summary>
    /// Shared names carry different numbers here than in UserConfigType: FaxSetting is 4 here and 2
    /// there, UserPermission is 3 here and 6 there, and SMTPRelay is 5 here and 7 there.
    /// </summary>
    internal enum DomainConfigType
    {
        ServerSetting = 0,
        DomainPermission,
        DomainSetting,
        UserPermission,
        FaxSetting,
        SMTPRelay,
        DomainCustomRule
    }

    public interface IConfigBL
    {
        void UpdateDomain(DomainConfig obj);
        void UpdateUser(UserConfig obj);

        void ApplyToAll(DomainConfig obj, bool inclSubDomain);
    }
}
