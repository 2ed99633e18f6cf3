namespace BRIRONIX.EA.Exch
{
    /// <summary>
    /// Contact type ids (Contact.ContactTypeID): 1 a single contact, 2 a distribution list.
    /// </summary>
    public enum ContactTypes
    {
        Personal = 1,
    }
}
