namespace BRIRONIX.BL.UT.Parser
{
    /// <summary>
    /// A printer address: the printer's name as shown, and as canonical form the name with the
    /// printer's record ID after a '|', e.g. "\\printsrv\HP4200|12", which is how delivery finds
    /// the printer record again.
    /// </summary>
    public class PrinterParser : AddrParser
    {
        public PrinterParser(string address, int printerID) : base(address)
        {
            if (string.IsNullOrEmpty(_Address))
            {
                SetError("Printer address is empty!");
                return;
            }
            if (printerID <= 0)
            {
                SetError(string.Format("No printer record for {0}", _Address));
                return;
            }

            int bar = _Address.IndexOf('|');
            _DisplayAddr = bar < 0 ? _Address : _Address.Substring(0, bar).Trim();
            _CanonicalAddr = string.Format("{0}|{1}", _DisplayAddr, printerID);
            _IsValid = true;
        }
    }
}
