using System;
using System.Configuration;
using System.Globalization;
using System.Web;

namespace SelreLio
{
    /// <summary>
    /// The signed-in user a page acts for, kept in the session.
    /// </summary>
    [Serializable]
    public class AuthUser
    {
        public long UserID { get; set; }
        public long DomainID { get; set; }
        public string IpAddress { get; set; }
        public CultureInfo Culture { get; set; }
        public int DefaultPageSize { get; set; }
    }

    /// <summary>
    /// Base of the pages that need a signed-in user: authUser from the session, and the common
    /// display of the product's own errors.
    /// </summary>
    public class SessionManagementBase : System.Web.UI.Page
    {
        private AuthUser _AuthUser;

        protected AuthUser authUser
        {
            get
            {
                if (_AuthUser == null)
                {
                    _AuthUser = (AuthUser)Session["authUser"] ?? SignIn();
                    Session["authUser"] = _AuthUser;
                }
                return _AuthUser;
            }
        }

        /// <summary>
        /// Stand-in for the sign-in page, which is not in the repository: the user named by the
        /// SignIn.* settings of web.config, from the request's address, in the server's culture.
        /// </summary>
        private AuthUser SignIn()
        {
            string userID = ConfigurationManager.AppSettings["SignIn.UserID"];
            if (String.IsNullOrEmpty(userID))
            {
                throw new HttpException(401, "Not signed in.");
            }
            return new AuthUser
            {
                UserID = Convert.ToInt64(userID),
                DomainID = Convert.ToInt64(ConfigurationManager.AppSettings["SignIn.DomainID"]),
                DefaultPageSize = Convert.ToInt32(ConfigurationManager.AppSettings["SignIn.PageSize"] ?? "10"),
                IpAddress = Request.UserHostAddress,
                Culture = CultureInfo.CurrentCulture
            };
        }

        /// <summary>
        /// Shows the error's reference and description, and the cause it wraps, in the page's
        /// notification.
        /// </summary>
        protected void HandleException(BRIRONIX.GARTEVIOException ex, GARTEVIONotification notification)
        {
            string text = String.Format("{0}: {1}", ex.ErrorCodeRef, ex.Description);
            if (ex.InnerException != null)
            {
                text += " " + ex.InnerException.Message;
            }
            notification.SetNotification(text, GARTEVIONotification.icon.delete, GARTEVIONotification.Position.TopRight, -5, 5);
        }
    }
}
