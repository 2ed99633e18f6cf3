/*
 * Static factory that returns business process managers through their IF interfaces and creates
 * each concrete class by reflection from the executing assembly. Each public method picks an
 * interface T and a class U and forwards its arguments to a private CreateProvider overload. That
 * overload looks U up by full name, invokes the constructor whose parameter types fit the argument
 * array, and casts the result to T. A blank culture falls back to en-US.
 */
using System;
using System.Reflection;
using BRIRONIX.BP;
using System.Security.Permissions;
using System.Globalization;

using BRIRONIX.DL.DC;

namespace BRIRONIX.BP
{
    /// <summary>
    /// Business Process Layer : Create class instance.
    /// </summary>
    public static class ProviderBP
    {
        #region AdminManager
        /// <summary>
        /// The culture is left blank, so CreateProvider substitutes en-US; the constructor receives
        /// (userID, ipAddr).
        /// </summary>
        public static IF.Dir.IAdminManager CreateAdminManager(long userID, string ipAddr)
        {
            string culture = string.Empty;

            return CreateProvider<IF.Dir.IAdminManager, AdminManager>(userID, ipAddr, culture);
        }
        #endregion

        #region UserManager
        public static IF.Dir.IUserManager CreateUserManager(long userID, string ipAddr)
        {
            string culture = string.Empty;

            return CreateProvider<IF.Dir.IUserManager, UserManager>(userID, ipAddr, culture);
        }
        #endregion

        #region UserManager
        /// <summary>
        /// The literal 0 is boxed as Int32, so binding needs a UserManager constructor that accepts
        /// an int in third position, after userID and ipAddr.
        /// </summary>
        public static IF.Dir.IUserManager CreateUserManager(long userID, string ipAddr, DbConnectionString connStr)
        {
            return CreateProvider<IF.Dir.IUserManager, UserManager>(new object[] { userID, ipAddr, 0, connStr });
        }
        #endregion		

        #region GridRetrieval
        /// <summary>
        /// Resolves to the (Int64, String) overload, so GridRetrieval is built with userID alone
        /// under en-US.
        /// </summary>
        public static IF.Retr.IGridRetrieval CreateGridRetrieval(long userID)
        {
            string culture = string.Empty;

            return CreateProvider<IF.Retr.IGridRetrieval, Retr.GridRetrieval>(userID, culture);
        }
        #endregion

        #region ObjRetrieval
        public static IF.Retr.IObjRetrieval CreateObjRetrieval(long userID)
        {
            string culture = string.Empty;

            return CreateProvider<IF.Retr.IObjRetrieval, Retr.ObjRetrieval>(userID, culture);
        }
        #endregion

        #region ObjRetrieval
        /// <summary>
        /// The arguments reach the constructor in the order userID, basic, connStr, as a boxed
        /// long, bool and DbConnectionString.
        /// </summary>
        public static IF.Retr.IObjRetrieval CreateObjRetrieval(long userID, bool basic, DbConnectionString connStr)
        {
            return CreateProvider<IF.Retr.IObjRetrieval, Retr.ObjRetrieval>(new object[] { userID, basic, connStr });
        }
        #endregion
		
        #region XmlRetrieval
        /// <summary>
        /// The explicit en-US matches what the blank-culture overloads fall back to.
        /// </summary>
        public static IF.Retr.IXmlRetrieval CreateXmlRetrieval(long userID)
        {
            string culture = "en-US";

            return CreateProvider<IF.Retr.IXmlRetrieval, Retr.XmlRetrieval>(userID, culture);
        }
        #endregion

        #region XmlRetrieval
        /// <summary>
        /// delgProID is boxed as Int32, so binding looks for a two-parameter constructor that takes
        /// a long and an int.
        /// </summary>
        public static IF.Retr.IXmlRetrieval CreateXmlRetrieval(long userID, int delgProID)
        {
            return CreateProvider<IF.Retr.IXmlRetrieval, Retr.XmlRetrieval>(new object[] { userID, delgProID });
        }
        #endregion

        #region LoginManager
        public static IF.Dir.ILoginManager CreateLoginMgr(string ipAddress, DbConnectionString connStr)
        {
            return CreateProvider<IF.Dir.ILoginManager, BRIRONIX.BP.Dir.LoginManager>(new object[] { ipAddress, connStr });
        }
        #endregion

        #region SDKManager
        /// <summary>
        /// The three SDKManager creators differ only in their argument arrays, so each must match a
        /// different SDKManager constructor by argument count and types.
        /// </summary>
        public static IF.Dir.ISDKManager CreateSDKMgr(string ipAddress, DbConnectionString connStr)
        {
            return CreateProvider<IF.Dir.ISDKManager, BRIRONIX.BP.Dir.SDKManager>(new object[] { ipAddress, connStr });
        }

        public static IF.Dir.ISDKManager CreateSDKMgr(long userID, string ipAddress, DbConnectionString connStr)
        {
            return CreateProvider<IF.Dir.ISDKManager, BRIRONIX.BP.Dir.SDKManager>(new object[] { userID, ipAddress, connStr });
        }

        public static IF.Dir.ISDKManager CreateSDKMgr(string username, string password, string ipAddress, DbConnectionString connStr)
        {
            return CreateProvider<IF.Dir.ISDKManager, BRIRONIX.BP.Dir.SDKManager>(new object[] { username, password, ipAddress, connStr });
        }
        #endregion

        #region MsgManager
        /// <summary>
        /// The array order is userID, usr, ipAddr, connStr, which differs from this method's
        /// parameter order; binding uses the array order.
        /// </summary>
        public static IF.Msg.IMsgManager CreateMsgManager(long userID, string ipAddr, Entity.Dir.User usr, DbConnectionString connStr)
        {
            return CreateProvider<IF.Msg.IMsgManager, MsgManager>(new object[] { userID, usr, ipAddr, connStr });
        }

        public static IF.Msg.IMsgManager CreateMsgManager(string ipAddr, DbConnectionString connStr)
        {
            return CreateProvider<IF.Msg.IMsgManager, MsgManager>(new object[] { ipAddr, connStr });
        }
        #endregion

        #region FAManager
        public static IF.Fax.IFAManager CreateFAManager(string ipAddr, DbConnectionString connStr)
        {
            return CreateProvider<IF.Fax.IFAManager, BRIRONIX.BP.Fax.FAManager>(new object[] { ipAddr, connStr });
        }
        #endregion

        #region Gateway
        /// <summary>
        /// Uses the argument-free CreateInstance call, so Gateway is created through its public
        /// parameterless constructor.
        /// </summary>
        public static IF.Msg.IGateway CreateGateway()
        {
            return CreateProvider<IF.Msg.IGateway, BRIRONIX.BP.Msg.Gateway>();
        }
        #endregion

        #region Xporter
        public static IF.Msg.IXporter CreateXporter(DbConnectionString connStr)
        {
            return CreateProvider<IF.Msg.IXporter, BRIRONIX.BP.Msg.Xporter>(new object[] { connStr });
        }

        /// <summary>
        /// Six arguments bind by position and runtime type: long, long, long, string, string,
        /// DbConnectionString.
        /// </summary>
        public static IF.Msg.IXporter CreateXporter(long userID, long xsactID, long xmitID, string fileName, string ipAddr, DbConnectionString connStr)
        {
            return CreateProvider<IF.Msg.IXporter, BRIRONIX.BP.Msg.Xporter>(new object[] { userID, xsactID, xmitID, fileName, ipAddr, connStr });
        }
        #endregion

        #region Purger
        public static IF.Msg.IPurger CreatePurger(string ipAddr, DbConnectionString connStr)
        {
            return CreateProvider<IF.Msg.IPurger, BRIRONIX.BP.Msg.Purger>(new object[] { ipAddr, connStr });
        }
        #endregion
		
        #region ADSync
        /// <summary>
        /// Goes through the object-array overload instead of the string overload; both produce a
        /// one-argument call under en-US.
        /// </summary>
        public static IF.Dir.IADSync CreateADSync(string ipAddr)
        {
            return CreateProvider<IF.Dir.IADSync, Dir.ADSync>(new object[] { ipAddr });
        }
        #endregion
		
        #region PwdManager
        /// <summary>
        /// A single string argument resolves to the CreateProvider(string ipAddr) overload.
        /// </summary>
        public static IF.Dir.IPwdManager CreatePwdManager(string ipAddr)
        {
            return CreateProvider<IF.Dir.IPwdManager, Dir.PwdManager>(ipAddr);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// With ignoreCase true, CreateInstance finds U by full name and runs its public default
        /// constructor; a null result, as when the type is not found, throws.
        /// </summary>
        private static T CreateProvider<T, U>() where T : class where U : class
        {
            object obj = Assembly.GetExecutingAssembly().CreateInstance(typeof(U).FullName, true);

            if (obj == null)
                throw new Exception("Could not create instance.");

            T inst = obj as T;

            if (obj == null)
                throw new Exception("Does not implemented.");

            return inst;
        }

        /// <summary>
        /// userID is the only constructor argument. culture only feeds the CultureInfo given to
        /// CreateInstance, which the binder uses when coercing arguments, and an unknown culture
        /// name makes the CultureInfo constructor throw.
        /// </summary>
        private static T CreateProvider<T, U>(Int64 userID, String culture) where T : class where U : class
        {
            object[] args = { userID };

            if (string.IsNullOrWhiteSpace(culture))
                culture = "en-US";

            object obj = Assembly.GetExecutingAssembly().CreateInstance(typeof(U).FullName, true
                , BindingFlags.CreateInstance, null, args, new CultureInfo(culture), null);

            if (obj == null)
                throw new Exception("Could not create instance.");

            T inst = obj as T;

            if (obj == null)
                throw new Exception("Does not implemented.");

            return inst;
        }

        /// <summary>
        /// The constructor receives (userID, ipAddr); culture is not passed to it. If the created
        /// object does not implement T, the as-cast yields null and the method throws.
        /// </summary>
        private static T CreateProvider<T, U>(long userID, string ipAddr, string culture) where T : class where U : class
        {
            object[] args = { userID, ipAddr };

            if (string.IsNullOrWhiteSpace(culture))
                culture = "en-US";

            object obj = Assembly.GetExecutingAssembly().CreateInstance(typeof(U).FullName, true
                , BindingFlags.CreateInstance, null, args, new CultureInfo(culture), null);

            if (obj == null)
                throw new Exception("Could not create instance.");

            T inst = obj as T;

            if (inst == null)
                throw new Exception("Does not implemented.");

            return inst;
        }

        /// <summary>
        /// Uses a fixed en-US culture, and ipAddr is the single constructor argument.
        /// </summary>
        private static T CreateProvider<T, U>(string ipAddr) where T : class where U : class
        {
            object[] args = { ipAddr };

            object obj = Assembly.GetExecutingAssembly().CreateInstance(typeof(U).FullName, true
                , BindingFlags.CreateInstance, null, args, new CultureInfo("en-US"), null);

            if (obj == null)
                throw new Exception("Could not create instance.");

            T inst = obj as T;

            if (inst == null)
                throw new Exception("Does not implemented.");

            return inst;
        }

        /// <summary>
        /// General form used by most creators: args are matched to a constructor of U by their
        /// runtime types through the default binder, since binder is null. A type name that is not
        /// found returns null and throws here; no matching constructor makes CreateInstance itself
        /// throw MissingMethodException.
        /// </summary>
        private static T CreateProvider<T, U>(object[] args) where T : class where U : class
        {
            object obj = Assembly.GetExecutingAssembly().CreateInstance(typeof(U).FullName, true
                , BindingFlags.CreateInstance, null, args, new CultureInfo("en-US"), null);

            if (obj == null)
                throw new Exception("Could not create instance.");

            T inst = obj as T;

            if (inst == null)
                throw new Exception("Does not implemented.");

            return inst;
        }
        #endregion
    }
}
