namespace BRIRONIX.EA.ExtSource.Exch._2010
{
    /// <summary>
    /// The Exchange server version ExchWS asks for. Callers pick it from the address book's
    /// connection type; a 2013 server is spoken to as Exchange2010_SP1.
    /// </summary>
    public enum ExchVersion
    {
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
    }
}
