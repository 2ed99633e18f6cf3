using BRIRONIX.DL.DC;

namespace SelreLio
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// The database of the pages and services: WelsaRixConnect in web.config.
        /// </summary>
        public static DbConnectionString connStr = new DbConnectionString(true);
    }
}
