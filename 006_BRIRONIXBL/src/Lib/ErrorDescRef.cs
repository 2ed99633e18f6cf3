namespace BRIRONIX.BL.Lib
{
    /// <summary>
    /// This class defines all frequently used error descriptions.
    /// </summary>
    static class ErrorDescRef
    {
        /// <summary>
        /// Goes with ErrorCodeRef.InvalidUser.
        /// </summary>
        public const string InvalidUser = "Invalid user!";
    }
}
