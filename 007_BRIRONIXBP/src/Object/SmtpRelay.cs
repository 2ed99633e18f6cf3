/*
 * Holds SMTP relay settings as plain settable values: server, port, SSL and TLS switches,
 * credentials, delivery method, pickup location and timeout.
 */
using System;

using System.Net.Mail;


namespace BRIRONIX.BP.Object
{
    internal class SmtpRelay
    {
        private string _Server = string.Empty;
        /// <summary>
        /// Unset, Port is 25, UseDefaultCredential is true and TimeOut is 100.
        /// </summary>
        private int _Port = 25;
        private int _IsSSLOn;
        private bool _UseDefaultCredential = true;
        private string _UserName = string.Empty;
        private string _Password = string.Empty;
        /// <summary>
        /// Unset, this holds the enum's zero value, SmtpDeliveryMethod.Network.
        /// </summary>
        private SmtpDeliveryMethod _DeliveryMethod;
        private string _PickupLocation = string.Empty;
        private bool _IsTlsOn;
        private int _TimeOut = 100;

        public string Server
        {
            get { return _Server; }
            set { _Server = value; }
        }
        
        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }
        
        public int IsSSLOn
        {
            get { return _IsSSLOn; }
            set { _IsSSLOn = value; }
        }
        
        public bool UseDefaultCredential
        {
            get { return _UseDefaultCredential; }
            set { _UseDefaultCredential = value; }
        }
       
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        
        public SmtpDeliveryMethod DeliveryMethod
        {
            get { return _DeliveryMethod; }
            set { _DeliveryMethod = value; }
        }
        
        public string PickupLocation
        {
            get { return _PickupLocation; }
            set { _PickupLocation = value; }
        }
        
        public bool IsTlsOn
        {
            get { return _IsTlsOn; }
            set { _IsTlsOn = value; }
        }
        
        public int TimeOut
        {
            get { return _TimeOut; }
            set { _TimeOut = value; }
        }
    }
}
