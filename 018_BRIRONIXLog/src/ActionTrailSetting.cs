namespace BRIRONIX.Log
{
    /// <summary>
    /// Action IDs written to the action trail and the message history, and the type IDs that go
    /// with a transaction or a render job.
    /// </summary>
    public static class ActionTrailSetting
    {
        /// <summary>
        /// The numbers are the IDs the database holds. Message (render job source type 2) and
        /// MsgSentByDelg (history action 7005) are the ones the queries in DL.Lib name; the message
        /// history codes 7001-7018 that BP's MsgAction writes leave 7003 for a forward by a
        /// delegate, and a reception error follows them.
        /// </summary>
        public enum ActionIDList
        {
            AsTypeTO = 1,
            AsTypeCC = 2,
            AsTypeBC = 3,

            Message = 2,
            Notify = 3,

            NotifyAssign = 1,
            NotifyForward = 2,

            MsgSentByDelg = 7005,
            MsgForwardByDelg = 7003,
            MsgReceptionError = 7019
        }
    }
}
