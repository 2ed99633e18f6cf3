namespace BRIRONIX.EA.Exch._2007
{
    /// <summary>
    /// Where Exch2007WS starts looking: the mailbox's default contacts folder or the public
    /// folders root.
    /// </summary>
    public enum FolderType
    {
        Contact,
        Public,
    }

    /// <summary>
    /// Address type ids Exch2007WS gives the contact addresses it reads: 1 e-mail, 2 the
    /// telephone line a fax number is dialled on (ContactAddress.AddressTypeID).
    /// </summary>
    public enum AddressType
    {
        Email = 1,
        Voice = 2,
    }
}
