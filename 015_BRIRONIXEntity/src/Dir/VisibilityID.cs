namespace BRIRONIX.Entity.Dir
{
    /// <summary>
    /// Who sees a contact, document or printer (xVisibilityID): 1 its owner, 2 the owner's domain
    /// group, 3 everyone; 4 no one.
    /// </summary>
    public enum VisibilityID
    {
        PrivateSingle = 1,
        PublicGroup = 2,
        Global = 3,
        Disabled = 4
    }
}
