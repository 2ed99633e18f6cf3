/*
 * Holds one row read by Proc.CheckDB as four strings, each starting empty: a transaction id, a
 * message id, a create date that is later parsed as a DateTime, and a sender id matched against
 * the job's RemoteId.
 */
namespace FaxUtil
{
    public class MsgObj
    {
        private string xsactid = string.Empty;

        public string TransactID
        {
            get { return xsactid; }
            set { xsactid = value; }
        }

        private string msgid = string.Empty;

        public string MessageID
        {
            get { return msgid; }
            set { msgid = value; }
        }

        private string crdate = string.Empty;

        public string CreateDate
        {
            get { return crdate; }
            set { crdate = value; }
        }

        private string csid = string.Empty;

        public string CSID
        {
            get { return csid; }
            set { csid = value; }
        }

    }
}
