/*
 * Loads a user's sending permissions once, in the constructor, and exposes them as read-only
 * flags. For a Forward send the channel flags come from the RECV.CTRL.USER.FORWARD keys, otherwise
 * from the SEND.CTRL.USER keys. Colour fax, international fax and the three USER.MSG.SEND flags
 * read the same keys for both send types. An approval list is taken from a semicolon-separated
 * config value.
 */
using System.Collections.Generic;


using System;

using BRIRONIX.Entity.Cfg;

using BRIRONIX.BL;

using BRIRONIX.DL.DC;

namespace BRIRONIX.BP.Object
{
    internal class SendPermission
    {
        private bool _Approval;
        /// <summary>
        /// Null unless an approval value is configured.
        /// </summary>
        private string[] _ApprovalList;
        private bool _MSB;

        /// <summary>
        /// Each flag is fixed at construction; no property has a setter.
        /// </summary>
        public bool On
        {
            get { return _On; }
        }

        public bool Email
        {
            get { return _Email; }
        }

        public bool Fax
        {
            get { return _Fax; }
        }

        public bool FaxColor
        {
            get { return _FaxColor; }
        }

        public bool FaxIntl
        {
            get { return _FaxIntl; }
        }

        public bool Http
        {
            get { return _Http; }
        }

        public bool Ftp
        {
            get { return _Ftp; }
        }

        public bool File
        {
            get { return _File; }
        }

        public bool Printer
        {
            get { return _Printer; }
        }

        public bool Mobile
        {
            get { return _Mobile; }
        }

        public bool RawFax
        {
            get { return _RawFax; }
        }

        public bool MSS
        {
            get { return _MSS; }
        }

        public bool MSF
        {
            get { return _MSF; }
        }

        public bool MSB
        {
            get { return _MSB; }
        }

        public bool Approval
        {
            get { return _Approval; }
        }

        public string[] ApprovalList
        {
            get { return _ApprovalList; }
        }

        private bool _On = true;
        private bool _Email = true;
        private bool _Fax = true;
        private bool _FaxColor = true;
        private bool _FaxIntl = true;
        private bool _Http = true;
        private bool _Ftp = true;
        private bool _File = true;
        private bool _Printer = true;
        private bool _Mobile = true;
        private bool _RawFax = true;
        private bool _MSS = true;
        private bool _MSF = true;

        /// <summary>
        /// Throws when the user has no config entries at all, so an empty list never yields a
        /// permission object.
        /// </summary>
        public SendPermission(long userID, SendType sendType, DbConnectionString connStr)
        {
            List<UserConfig> userConfigList = ProviderBL.CreateUsrRetrProvider(connStr).GetPermission(userID);
            if (userConfigList.Count == 0)
            {
                throw new Exception("No permission list found!");
            }

            // Channel suffixes map as _1 email, _2 fax, _3 HTTP, _4 FTP, _5 file, _6 printer, _7
            // mobile and _9 raw fax; no _8 key is read.
            this._On = sendType == SendType.Forward ? UserHelper.LookupUserConfigInBool(userConfigList, "RECV.CTRL.USER.FORWARD.ON") : UserHelper.LookupUserConfigInBool(userConfigList, "SEND.CTRL.USER.ON");
            this._Email = sendType == SendType.Forward ? UserHelper.LookupUserConfigInBool(userConfigList, "RECV.CTRL.USER.FORWARD_1") : UserHelper.LookupUserConfigInBool(userConfigList, "SEND.CTRL.USER_1");
            this._Fax = sendType == SendType.Forward ? UserHelper.LookupUserConfigInBool(userConfigList, "RECV.CTRL.USER.FORWARD_2") : UserHelper.LookupUserConfigInBool(userConfigList, "SEND.CTRL.USER_2");
            // Colour and international fax are read from SEND keys even for a Forward send.
            this._FaxColor = UserHelper.LookupUserConfigInBool(userConfigList, "SEND.CTRL.USER_2.COLOR");
            this._FaxIntl = UserHelper.LookupUserConfigInBool(userConfigList, "SEND.CTRL.USER_2.INTL");
            this._Http = sendType == SendType.Forward ? UserHelper.LookupUserConfigInBool(userConfigList, "RECV.CTRL.USER.FORWARD_3") : UserHelper.LookupUserConfigInBool(userConfigList, "SEND.CTRL.USER_3");
            this._Ftp = sendType == SendType.Forward ? UserHelper.LookupUserConfigInBool(userConfigList, "RECV.CTRL.USER.FORWARD_4") : UserHelper.LookupUserConfigInBool(userConfigList, "SEND.CTRL.USER_4");
            this._File = sendType == SendType.Forward ? UserHelper.LookupUserConfigInBool(userConfigList, "RECV.CTRL.USER.FORWARD_5") : UserHelper.LookupUserConfigInBool(userConfigList, "SEND.CTRL.USER_5");
            this._Printer = sendType == SendType.Forward ? UserHelper.LookupUserConfigInBool(userConfigList, "RECV.CTRL.USER.FORWARD_6") : UserHelper.LookupUserConfigInBool(userConfigList, "SEND.CTRL.USER_6");
            this._Mobile = sendType == SendType.Forward ? UserHelper.LookupUserConfigInBool(userConfigList, "RECV.CTRL.USER.FORWARD_7") : UserHelper.LookupUserConfigInBool(userConfigList, "SEND.CTRL.USER_7");
            this._RawFax = sendType == SendType.Forward ? UserHelper.LookupUserConfigInBool(userConfigList, "RECV.CTRL.USER.FORWARD_9") : UserHelper.LookupUserConfigInBool(userConfigList, "SEND.CTRL.USER_9");
            this._MSF = UserHelper.LookupUserConfigInBool(userConfigList, "USER.MSG.SEND.FAIL");
            this._MSS = UserHelper.LookupUserConfigInBool(userConfigList, "USER.MSG.SEND.SUCCESS");
            this._MSB = UserHelper.LookupUserConfigInBool(userConfigList, "USER.MSG.SEND.BATCH");

            string approvalListStr = UserHelper.LookupUserConfig(userConfigList, "AUTH.APPROVAL.USER.ID");
            // Approval turns on for any non-blank value. Empty parts are dropped, so "12;;34;"
            // gives ["12", "34"], while ";;" sets Approval with an empty list.
            if (!string.IsNullOrWhiteSpace(approvalListStr))
            {
                this._Approval = true;
                this._ApprovalList = approvalListStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }

        }
    }
}
