/*
 * Holds string constants for message handling. Five are three-letter notification codes, and every
 * other constant's value equals its own name.
 */
namespace BRIRONIX.BL.Lib {
    public static class MsgReferrence {
        public const string OverallStatus = "OverallStatus";
        public const string MaskPath = "MaskPath";
        /// <summary>
        /// These are public const, so the compiler copies their values into callers in other
        /// assemblies, and changing one requires those callers to be rebuilt.
        /// </summary>
        public const string NotifySenderFailed = "MSF";
        public const string NotifySenderSuccess = "MSS";
        public const string NotifyRecpFailed = "RRF";
        public const string NotifyRecpSuccess = "RRS";
        public const string NotifySenderInBatch = "MSB";
        public const string ContinueNotify = "ContinueNotify";
        public const string ContinueXmitCr = "ContinueXmitCr";
        public const string PostStartPageNo = "PostStartPageNo";
        /// <summary>
        /// These four Pre names match the agentID, serverIP, boardID and portNo parameters of the
        /// ResetQueue and ResetSchedule overloads in IMessageBL.
        /// </summary>
        public const string PrePortNo = "PrePortNo";
        public const string PreBoardID = "PreBoardID";
        public const string PreServerIP = "PreServerIP";
        public const string PreAgentID = "PreAgentID";
        public const string ServerType = "ServerType";
        public const string RemoteCSID = "RemoteCSID";
        public const string CallingNumber = "CallingNumber";
        public const string PrevMsgID = "PrevMsgID";
        public const string NotifyType = "NotifyType";
        public const string CurrentPageNo = "CurrentPageNo";
        public const string CrType = "CrType";
    }
}
