/*
 * Numeric values for choosing a directory provider and a kind of directory.
 */
namespace BRIRONIX.EA.LDAP
{
    public enum ADProvider
    {
        LDAP = 1,
    }

    public enum DirectoryHeader
    {
        AD = 1,
        LN = 3,      
        OPEN = 4,
    }
}
