namespace BRIRONIX.BL.Msg
{
    /// <summary>
    /// Message action IDs passed to fxsp_Msg_Action_Exe; the numbers are those the business
    /// process layer sends for the same actions (ActionType).
    /// </summary>
    public enum MsgAction
    {
        /// <summary>
        /// Cancel sending; the procedure returns the affected transmissions as a result set.
        /// </summary>
        SendCanceled = 4,
        /// <summary>
        /// Approve; the procedure returns the approver's user ID.
        /// </summary>
        Approve = 12
    }
}
