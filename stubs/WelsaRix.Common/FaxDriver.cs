// Stand-in: the fax board and its driver module (not in the repository), written from the calls
// 002 WelsaRix.FaxServer makes; it sits in the namespace those calls find it in. A plain device:
// one module of two channels whose lines are wired to each other.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using WelsaRix.Common;

namespace WelsaRix.FaxServer
{
    /// <summary>
    /// A received fax as the board hands it to the receive callback.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FaxReceive
    {
        public FaxResult FaxResult;
        public int PagesReceived;
        public int ConnectTime;
        public int ConnectSpeed;
        public FaxEncoding Encoding;
        public string ReceiveFile;
        public string RemoteId;
        public string CallingNumber;
        public string CalledNumber;
        public string RoutingInfo;
        public string ReferredId;
    }

    /// <summary>
    /// The board's driver. It takes the native contract: the server's log, send and receive
    /// callbacks, and each job as an unmanaged block that goes back through the send callback.
    /// Dialling the LocalId of the other channel delivers the TIFF to it (saved under the service
    /// path's "in" folder and given to the receive callback); no other number answers.
    /// </summary>
    public class FaxDriver
    {
        private const int ModuleCount = 1;
        private const int ChannelsPerModule = 2;
        private const int LineSpeed = 14400;

        private readonly FaxDriverType _driverType;
        private readonly ChannelInfo[] _channels = new ChannelInfo[ModuleCount * ChannelsPerModule];
        private readonly StatusCallback[] _statusCallbacks = new StatusCallback[ModuleCount * ChannelsPerModule];
        private readonly bool[] _cancel = new bool[ModuleCount * ChannelsPerModule];
        private readonly ManualResetEvent _running = new ManualResetEvent(true);
        private Delegate _logCallback;
        private Delegate _sendCallback;
        private Delegate _receiveCallback;
        private string _servicePath;
        private bool _started;

        public FaxDriver(FaxDriverType driverType)
        {
            _driverType = driverType;
        }

        public FaxDriverType FaxDriverType
        {
            get { return _driverType; }
        }

        /// <summary>
        /// The board always takes the native callbacks, whatever driver type it was opened as.
        /// </summary>
        public bool IsNativeDriver
        {
            get { return true; }
        }

        /// <summary>
        /// The module whose version the server logs: this assembly.
        /// </summary>
        public string DriverModuleName
        {
            get { return Path.GetFileName(typeof(FaxDriver).Assembly.Location); }
        }

        // Managed drivers only; set by the server but not used by this board.
        public string ServicePath { get; set; }
        public FaxSendEvent SendEvent { get; set; }
        public FaxReceiveEvent ReceiveEvent { get; set; }

        public void SetLogCallback(Delegate logCallback)
        {
            _logCallback = logCallback;
        }

        public void SetSendCallback(Delegate sendCallback)
        {
            _sendCallback = sendCallback;
        }

        public void SetReceiveCallback(Delegate receiveCallback)
        {
            _receiveCallback = receiveCallback;
        }

        /// <summary>
        /// Opens the board; received faxes go under servicePath. Returns 1 on success.
        /// </summary>
        public int Start(string configPath, string servicePath)
        {
            _servicePath = servicePath;
            _started = true;
            Log("INFO", String.Format("board open: {0} module, {1} channels", ModuleCount, _channels.Length));
            return 1;
        }

        public int Start(string serviceAddress, string account, string user, string password)
        {
            throw new NotSupportedException("the board is driven through the native callbacks");
        }

        public void Stop()
        {
            _started = false;
            Log("INFO", "board closed");
        }

        /// <summary>
        /// Holds every report to the server until Resume.
        /// </summary>
        public void Suspend()
        {
            _running.Reset();
        }

        public void Resume()
        {
            _running.Set();
        }

        public string GetServiceDependencies()
        {
            return String.Empty;
        }

        public int GetChannelCount()
        {
            return _channels.Length;
        }

        public int GetModuleCount()
        {
            return ModuleCount;
        }

        public int GetModuleChannelCount(int module)
        {
            return ChannelsPerModule;
        }

        public int GetActiveChannelCount()
        {
            lock (_channels)
                return Array.FindAll(_channels, c => c.State != (int)ChannelState.Idle).Length;
        }

        public int GetDriverUtilization()
        {
            return GetActiveChannelCount() * 100 / _channels.Length;
        }

        public void GetChannelInfo(int channel, ref ChannelInfo chanInfo)
        {
            lock (_channels)
                chanInfo = _channels[channel];
        }

        public void SetChannelInfo(int channel, ref ChannelInfo chanInfo, StatusCallback statusCallback)
        {
            lock (_channels)
            {
                _channels[channel] = chanInfo;
                _statusCallbacks[channel] = statusCallback;
            }
        }

        /// <summary>
        /// Sends the job in the block at faxJobPtr on the given channel (-1: the first free one).
        /// With wait the call is over, and reported, before this returns its result; without, it
        /// runs on a pool thread and OK means accepted.
        /// </summary>
        public int SendFax(int channel, IntPtr faxJobPtr, int wait)
        {
            FaxJob faxJob = new FaxJob();
            Marshal.PtrToStructure(faxJobPtr, faxJob);

            WaitCallback call = delegate
            {
                int used = Transmit(channel, faxJob);
                Marshal.StructureToPtr(faxJob, faxJobPtr, true);
                _running.WaitOne();
                _sendCallback.DynamicInvoke(used, faxJobPtr);
            };

            if (wait == 0)
            {
                ThreadPool.QueueUserWorkItem(call);
                return (int)FaxResult.OK;
            }
            call(null);
            return (int)faxJob.FaxResult;
        }

        public FaxResult SendFax(int channel, ref FaxJob faxJob, bool wait)
        {
            throw new NotSupportedException("the board is driven through the native callbacks");
        }

        /// <summary>
        /// Hangs up the call on the channel after the page in progress.
        /// </summary>
        public int CancelFax(int channel)
        {
            lock (_channels)
            {
                if (channel < 0 || channel >= _channels.Length || _channels[channel].State == (int)ChannelState.Idle)
                    return (int)FaxResult.ErrNoChannel;
                _cancel[channel] = true;
                return (int)FaxResult.OK;
            }
        }

        /// <summary>
        /// Places the call and fills in the job's results; returns the channel used.
        /// </summary>
        private int Transmit(int channel, FaxJob faxJob)
        {
            int called = -1;
            lock (_channels)
            {
                if (channel < 0)
                    channel = Array.FindIndex(_channels, c => IsFree(c) && c.SendEnabled != 0);
                if (!_started || channel < 0 || channel >= _channels.Length
                    || !IsFree(_channels[channel]) || _channels[channel].SendEnabled == 0)
                {
                    faxJob.FaxResult = FaxResult.ErrNoChannel;
                    return channel;
                }
                for (int i = 0; i < _channels.Length; i++)
                {
                    if (i != channel && IsFree(_channels[i]) && _channels[i].ReceiveEnabled != 0
                        && _channels[i].LocalId == faxJob.DialNumber)
                        called = i;
                }
                _cancel[channel] = false;
                _channels[channel].State = (int)ChannelState.Sending;
                if (called >= 0)
                    _channels[called].State = (int)ChannelState.Receiving;
            }

            faxJob.FaxResult = FaxResult.OK;
            int pages = 0;
            try
            {
                using (Image image = Image.FromFile(faxJob.SendFile))
                    pages = image.GetFrameCount(FrameDimension.Page);
            }
            catch
            {
                faxJob.FaxResult = FaxResult.ErrInvalidDocument;
            }
            if (pages > 0 && called < 0)
                faxJob.FaxResult = FaxResult.ErrNoAnswer;

            if (faxJob.FaxResult == FaxResult.OK)
            {
                DateTime connected = DateTime.Now;
                string localId = _channels[channel].LocalId;
                string remoteId = _channels[called].LocalId;
                int sent = 0;
                while (sent < pages && !_cancel[channel])
                {
                    sent++;
                    Report(channel, ChannelState.Sending, sent, remoteId, faxJob.Tag);
                    Report(called, ChannelState.Receiving, sent, localId, null);
                }
                Log("INFO", String.Format("[{0}] sent {1} of {2} pages to {3}", channel, sent, pages, faxJob.DialNumber));

                faxJob.PagesDelivered = sent;
                faxJob.ConnectTime = (int)(DateTime.Now - connected).TotalSeconds;
                faxJob.ConnectSpeed = LineSpeed;
                faxJob.RemoteId = remoteId;
                if (sent < pages)
                    faxJob.FaxResult = FaxResult.ErrNoAnswer;
                else
                    Deliver(called, faxJob, localId);
            }
            if (called >= 0)
                Report(called, ChannelState.Idle, 0, null, null);
            Report(channel, ChannelState.Idle, 0, null, faxJob.Tag);
            return channel;
        }

        /// <summary>
        /// Saves what the called channel received under the service path's "in" folder and hands
        /// it to the receive callback.
        /// </summary>
        private void Deliver(int channel, FaxJob faxJob, string callingId)
        {
            string inPath = Path.Combine(_servicePath, "in");
            Directory.CreateDirectory(inPath);

            FaxReceive faxReceive = new FaxReceive();
            faxReceive.FaxResult = FaxResult.OK;
            faxReceive.PagesReceived = faxJob.PagesDelivered;
            faxReceive.ConnectTime = faxJob.ConnectTime;
            faxReceive.ConnectSpeed = faxJob.ConnectSpeed;
            faxReceive.ReceiveFile = Path.Combine(inPath, String.Format("{0}-{1}.tif", channel, DateTime.Now.Ticks));
            faxReceive.RemoteId = callingId;
            faxReceive.CallingNumber = callingId;
            faxReceive.CalledNumber = faxJob.DialNumber;
            faxReceive.RoutingInfo = String.Empty;
            faxReceive.ReferredId = String.Empty;
            File.Copy(faxJob.SendFile, faxReceive.ReceiveFile);

            _running.WaitOne();
            if (_receiveCallback != null)
                _receiveCallback.DynamicInvoke(channel, faxReceive);
        }

        private static bool IsFree(ChannelInfo chanInfo)
        {
            return chanInfo.Enabled != 0 && chanInfo.State == (int)ChannelState.Idle;
        }

        private void Report(int channel, ChannelState state, int page, string remoteId, string tag)
        {
            ChannelStatusInfo statusInfo = new ChannelStatusInfo();
            statusInfo.State = (int)state;
            statusInfo.CurrentPage = page;
            statusInfo.ConnectSpeed = state == ChannelState.Idle ? 0 : LineSpeed;
            statusInfo.RemoteId = remoteId;
            statusInfo.Tag = tag;

            StatusCallback statusCallback;
            lock (_channels)
            {
                _channels[channel].State = statusInfo.State;
                _channels[channel].CurrentPage = page;
                _channels[channel].ConnectSpeed = statusInfo.ConnectSpeed;
                _channels[channel].RemoteId = remoteId;
                statusCallback = _statusCallbacks[channel];
            }
            _running.WaitOne();
            if (statusCallback != null)
                statusCallback(statusInfo);
        }

        private void Log(string level, string message)
        {
            if (_logCallback != null)
                _logCallback.DynamicInvoke(level, message);
        }
    }
}
