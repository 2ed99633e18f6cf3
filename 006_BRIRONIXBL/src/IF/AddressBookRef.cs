namespace BRIRONIX.BL.IF
{
    /// <summary>
    /// Connection types of an external address book (AddrBook.ConnectionType): the database
    /// sources (1, 2) come first and every type above 2 is an Exchange server.
    /// </summary>
    public enum AddressBookRef
    {
        OLE_DB = 1,
        ODBC = 2,
        EXCHANGE_2003 = 3,
        EXCHANGE_2007 = 4,
        EXCHANGE_2007_SP1 = 5,
        EXCHANGE_2010 = 6,
        EXCHANGE_2010_SP1 = 7,
        EXCHANGE_2013 = 8
    }
}
