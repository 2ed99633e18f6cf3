namespace BRIRONIX.Entity.Uti {
    /// <summary>
    /// Settings for importing users into one domain. The constructor sets ImportType to User, so
    /// the base field matches the subclass.
    /// </summary>
    public class ImportUser : ImportInfo {

        public ImportUser() {
            ImportType = ImportTypes.User;
        }

        /// <summary>
        /// Starts at -1, the same starting value as Domain.DomainID, until a domain is chosen.
        /// </summary>
        private long _DomainID = -1;
        /// <summary>
        /// Identifier of domain to import users
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public long DomainID {
            get { return _DomainID; }
            set { _DomainID = value; }
        }

        /// <summary>
        /// Starts empty. This class applies no length or content rule to it.
        /// </summary>
        private string _DefaultPwd = string.Empty;
        /// <summary>
        /// Initial password for import users
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public string DefaultPwd {
            get { return _DefaultPwd; }
            set { _DefaultPwd = value; }
        }

        /// <summary>
        /// Starts at 4, the same as the default RoleID on User.
        /// </summary>
        private int _DefaultRole = 4;
        /// <summary>
        /// Role assigned to imported users by default
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public int DefaultRole {
            get { return _DefaultRole; }
            set { _DefaultRole = value; }
        }

        /// <summary>
        /// NOR, NOS and IsExtAuth all start false, so these options are off for imported users
        /// unless set.
        /// </summary>
        private bool _NOR;
        /// <summary>
        /// Whether imported users will be turned on option to notify them of an incoming message in thier inbox
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool NOR {
            get { return _NOR; }
            set { _NOR = value; }
        }

        private bool _NOS;
        /// <summary>
        /// Whether imported users will be turned on option to notify them of the message has been successfully sent in their outbox
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool NOS {
            get { return _NOS; }
            set { _NOS = value; }
        }

        private bool _IsExtAuth;
        /// <summary>
        /// Whether imported users must pass external authentication to access the system
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool IsExtAuth {
            get { return _IsExtAuth; }
            set { _IsExtAuth = value; }
        }

        /// <summary>
        /// RouteField and PrefixAppendRoute start empty.
        /// </summary>
        private string _RouteField = string.Empty;
        /// <summary>
        /// Field name of imported file that used to specify route info
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public string RouteField {
            get { return _RouteField; }
            set { _RouteField = value; }
        }

        /// <summary>
        /// Starts at 99 until it is set.
        /// </summary>
        private int _RoutePriority = 99;
        /// <summary>
        /// Priority sequence that are used when determining route info
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public int RoutePriority {
            get { return _RoutePriority; }
            set { _RoutePriority = value; }
        }

        private string _PrefixAppendRoute = string.Empty;
        /// <summary>
        /// Should any prefix be appended to the value to make a valid route
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public string PrefixAppendRoute {
            get { return _PrefixAppendRoute; }
            set { _PrefixAppendRoute = value; }
        }

        /// <summary>
        /// Starts at 0.
        /// </summary>
        private int _RouteLength;
        /// <summary>
        /// The min length used to match valid route (>0) if not specified
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public int RouteLength {
            get { return _RouteLength; }
            set { _RouteLength = value; }
        }

    }
}
