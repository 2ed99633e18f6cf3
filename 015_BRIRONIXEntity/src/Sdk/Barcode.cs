/*
 * Holds one barcode's type, page and value. Unlike the other SDK types it has no data-contract
 * attributes. Each property instead carries a DbField name: the x-prefixed form of its own name,
 * e.g. "xBarCodeValue" for BarCodeValue.
 */
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Sdk
{
    /// <summary>
    /// A barcode found on a page of a received message.
    /// </summary>
    public class Barcode
    {
        private string _BarCodeType = string.Empty;
        private int _AppearInPage;
        private string _BarCodeValue = string.Empty;

        public Barcode()
        {
        }

        [DbField("xBarCodeType")]
        public string BarCodeType
        {
            get { return _BarCodeType; }
            set { _BarCodeType = value; }
        }

        [DbField("xAppearInPage")]
        public int AppearInPage
        {
            get { return _AppearInPage; }
            set { _AppearInPage = value; }
        }

        [DbField("xBarCodeValue")]
        public string BarCodeValue
        {
            get { return _BarCodeValue; }
            set { _BarCodeValue = value; }
        }
    }
}
