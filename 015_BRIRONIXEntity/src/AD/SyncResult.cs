/*
 * Holds the tallies, timing, log entries and error text produced by one synchronization run. Every
 * counter starts at 0, ProcessingTime at 0.0, LogList as an empty list and ErrorInfo as
 * string.Empty, so an unused result reads as an empty run. The properties only store and return
 * values. Nothing here keeps the counters consistent with one another or with TotalProcessedUsers,
 * so callers that report them must update each one themselves.
 */
using System;
using System.Collections.Generic;

namespace BRIRONIX.Entity.AD
{
    [Serializable]
    public class SyncResult
    {
        #region Private Members
        /// <summary>
        /// Counters are advanced by reading and writing back. For example, TotalAddedUsers += 1
        /// calls the getter and then the setter, turning 3 into 4.
        /// </summary>
        private int _TotalAbortedUsers = 0;
        private int _TotalAddedUsers = 0;
        private int _TotalProcessedUsers = 0;
        private int _TotalDeletedUsers = 0;
        private int _TotalInactivatedUsers = 0;
        private int _TotalSkippedUsers = 0;
        private int _TotalUpdatedUsers = 0;
        /// <summary>
        /// A float keeps about seven significant digits, so 1234.5678 is stored close to 1234.568.
        /// Its unit is whatever the caller stores.
        /// </summary>
        private float _ProcessingTime = 0.0f;
        private List<SyncLog> _LogList = new List<SyncLog>();
        private string _ErrorInfo = string.Empty;
        #endregion

        #region Public Properties
        public int TotalAbortedUsers
        {
            set
            {
                _TotalAbortedUsers = value;
            }
            get
            {
                return (_TotalAbortedUsers);
            }
        }

        public int TotalAddedUsers
        {
            set
            {
                _TotalAddedUsers = value;
            }
            get
            {
                return (_TotalAddedUsers);
            }
        }

        public int TotalProcessedUsers
        {
            set
            {
                _TotalProcessedUsers = value;
            }
            get
            {
                return (_TotalProcessedUsers);
            }
        }

        public int TotalDeletedUsers
        {
            set
            {
                _TotalDeletedUsers = value;
            }
            get
            {
                return (_TotalDeletedUsers);
            }
        }

        /// <summary>
        /// Total number of users inactivated this session.
        /// </summary>
        public int TotalInactivatedUsers
        {
            set
            {
                _TotalInactivatedUsers = value;
            }
            get
            {
                return (_TotalInactivatedUsers);
            }
        }

        public int TotalSkippedUsers
        {
            set
            {
                _TotalSkippedUsers = value;
            }
            get
            {
                return (_TotalSkippedUsers);
            }
        }

        public int TotalUpdatedUsers
        {
            set
            {
                _TotalUpdatedUsers = value;
            }
            get
            {
                return (_TotalUpdatedUsers);
            }
        }

        public float ProcessingTime
        {
            set
            {
                _ProcessingTime = value;
            }
            get
            {
                return (_ProcessingTime);
            }
        }

        /// <summary>
        /// The setter can replace LogList or set it to null. Entries appended through the getter go
        /// straight into the held list.
        /// </summary>
        public List<SyncLog> LogList
        {
            get
            {
                return _LogList;
            }
            set
            {
                _LogList = value;
            }
        }

        public string ErrorInfo
        {
            get
            {
                return _ErrorInfo;
            }
            set
            {
                _ErrorInfo = value;
            }
        }
        #endregion
    }
}
