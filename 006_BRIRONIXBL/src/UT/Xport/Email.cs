using System;
using System.Collections.Specialized;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace BRIRONIX.BL.UT.Xport
{
    /// <summary>
    /// One e-mail and the way it goes out: through an SMTP server (Network) or into a pickup
    /// folder (IIS's or a given one).
    /// </summary>
    public class Email
    {
        #region Property

        /// <summary>
        /// The connection is upgraded with STARTTLS; TLS 1.0 to 1.2 are allowed for it.
        /// </summary>
        public bool SmtpEnableTls
        {
            get { return _SmtpEnableTls; }
            set { _SmtpEnableTls = value; }
        }

        /// <summary>
        /// Time allowed for sending, in milliseconds.
        /// </summary>
        public int TimeOut
        {
            get { return _TimeOut; }
            set { _TimeOut = value; }
        }

        #endregion

        #region Field

        private MailAddressCollection _To;
        private MailAddressCollection _CC;
        private MailAddressCollection _Bcc;
        private MailAddress _From;
        private MailAddress _Sender;
        private string _Subject;
        private string _Body;
        private Attachment[] _Attachments;
        private bool _IsBodyHtml;
        private Encoding _Encoding;
        private MailPriority _Priority;
        private SmtpDeliveryMethod _DeliveryMethod;
        private string _Server = string.Empty;
        private int _Port = 25;
        private bool _UseDefaultCredentials;
        private NetworkCredential _Credential;
        private bool _EnableSsl;
        private string _PickupLocation = string.Empty;
        private bool _SmtpEnableTls;
        private int _TimeOut = 100000;

        #endregion

        #region Constructor

        public Email(MailAddressCollection to, MailAddressCollection cc, MailAddressCollection bcc, MailAddress from, MailAddress sender,
            string subject, string body, Attachment[] attachments, bool isBodyHtml, Encoding encoding, MailPriority priority,
            SmtpDeliveryMethod deliveryMethod)
        {
            _To = to;
            _CC = cc;
            _Bcc = bcc;
            _From = from;
            _Sender = sender;
            _Subject = subject;
            _Body = body;
            _Attachments = attachments;
            _IsBodyHtml = isBodyHtml;
            _Encoding = encoding;
            _Priority = priority;
            _DeliveryMethod = deliveryMethod;
        }

        public Email(MailAddressCollection to, MailAddressCollection cc, MailAddressCollection bcc, MailAddress from, MailAddress sender,
            string subject, string body, Attachment[] attachments, bool isBodyHtml, Encoding encoding, MailPriority priority,
            SmtpDeliveryMethod deliveryMethod, string pickupLocation)
            : this(to, cc, bcc, from, sender, subject, body, attachments, isBodyHtml, encoding, priority, deliveryMethod)
        {
            _PickupLocation = pickupLocation;
        }

        public Email(MailAddressCollection to, MailAddressCollection cc, MailAddressCollection bcc, MailAddress from, MailAddress sender,
            string subject, string body, Attachment[] attachments, bool isBodyHtml, Encoding encoding, MailPriority priority,
            SmtpDeliveryMethod deliveryMethod, string server, int port, bool useDefaultCredentials, NetworkCredential credential, bool enableSsl)
            : this(to, cc, bcc, from, sender, subject, body, attachments, isBodyHtml, encoding, priority, deliveryMethod)
        {
            _Server = server;
            _Port = port;
            _UseDefaultCredentials = useDefaultCredentials;
            _Credential = credential;
            _EnableSsl = enableSsl;
        }

        #endregion

        #region Public Method

        public void Send()
        {
            SendWithHeaders(new NameValueCollection());
        }

        /// <summary>
        /// Sends with the given header lines added to the message.
        /// </summary>
        public void SendWithHeaders(NameValueCollection headers)
        {
            using (MailMessage mail = new MailMessage())
            using (SmtpClient client = new SmtpClient())
            {
                mail.From = _From;
                if (_Sender != null && !_Sender.Equals(_From))
                {
                    mail.Sender = _Sender;
                }
                AddAll(mail.To, _To);
                AddAll(mail.CC, _CC);
                AddAll(mail.Bcc, _Bcc);
                mail.Subject = _Subject;
                mail.SubjectEncoding = _Encoding;
                mail.Body = _Body;
                mail.BodyEncoding = _Encoding;
                mail.IsBodyHtml = _IsBodyHtml;
                mail.Priority = _Priority;
                if (_Attachments != null)
                {
                    foreach (Attachment attachment in _Attachments)
                    {
                        if (attachment != null)
                        {
                            mail.Attachments.Add(attachment);
                        }
                    }
                }
                if (headers != null)
                {
                    mail.Headers.Add(headers);
                }

                client.DeliveryMethod = _DeliveryMethod;
                client.Timeout = _TimeOut;
                switch (_DeliveryMethod)
                {
                    case SmtpDeliveryMethod.Network:
                        client.Host = _Server;
                        client.Port = _Port;
                        // The same as UseDefaultCredentials = true, which Mono's client refuses.
                        if (_UseDefaultCredentials)
                        {
                            client.Credentials = CredentialCache.DefaultNetworkCredentials;
                        }
                        else if (_Credential != null && !string.IsNullOrEmpty(_Credential.UserName))
                        {
                            client.Credentials = _Credential;
                        }
                        client.EnableSsl = _EnableSsl;
                        if (_SmtpEnableTls)
                        {
                            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                        }
                        break;
                    case SmtpDeliveryMethod.SpecifiedPickupDirectory:
                        client.PickupDirectoryLocation = _PickupLocation;
                        break;
                }

                client.Send(mail);
            }
        }

        #endregion

        #region Private Method

        private static void AddAll(MailAddressCollection target, MailAddressCollection source)
        {
            if (source == null)
            {
                return;
            }
            foreach (MailAddress address in source)
            {
                target.Add(address);
            }
        }

        #endregion
    }
}
