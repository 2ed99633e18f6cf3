/*
 * Error numbers and fixed English messages for failed directory connections and searches, kept in
 * two static classes that are matched by member name.
 */
namespace BRIRONIX.EA.LDAP
{
    #region Error Reference Codes

    /// <summary>
    /// 错误号引用
    /// </summary>
    internal static class ErrorCodeRef
    {
        public const int ADConn = 4003001;
        public const int ADSearch = 4003002;
    }

    #endregion Error Reference Codes

    #region Error Description Reference Code

    internal static class ErrorDescRef
    {
        /// <summary>
        /// Pairs with the ErrorCodeRef constant of the same name, so rename both together.
        /// </summary>
        public const string ADConn = "Connection to external directory failed!";
        public const string ADSearch = "Error occurred during searching external directory!";
    }

    #endregion Error Description Reference Code
}
