namespace BRIRONIX.BL.Lib
{
    /// <summary>
    /// This class defines all frequetly used error codes.
    /// </summary>
    static class ErrorCodeRef
    {
        /// <summary>
        /// Goes with ErrorDescRef.InvalidUser; change both together.
        /// </summary>
        public const int InvalidUser = 1000003;
    }
}
