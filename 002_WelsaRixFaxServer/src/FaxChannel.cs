/*
 * Holds one fax channel's settings and live status in a local ChannelInfo, and exchanges it with a
 * FaxDriver by channel number. Property setters change only the local copy. Commit sends that copy
 * to the driver together with the status callback. Update overwrites it with the driver's current
 * values, so edits made before Update and not yet committed are lost. The driver reports progress
 * through StatusEvent, which refreshes the connection fields of the same local copy and then
 * raises ChannelStatusEvent to subscribers.
 */
using System;

using log4net;

using WelsaRix.Common;

namespace WelsaRix.FaxServer
{
    public class FaxChannel
    {
        private FaxDriver faxDriver;
        /// <summary>
        /// This is the single local copy behind nearly every property. The constructor fills in
        /// defaults, StatusEvent and Update overwrite parts of it, and Commit publishes it to the
        /// driver.
        /// </summary>
        private ChannelInfo chanInfo = new ChannelInfo();
        /// <summary>
        /// The delegate is created once in the constructor and kept in a field. The same instance
        /// is handed to the driver on every Commit and stays referenced as long as this channel
        /// object.
        /// </summary>
        private StatusCallback statusCb;
        private IntPtr _statusCallbackPtr = IntPtr.Zero;
        private int channel = -1;
        private object tag = null;
        private static readonly ILog log = LogManager.GetLogger(typeof(FaxChannel));

        /// <summary>
        /// Raised from inside StatusEvent after the local state has been updated. Any exception a
        /// subscriber throws is caught and logged there.
        /// </summary>
        public WelsaRix.Common.ChannelStatusEvent ChannelStatusEvent;

        public bool IsActive
        {
            get
            {
                // Any non-zero state counts as active. The constructor starts the state at 0, and
                // 0 is also the value on which StatusEvent clears the connection fields.
                return (chanInfo.State != 0);
            }
        }

        /// <summary>
        /// Flags are stored as 0/1 integers in ChannelInfo, and the getter treats any non-zero
        /// value as true. Like every setter here, a change reaches the driver only on Commit.
        /// </summary>
        public bool SendEnabled
        {
            get
            {
                return (chanInfo.SendEnabled != 0);
            }
            set
            {
                chanInfo.SendEnabled = value ? 1 : 0;
            }
        }

        public bool ReceiveEnabled
        {
            get
            {
                return (chanInfo.ReceiveEnabled != 0);
            }
            set
            {
                chanInfo.ReceiveEnabled = value ? 1 : 0;
            }
        }

        public bool Enabled
        {
            get
            {
                return (chanInfo.Enabled != 0);
            }
            set
            {
                chanInfo.Enabled = value ? 1 : 0;
            }
        }

        public int AnswerRings
        {
            get
            {
                return chanInfo.AnswerRings;
            }
            set
            {
                chanInfo.AnswerRings = value;
            }
        }

        public int DialTimeout
        {
            get
            {
                return chanInfo.DialTimeout;
            }
            set
            {
                chanInfo.DialTimeout = value;
            }
        }

        public string LocalId
        {
            get
            {
                return chanInfo.LocalId;
            }
            set
            {
                chanInfo.LocalId = value;
            }
        }

        public string RemoteId
        {
            get
            {
                return chanInfo.RemoteId;
            }
            set
            {
                chanInfo.RemoteId = value;
            }
        }

        public string GreetingWavFile
        {
            get
            {
                return chanInfo.GreetingWavFile;
            }
            set
            {
                chanInfo.GreetingWavFile = value;
            }
        }

        /// <summary>
        /// The raw state integer is cast to ChannelState; a value with no matching member still
        /// casts without error.
        /// </summary>
        public ChannelState State
        {
            get
            {
                return (ChannelState)chanInfo.State;
            }
        }

        public int Channel
        {
            get
            {
                return channel;
            }
        }

        /// <summary>
        /// A caller-owned value kept only on this object and never copied into ChannelInfo. The Tag
        /// in ChannelStatusEventArgs comes from the driver's status report instead.
        /// </summary>
        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        public bool ToneDetectEnabled
        {
            get
            {
                return chanInfo.ToneDetectEnabled != 0;
            }
            set
            {
                chanInfo.ToneDetectEnabled = value ? 1 : 0;
            }
        }

        public int ToneDetectDigits
        {
            get
            {
                return chanInfo.ToneDetectDigits;
            }
            set
            {
                chanInfo.ToneDetectDigits = value;
            }
        }

        public int ToneDetectTerminator
        {
            get
            {
                return chanInfo.ToneDetectTerminator;
            }
            set
            {
                chanInfo.ToneDetectTerminator = value;
            }
        }

        public GreetingTypes GreetingType
        {
            get
            {
                return (GreetingTypes) chanInfo.GreetingType;
            }
            set
            {
                chanInfo.GreetingType = (int) value;
            }
        }

        /// <summary>
        /// The value is stored and returned in milliseconds.
        /// </summary>
        public int ToneWaitTimeout
        {
            get
            {
                return chanInfo.ToneWaitTimeout;
            }
            set
            {
                // Values up to 60 are read as seconds, so 30 becomes 30000, while 0 or a negative
                // number stays at 0 or below.
                if (value <= 60)
                {
                    value *= 1000;
                }
                // Anything outside 1 to 60 seconds falls back to 5000. For example, 500 is too
                // large to count as seconds and too small as milliseconds, so it becomes 5000;
                // 90000 becomes 5000; 45000 is kept.
                if (value < 1000 || value > 60000)
                {
                    value = 5000;
                }
                chanInfo.ToneWaitTimeout = value;
            }
        }

        /// <summary>
        /// ConnectTime, ConnectSpeed and CurrentPage have no setters; they change only through
        /// StatusEvent or Update.
        /// </summary>
        public int ConnectTime
        {
            get
            {
                return chanInfo.ConnectTime;
            }
        }

        public int ConnectSpeed
        {
            get
            {
                return chanInfo.ConnectSpeed;
            }
        }

        public int CurrentPage
        {
            get
            {
                return chanInfo.CurrentPage;
            }
        }

        public HeaderStyles HeaderStyle
        {
            get
            {
                return (HeaderStyles) chanInfo.HeaderStyle;
            }
            set
            {
                chanInfo.HeaderStyle = (int) value;
            }
        }

        public string HeaderString
        {
            get
            {
                return chanInfo.HeaderString;
            }
            set
            {
                chanInfo.HeaderString = value;
            }
        }

        public FaxReceiveFormats FaxReceiveFormat
        {
            get
            {
                return (FaxReceiveFormats) chanInfo.FaxReceiveFormat;
            }
            set
            {
                chanInfo.FaxReceiveFormat = (int) value;
            }
        }

        public FaxChannel(FaxDriver faxDriver, int channel)
        {
            this.faxDriver = faxDriver;
            this.channel = channel;
            // These defaults apply until a caller changes them, and they reach the driver only
            // after Commit.
            chanInfo.AnswerRings = 2;
            chanInfo.DialTimeout = 60;
            chanInfo.State = 0;
            chanInfo.ToneDetectDigits = 4;
            // Written directly in milliseconds, bypassing the setter's conversion; 5000 matches
            // the setter's fallback value.
            chanInfo.ToneWaitTimeout = 5000;
            chanInfo.HeaderStyle = (int) HeaderStyles.SendingTime;

            if (faxDriver.IsNativeDriver)
            {
                statusCb = new StatusCallback(StatusEvent);
            }
            else
            {
                statusCb = new StatusCallback(StatusEvent);
            }
        }

        /// <summary>
        /// Reads the driver's copy of this channel's settings and status into the local ChannelInfo
        /// by reference, replacing all of it, including property changes not yet committed.
        /// </summary>
        public void Update()
        {
            faxDriver.GetChannelInfo(channel, ref chanInfo);
        }

        /// <summary>
        /// The driver receives this callback through Commit. It mirrors each status report into the
        /// local ChannelInfo and then notifies subscribers.
        /// </summary>
        private void StatusEvent(ChannelStatusInfo statusInfo)
        {
            try
            {
                if (log.IsDebugEnabled)
                    log.Debug(String.Format("[{0}] status: {1}",
                        channel, (ChannelState)statusInfo.State));

                chanInfo.State = statusInfo.State;
                // State 0 clears speed, time, page, encoding and remote id, so an idle channel
                // shows no leftover call data. Any other state copies those fields from the
                // report.
                if (statusInfo.State == 0)
                {
                    chanInfo.ConnectSpeed = 0;
                    chanInfo.ConnectTime = 0;
                    chanInfo.CurrentPage = 0;
                    chanInfo.Encoding = 0;
                    chanInfo.RemoteId = String.Empty;
                }
                else
                {
                    chanInfo.ConnectSpeed = statusInfo.ConnectSpeed;
                    chanInfo.ConnectTime = statusInfo.ConnectTime;
                    chanInfo.CurrentPage = statusInfo.CurrentPage;
                    chanInfo.Encoding = statusInfo.Encoding;
                    chanInfo.RemoteId = statusInfo.RemoteId;
                }

                if (ChannelStatusEvent != null)
                {
                    ChannelStatusEventArgs eventArgs = new ChannelStatusEventArgs();
                    eventArgs.Channel = channel;
                    eventArgs.State = (ChannelState) statusInfo.State;
                    eventArgs.ConnectSpeed = statusInfo.ConnectSpeed;
                    eventArgs.ConnectTime = statusInfo.ConnectTime;
                    eventArgs.CurrentPage = statusInfo.CurrentPage;
                    eventArgs.Encoding = statusInfo.Encoding;
                    eventArgs.RemoteId = statusInfo.RemoteId;
                    // This Tag is the one carried in the status report, not this object's Tag
                    // property.
                    eventArgs.Tag = statusInfo.Tag;

                    // The event is invoked synchronously, so StatusEvent returns to its caller
                    // only after every subscriber has finished.
                    ChannelStatusEvent(eventArgs);
                }
            }
            catch (Exception e)
            {
                // Exceptions from logging, copying or subscribers are logged with the channel
                // number and swallowed, so none of them propagates back to the caller of the
                // callback.
                log.Error(String.Format("{0} exception encountered in StatusEvent: {1}"
                    , channel, e.Message));
            }
        }

        /// <summary>
        /// Sends the whole local ChannelInfo and the status delegate to the driver. Call it after
        /// setting properties so the driver sees them.
        /// </summary>
        public void Commit()
        {
                faxDriver.SetChannelInfo(channel, ref chanInfo, statusCb);
        }
    }
}
