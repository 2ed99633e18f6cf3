/*
 * Holds one record of plain fields. Each is exposed through a property tagged with a DbField name
 * that code reading the attribute can match to a stored field. Its TransactID carries the name
 * xMsgTransactID, the same name Transact.TransactID carries, so a component can be matched to its
 * transaction.
 */
using System.Web;
using BRIRONIX.DL.DC;


namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// Represent GARTEVIO_MsgComponent
    /// </summary>
    public class Component
    {
        private long _RecUID;
        private long _TransactID;
        private long _TemplateID;
        private int _AddressTypeID;
        private int _ComptSeq;
        /// <summary>
        /// String fields start as empty rather than null, so UsageRef, FileExtension and Data read
        /// as an empty string until set; a setter can still store null.
        /// </summary>
        private string _UsageRef = string.Empty;
        private string _FileExtension = string.Empty;
        private string _Data = string.Empty;

        //===========DB FIELD ===============
        [DbField("xTemplateID")]
        public long TemplateID
        {
            get { return _TemplateID; }
            set { _TemplateID = value; }
        }

        [DbField("xAddressTypeID")]
        public int AddressTypeID
        {
            get { return _AddressTypeID; }
            set { _AddressTypeID = value; }
        }

        [DbField("xComptSeq")]
        public int ComptSeq
        {
            get { return _ComptSeq; }
            set { _ComptSeq = value; }
        }

        [DbField("xUsageRef")]
        public string UsageRef
        {
            get { return _UsageRef; }
            set { _UsageRef = value; }
        }

        [DbField("xFileExtension")]
        public string FileExtension
        {
            get { return _FileExtension; }
            set { _FileExtension = value; }
        }

        [DbField("xData")]
        public string Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        //===========DB FIELD ===============

        [DbField("xRecUID")]
        public long RecUID
        {
            get { return _RecUID; }
            set { _RecUID = value; }
        }

        /// <summary>
        /// The property name drops the Msg part that the DbField name keeps.
        /// </summary>
        [DbField("xMsgTransactID")]
        public long TransactID
        {
            get { return _TransactID; }
            set { _TransactID = value; }
        }
    }
}
