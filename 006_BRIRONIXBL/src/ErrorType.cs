using BRIRONIX.BL.Lib;

namespace BRIRONIX.BL
{
    /// <summary>
    /// Error codes thrown by the business layer in a GARTEVIOException.
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// No user holds the given ID; same code as ErrorCodeRef.InvalidUser ("Invalid user!").
        /// </summary>
        DB_NoSuchUser = ErrorCodeRef.InvalidUser
    }
}
