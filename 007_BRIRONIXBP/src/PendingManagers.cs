// The managers ProviderBP creates that nothing implements yet (issue 9): AdminManager,
// Dir.LoginManager, Dir.PwdManager, Dir.ADSync and Fax.FAManager. ProviderBP names them as type
// arguments, so they must exist for it to compile; until they are written they implement none of
// their interfaces, and ProviderBP's Create* for them throws. The file goes when they are written.
namespace BRIRONIX.BP
{
    internal class AdminManager
    {
    }
}

namespace BRIRONIX.BP.Dir
{
    internal class LoginManager
    {
    }

    internal class PwdManager
    {
    }

    internal class ADSync
    {
    }
}

namespace BRIRONIX.BP.Fax
{
    internal class FAManager
    {
    }
}
