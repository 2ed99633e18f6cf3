namespace BRIRONIX.Entity.Uti {
    /// <summary>
    /// Three page counters, all zero on construction and none with a DbField. TotalUsage is stored
    /// on its own and is not computed from the sent and received totals.
    /// </summary>
    public class PageCount {
        private int _TotalPageSent;
        /// <summary>
        /// total page send
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public int TotalPageSent {
            get { return _TotalPageSent; }
            set { _TotalPageSent = value; }
        }

        private int _ToTalPageReceived;
        /// <summary>
        /// total page received
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public int TotalPageReceived {
            get { return _ToTalPageReceived; }
            set { _ToTalPageReceived = value; }
        }

        private int _TotalUsage;
        /// <summary>
        /// total usage
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public int TotalUsage {
            get { return _TotalUsage; }
            set { _TotalUsage = value; }
        }

        public PageCount() {
        }
    }
}
