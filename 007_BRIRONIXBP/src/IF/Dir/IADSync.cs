/*
 * Declares a contract whose implementers provide AutoSync for a string id.
 */
namespace BRIRONIX.BP.IF.Dir
{
    public interface IADSync
    {
        void AutoSync(string id);
    }
}
