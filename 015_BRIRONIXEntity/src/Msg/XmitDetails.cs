using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// One sending attempt of a transaction with the name of its status.
    /// </summary>
    public class XmitDetails : Transmit
    {
        private string _TransmitStatusDef = string.Empty;

        public XmitDetails()
        {
        }

        [DbField("xTransmitStatusDef")]
        public string TransmitStatusDef
        {
            get { return _TransmitStatusDef; }
            set { _TransmitStatusDef = value; }
        }
    }
}
