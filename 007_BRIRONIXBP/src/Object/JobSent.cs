/*
 * Carries the outcome of one transmission as plain settable values: transmit ID, pages delivered,
 * status, connection speed and time, remote ID, fax encoding, error details and a completion time.
 */
using System;


namespace BRIRONIX.BP.Object
{

    internal class JobSent
    {
        private long _TransmitID;
        private int _PagesDelivered;
        private int _Status;
        private int _ConnectSpeed;
        private int _ConnectTime;
        /// <summary>
        /// String fields start empty rather than null.
        /// </summary>
        private string _RemoteID = string.Empty;
        private string _FaxEncoding = string.Empty;
        private int _ErrorID;
        private string _ErrorInfo = string.Empty;
        /// <summary>
        /// Defaults to the UTC time at construction, so an unset CompletedDate reports when the
        /// object was made rather than a minimum date.
        /// </summary>
        private DateTime _CompletedDate = DateTime.UtcNow;

        public long TransmitID
        {
            get { return _TransmitID; }
            set { _TransmitID = value; }
        }
        
        public int PagesDelivered
        {
            get { return _PagesDelivered; }
            set { _PagesDelivered = value; }
        }
        
        public int Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        
        public int ConnectSpeed
        {
            get { return _ConnectSpeed; }
            set { _ConnectSpeed = value; }
        }
       
        public int ConnectTime
        {
            get { return _ConnectTime; }
            set { _ConnectTime = value; }
        }
        
        public string RemoteID
        {
            get { return _RemoteID; }
            set { _RemoteID = value; }
        }
        
        public string FaxEncoding
        {
            get { return _FaxEncoding; }
            set { _FaxEncoding = value; }
        }
        
        public int ErrorID
        {
            get { return _ErrorID; }
            set { _ErrorID = value; }
        }
        
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }
        
        public DateTime CompletedDate
        {
            get { return _CompletedDate; }
            set { _CompletedDate = value; }
        }
    }
}
