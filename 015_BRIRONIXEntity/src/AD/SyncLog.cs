/*
 * Records one timestamped synchronization log message at a given level.
 */
using System;

namespace BRIRONIX.Entity.AD
{
    [Serializable]
    public class SyncLog
    {
        private SyncLogLevel _LogLevel = SyncLogLevel.All;
        private string _Message = string.Empty;
        private DateTime _LogDateTime;

        /// <summary>
        /// This constructor keeps level All, an empty message and LogDateTime at DateTime.MinValue,
        /// because only the two-argument constructor stamps the time.
        /// </summary>
        public SyncLog()
        {
        }

        public SyncLog( SyncLogLevel level, string message )
        {
            _LogLevel = level;
            _Message = message;
            // UtcNow yields a DateTime of kind Utc, so convert it before showing local time.
            _LogDateTime = DateTime.UtcNow;
        }

        public SyncLogLevel LogLevel
        {
            set { _LogLevel = value; }
            get { return _LogLevel; }
        }

        public string Message
        {
            set { _Message = value; }
            get { return _Message; }
        }

        public DateTime LogDateTime
        {
            set { _LogDateTime = value; }
            get { return _LogDateTime; }
        }
    }
}
