/*
 * Returns a user's fax settings to SDK callers as one data contract. UserID is a long, and all
 * twenty other members are strings, including sizes, limits and resolution. Because every value is
 * text, this class checks no format, range or unit, and passes on whatever the producer writes.
 * With no Order set on the DataMembers, DataContractSerializer writes them in alphabetical order,
 * so UserID comes last in the XML even though it is declared first.
 */
using System;
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Sdk
{
    /// <summary>
    /// A user's fax settings as the SDK returns them, each value already put in words.
    /// </summary>
    [DataContract]
    [Serializable]
    public class UserFaxSetting
    {
        /// <summary>
        /// The only number among the members; it is 0 on a new object and also when the element is
        /// missing from incoming data.
        /// </summary>
        private long _UserID;
        /// <summary>
        /// Each string starts empty, but the serializer does not run these initializers, so after
        /// deserialization a missing element leaves null instead, and readers can meet both null
        /// and empty.
        /// </summary>
        private string _AllowFaxRecvPartially = string.Empty;
        private string _AreaCode = string.Empty;
        private string _CountryCode = string.Empty;
        private string _DefaultSendCoverPage = string.Empty;
        private string _DefaultSendFaxFormat = string.Empty;
        /// <summary>
        /// The prefix and its rule are separate strings that nothing in the class keeps consistent;
        /// the same holds for DialSuffix and DialSuffixRule.
        /// </summary>
        private string _DialPrefix = string.Empty;
        private string _DialPrefixRule = string.Empty;
        private string _DialSuffix = string.Empty;
        private string _DialSuffixRule = string.Empty;
        /// <summary>
        /// A size kept as text; nothing here converts it to a number or compares it with the
        /// send-side maximum.
        /// </summary>
        private string _EmailRecvAttachMaxSize = string.Empty;
        private string _EmailRecvNotifyFormat = string.Empty;
        private string _EmailSendAttachMaxSize = string.Empty;
        private string _EmailSendNotifyFormat = string.Empty;
        private string _FaxHeader = string.Empty;
        private string _LocalCallerID = string.Empty;
        private string _LocalCSID = string.Empty;
        private string _LocalNumber = string.Empty;
        /// <summary>
        /// Text, not an int, so a limit of 50 pages arrives as "50" and no bound is enforced here.
        /// </summary>
        private string _PageSendLimit = string.Empty;
        private string _Resolution = string.Empty;
        private string _UnassignedMessageUser = string.Empty;

        [DataMember]
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        [DataMember]
        public string AllowFaxRecvPartially
        {
            get { return _AllowFaxRecvPartially; }
            set { _AllowFaxRecvPartially = value; }
        }

        [DataMember]
        public string AreaCode
        {
            get { return _AreaCode; }
            set { _AreaCode = value; }
        }

        [DataMember]
        public string CountryCode
        {
            get { return _CountryCode; }
            set { _CountryCode = value; }
        }

        [DataMember]
        public string DefaultSendCoverPage
        {
            get { return _DefaultSendCoverPage; }
            set { _DefaultSendCoverPage = value; }
        }

        [DataMember]
        public string DefaultSendFaxFormat
        {
            get { return _DefaultSendFaxFormat; }
            set { _DefaultSendFaxFormat = value; }
        }

        [DataMember]
        public string DialPrefix
        {
            get { return _DialPrefix; }
            set { _DialPrefix = value; }
        }

        [DataMember]
        public string DialPrefixRule
        {
            get { return _DialPrefixRule; }
            set { _DialPrefixRule = value; }
        }

        [DataMember]
        public string DialSuffix
        {
            get { return _DialSuffix; }
            set { _DialSuffix = value; }
        }

        [DataMember]
        public string DialSuffixRule
        {
            get { return _DialSuffixRule; }
            set { _DialSuffixRule = value; }
        }

        [DataMember]
        public string EmailRecvAttachMaxSize
        {
            get { return _EmailRecvAttachMaxSize; }
            set { _EmailRecvAttachMaxSize = value; }
        }

        [DataMember]
        public string EmailRecvNotifyFormat
        {
            get { return _EmailRecvNotifyFormat; }
            set { _EmailRecvNotifyFormat = value; }
        }

        [DataMember]
        public string EmailSendAttachMaxSize
        {
            get { return _EmailSendAttachMaxSize; }
            set { _EmailSendAttachMaxSize = value; }
        }

        [DataMember]
        public string EmailSendNotifyFormat
        {
            get { return _EmailSendNotifyFormat; }
            set { _EmailSendNotifyFormat = value; }
        }

        [DataMember]
        public string FaxHeader
        {
            get { return _FaxHeader; }
            set { _FaxHeader = value; }
        }

        [DataMember]
        public string LocalCallerID
        {
            get { return _LocalCallerID; }
            set { _LocalCallerID = value; }
        }

        [DataMember]
        public string LocalCSID
        {
            get { return _LocalCSID; }
            set { _LocalCSID = value; }
        }

        [DataMember]
        public string LocalNumber
        {
            get { return _LocalNumber; }
            set { _LocalNumber = value; }
        }

        [DataMember]
        public string PageSendLimit
        {
            get { return _PageSendLimit; }
            set { _PageSendLimit = value; }
        }

        [DataMember]
        public string Resolution
        {
            get { return _Resolution; }
            set { _Resolution = value; }
        }

        /// <summary>
        /// A new member's place in the XML follows its name alphabetically, not where it is
        /// declared.
        /// </summary>
        [DataMember]
        public string UnassignedMessageUser
        {
            get { return _UnassignedMessageUser; }
            set { _UnassignedMessageUser = value; }
        }
    }
}
