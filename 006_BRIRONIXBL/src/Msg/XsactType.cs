namespace BRIRONIX.BL.Msg
{
    /// <summary>
    /// Transaction action IDs passed to fxsp_Xsact_Action_exe; the numbers are those the
    /// business process layer sends for the same actions (ActionType).
    /// </summary>
    public enum XsactType
    {
        /// <summary>
        /// Cancel sending; the procedure returns the affected transmissions as a result set.
        /// </summary>
        SendCanceled = 4
    }
}
