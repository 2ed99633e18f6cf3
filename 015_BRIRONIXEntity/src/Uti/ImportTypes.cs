/*
 * Two import kinds, and Contact is 0, so it is the default value.
 */
namespace BRIRONIX.Entity.Uti
{
    public enum ImportTypes
    {
        Contact = 0,
        User = 1
    }
}
