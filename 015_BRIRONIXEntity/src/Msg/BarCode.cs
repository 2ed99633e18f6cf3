/*
 * Holds one barcode row of a message: the message it belongs to, the barcode's type and value, and
 * the page it was read from. Each property stores and returns its backing field, and the DbField
 * attribute gives the name it is bound to.
 */
using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// Represent GARTEVIO_MsgBarcode: one barcode found on a received message.
    /// </summary>
    public class BarCode
    {
        private long _MessageID;
        /// <summary>
        /// Both strings start empty rather than null, so a fresh instance can be read without null
        /// checks.
        /// </summary>
        private string _BarCodeType = string.Empty;
        private int _AppearInPage;
        private string _BarCodeValue = string.Empty;

        [DbField("xMessageID")]
        public long MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }

        [DbField("xBarCodeType")]
        public string BarCodeType
        {
            get { return _BarCodeType; }
            set { _BarCodeType = value; }
        }

        /// <summary>
        /// Page number the barcode was found on.
        /// </summary>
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
