using System;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Reflection;
using log4net.Config;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace WelsaRix.FaxServer
{
    public class FaxServer
    {
        /// <summary>
        /// event for fax sending notifications
        /// </summary>
        public event WelsaRix.Common.FaxSendEvent FaxSendEvent;

        /// <summary>
        /// event for fax receive notifications
        /// </summary>
        public event WelsaRix.Common.FaxReceiveEvent FaxReceiveEvent;

        /// <summary>
        /// event for fax channel status updates
        /// </summary>
        public event WelsaRix.Common.ChannelStatusEvent ChannelStatusEvent;
 
        /// <summary>
        /// readonly system logger object
        /// </summary>
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(FaxServer));

        /// <summary>
        /// fax channel driver
        /// </summary>
        private FaxDriver _faxDriver;

        /// <summary>
        /// native driver callbacks, held so they are not collected while the driver uses them
        /// </summary>
        private LogCallback _logCb;
        private SendCallback _sendCb;
        private ReceiveCallback _receiveCb;

        /// <summary>
        /// created fax channel collection
        /// </summary>
        public List<FaxChannel> FaxChannels = new List<FaxChannel>();

        /// <summary>
        /// created fax modules collection
        /// </summary>
        public List<FaxModule> FaxModules = new List<FaxModule>();

        // default values
        private string _logLevel = "INFO";
        private string _logFile = String.Empty;
        private string _configPath = String.Empty;
        private string _servicePath = String.Empty;

        /// <summary>
        /// true once the workspace subfolder has been appended to the service path
        /// </summary>
        private bool _workspaceSet = false;

        private int _logFileSize = 4096;
        private int _logFileBackups = 2;

        /// <summary>
        /// scan the newly received image to populate results, default=false
        /// </summary>
        private bool _autoScan = false;

        /// <summary>
        /// if standard 204 dpi is reported, reset the DPI of the saved image to 204x98 dpi, default=true
        /// </summary>
        private bool _adjustRes = true;
        
        /// <summary>
        /// service started state
        /// </summary>
        private bool _started = false;

        public FaxServer(WelsaRix.Common.FaxDriverType driverType)
        {
            _faxDriver = new FaxDriver(driverType);
        }

        /// <summary>
        /// configuration string addressing the receive/send print directories
        /// </summary>
        public string ConfigurationPath
        {
            get { return _configPath; }
            set { _configPath = value; }
        }

        public string ServicePath
        {
            get { return _servicePath; }
            set { _servicePath = value; _workspaceSet = false; }
        }

        /// <summary>
        /// configurable log level
        /// </summary>
        public string LogLevel
        {
            get { return _logLevel; }
            set { _logLevel = value; }
        }

        /// <summary>
        /// configurable log file location
        /// </summary>
        public string LogFile
        {
            get { return _logFile; }
            set { _logFile = value; }
        }

        /// <summary>
        /// configurable log file size limit
        /// </summary>
        public int LogFileMaxSize
        {
            get { return _logFileSize; }
            set { _logFileSize = value; }
        }

        /// <summary>
        /// configurable log file backup limit
        /// </summary>
        public int LogFileMaxBackups
        {
            get { return _logFileBackups; }
            set { _logFileBackups = value; }
        }

        /// <summary>
        /// automatically scan newly received images, default is false
        /// </summary>
        public bool AutoScan
        {
            get { return _autoScan; }
            set { _autoScan = value; }
        }

        /// <summary>
        /// automatically adjust low resolution images to standard resolution, default is true
        /// </summary>
        public bool AdjustFaxResolution
        {
            get { return _adjustRes; }
            set { _adjustRes = value; }
        }

        /// <summary>
        /// gets the fax driver type
        /// </summary>
        public WelsaRix.Common.FaxDriverType FaxDriverType
        {
            get { return _faxDriver.FaxDriverType; }
        }

        public bool IsStarted
        {
            get { return _started; }
        }

        public int ActiveChannels
        {
            get { return _faxDriver.GetActiveChannelCount(); }
        }

        /// <summary>
        /// returns driver utilization as a percent of total channels
        /// </summary>
        public int Utilization
        {
            get { return _faxDriver.GetDriverUtilization(); }
        }

        /// <summary>
        /// starts fax service using default parameters
        /// </summary>
        public bool Start()
        {
            return Start(String.Empty, String.Empty, String.Empty, String.Empty);
        }

        /// <summary>
        /// start fax service using extended
        /// </summary>
        public bool Start(string serviceAddress, string account, string user, string password)
        {
            // Returns false rather than restarting when already running, so a second Start cannot
            // create channel wrappers twice.
            if (_started)
                return false;

            // Logging is configured first so everything later in startup, including driver
            // environment errors, lands in the configured file.
            InitializeLogServices();

            _log.Info("fax services starting (" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + ")");

            // first we need to define our Boston driver configuration
            if (!InitializeDriverEnvironment())
                return false;

            // start any service dependencies before we start the driver
            StartServiceDependencies();

            _log.Info("initializing driver: " + _faxDriver.FaxDriverType.ToString());

            int result;
            if (_faxDriver.IsNativeDriver)
            {
                // wire callbacks
                _logCb = new LogCallback(LogMessage);
                _faxDriver.SetLogCallback(_logCb);

                // wire callbacks
                _sendCb = new SendCallback(SendEvent);
                _faxDriver.SetSendCallback(_sendCb);

                // wire callbacks
                _receiveCb = new ReceiveCallback(ReceiveEvent);
                _faxDriver.SetReceiveCallback(_receiveCb);

                // things are looking good, so lets start up
                result = _faxDriver.Start(_configPath, _servicePath);
                // The driver reports success only as 1; any other value is treated as failure.
                if (result != 1)
                {
                    _log.Error("fax driver could not be initialized");
                    return false;
                }
            }
            else
            {
                // wire in our callbacks before we start
                _faxDriver.SendEvent = this.FaxSendEvent;
                // Receives go through ReceiveEventManaged so resolution adjustment, scanning and
                // RemoteId cleanup happen for managed drivers too.
                _faxDriver.ReceiveEvent = new WelsaRix.Common.FaxReceiveEvent(ReceiveEventManaged);

                // and the working directory
                _faxDriver.ServicePath = _servicePath;

                // things are looking good, so lets start up
                result = _faxDriver.Start(serviceAddress, account, user, password);
                if (result != 1)
                {
                    _log.Error("fax driver could not be initialized");
                    return false;
                }
            }

            // we've started okay at this point, so lets Initialize
            // our available channel resources
            int channels = _faxDriver.GetChannelCount();

            FaxChannels.Clear();
            FaxModules.Clear();

            // create the managed wrappers for each channel
            for (int i = 0; i < channels; i++)
            {
                FaxChannel channel = new FaxChannel(_faxDriver, i);
                // Like send events, each channel gets the channel status handlers present at
                // Start; later subscriptions are not seen.
                channel.ChannelStatusEvent = this.ChannelStatusEvent;
                channel.Commit();
                FaxChannels.Add(channel);
            }

            // now create our fax modules based on the device count reported
            int moduleCount = _faxDriver.GetModuleCount();
            int totalChannelCount = 0;

            for (int i = 0; i < moduleCount; i++)
            {
                FaxModule module = new FaxModule(_faxDriver, i);
                FaxModules.Add(module);

                // now assign fax channels to each module by reported count
                for (int j = 0; j < module.Channels; j++)
                {
                    if (totalChannelCount < channels)
                        module.FaxChannels.Add(FaxChannels[totalChannelCount++]);
                    else
                        _log.Error("inconsistent fax channels reported from module " + module.ToString());
                }
            }

            _log.Info("fax service has been started");
            // _started is set only after every step succeeds, so an early false return leaves the
            // server unstarted and Start may be called again; the channel and module lists are
            // cleared before they are rebuilt.
            return _started = true;
        }

        /// <summary>
        /// halts the service
        /// </summary>
        public bool Stop()
        {
            if (!_started)
                return false;

            _log.Info("fax service stop requested");

            // stop the driver
            _faxDriver.Stop();

            _started = false;
            _log.Info("fax services have been stopped");

            return true;
        }

        /// <summary>
        /// suspend service operation on all channels
        /// updates from channels will remain as pending
        /// until a resume is issued
        /// </summary>
        public void Suspend()
        {
            // suspend service
            if (_started)
                _faxDriver.Suspend();
        }

        /// <summary>
        /// resumes service on all channels
        /// pending updates may now be committed
        /// </summary>
        public void Resume()
        {
            // resume serice
            if (_started)
                _faxDriver.Resume();
        }

        /// <summary>
        /// process any service dependencies that may have been specified in the driver
        /// and check the status of the service, restarting if stopped
        /// </summary>
        private void StartServiceDependencies()
        {
            _log.Info("checking service dependencies");

            string dependencies = _faxDriver.GetServiceDependencies();

            if (String.IsNullOrEmpty(dependencies)) return;

            // The driver returns a comma separated list of service names; names are used as given,
            // so spaces around commas become part of the name.
            string[] serviceNames = dependencies.Split(',');

            foreach (string serviceName in serviceNames)
            {
                // A failure for one service is logged and does not stop the remaining services or
                // the driver start.
                try
                {
                    ServiceController sc = new ServiceController(serviceName);

                    if (sc.Status == ServiceControllerStatus.Stopped)
                    {
                        _log.Info("starting service " + serviceName);
                        sc.Start();

                        // Waits at most one minute; WaitForStatus throws on timeout, which the
                        // catch below logs before moving on to the next service.
                        TimeSpan ts = new TimeSpan(0,1,0);
                        sc.WaitForStatus(ServiceControllerStatus.Running, ts);

                        if (sc.Status == ServiceControllerStatus.Running)
                        {
                            _log.Info("service " + serviceName + " has been started");
                            // give the service time to initialize resources
                            System.Threading.Thread.Sleep(2000);
                        }
                        else
                            _log.Error("service " + serviceName + " could not be started");
                    }
                    else
                        _log.Info("service " + serviceName + " is running");
                }
                catch (Exception e)
                {
                    _log.Error(e.Message);
                }
            }
        }

        /// <summary>
        /// system fax log setup
        /// </summary>
        private void InitializeLogServices()
        {
            // no log file requested?
            if (String.IsNullOrEmpty(_logFile))
                return;

            // assign a default log level?
            if (String.IsNullOrEmpty(_logLevel))
                _logLevel = "INFO";

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(WelsaRix.FaxServer.Properties.Resources.str_XmlConfiguration);

            // Assumes the embedded configuration holds an appender named FileAppender; without it
            // faxLogger is null and the next line throws.
            XmlNode faxLogger = xml.SelectSingleNode("//log4net/appender[attribute::name = \"FileAppender\"]");

            // assign the requested log file
            XmlElement xe = (XmlElement)faxLogger.SelectSingleNode("file");
            if (xe != null)
                xe.SetAttribute("value", _logFile);

            // assign the requested log file size
            xe = (XmlElement)faxLogger.SelectSingleNode("maximumFileSize");
            if (xe != null)
                xe.SetAttribute("value", (_logFileSize.ToString() + "KB"));

            // assign the requested log file backups
            xe = (XmlElement)faxLogger.SelectSingleNode("maxSizeRollBackups");
            if (xe != null)
                xe.SetAttribute("value", _logFileBackups.ToString());

            // assign the log level
            xe = (XmlElement)xml.SelectSingleNode("//log4net/root/level");
            if (xe != null)
                xe.SetAttribute("value", _logLevel.ToUpper());

            xe = (XmlElement)xml.SelectSingleNode("log4net");
            XmlConfigurator.Configure(xe);
        }

        /// <summary>
        /// prepare the service environment
        /// </summary>
        /// <returns>true/false status</returns>
        private bool InitializeDriverEnvironment()
        {
            // default service path to SystemTemp if not supplied
            if (_servicePath == null || _servicePath.Length == 0)
                _servicePath = Path.GetTempPath();

            if (!_workspaceSet)
            {
                _servicePath = Path.Combine(_servicePath, "WelsaRix.Server");
                _workspaceSet = true;
            }

            // normalize the working directories
            Directory.CreateDirectory(_servicePath);
            // The in and out folders sit under the workspace; CreateDirectory does nothing when a
            // folder already exists.
            Directory.CreateDirectory(_servicePath + @"\in");
            Directory.CreateDirectory(_servicePath + @"\out");

            switch (_faxDriver.FaxDriverType)
            {
                case WelsaRix.Common.FaxDriverType.Boston:        // boston driver configuration path
                case WelsaRix.Common.FaxDriverType.External:      // external driver configuration path
                case WelsaRix.Common.FaxDriverType.FaxBack:       // external driver configuration path
                case WelsaRix.Common.FaxDriverType.EtherFax:      // external driver configuration path
                case WelsaRix.Common.FaxDriverType.Monopond:      // external driver configuration path

                    // Only the Boston driver reads its configuration folder from the registry, as
                    // the folder holding the btcall value; the other listed types keep
                    // ConfigurationPath as set by the caller.
                    if (_faxDriver.FaxDriverType == WelsaRix.Common.FaxDriverType.Boston)
                    {
                        // the boston configuration path is read from the registry
                        RegistryKey key = Registry.LocalMachine.OpenSubKey(WelsaRix.FaxServer.Properties.Resources.str_BostonServiceKey, false);
                        if (key == null)
                        {
                            _log.Error("the driver configuration path is not defined");
                            return false;
                        }

                        string callPath = (string)key.GetValue("btcall", null);
                        key.Close();

                        if (callPath == null || callPath.Length == 0)
                        {
                            _log.Error("error reading configuration path from the registry");
                            return false;
                        }

                        _configPath = Path.GetDirectoryName(callPath);
                    }

                    _log.Info("configuration path: " + _configPath);
                    _log.Info("workspace path: " + _servicePath);

                    string modulePath = _faxDriver.DriverModuleName;
                    FileVersionInfo fvi = null;

                    // The version lookup only feeds the log message; if the module is found
                    // neither as given nor next to this assembly, startup still goes on.
                    try
                    {
                        fvi = FileVersionInfo.GetVersionInfo(modulePath);
                    }
                    catch
                    {
                        // check our local path for the module
                        try
                        {
                            modulePath = Path.Combine(Path.GetDirectoryName(
                                Assembly.GetExecutingAssembly().Location), modulePath);

                            fvi = FileVersionInfo.GetVersionInfo(modulePath);
                        }
                        catch {}
                    }

                    if (fvi != null)
                        _log.Info("loading driver module: " + _faxDriver.DriverModuleName + " (" + fvi.FileVersion + ")");
                    else
                        _log.Info("loading driver module: " + _faxDriver.DriverModuleName);

                    return true;

                // Driver types not listed above stop startup here.
                default:
                    _log.Error("fax services cannot start, driver (" + _faxDriver.ToString() + ") is unsupported");
                    return false;
            }
        }

        /// <summary>
        /// send callback coming from the driver
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="faxJobPtr"></param>
        private void SendEvent(int channel, IntPtr faxJobPtr)
        {
            try
            {
                WelsaRix.Common.FaxJob faxJob = new WelsaRix.Common.FaxJob();

                // The driver hands over ownership of this unmanaged job block; it is copied into
                // faxJob, then its inner fields and the block itself are freed here, so the
                // pointer must not be touched after these three lines.
                Marshal.PtrToStructure(faxJobPtr, faxJob);
                Marshal.DestroyStructure(faxJobPtr, typeof(WelsaRix.Common.FaxJob));
                Marshal.FreeHGlobal(faxJobPtr);

                // The native block is freed before this check so it is released even when nobody
                // subscribes to send events.
                if (FaxSendEvent == null) return;

                WelsaRix.Common.FaxSendEventArgs e = new WelsaRix.Common.FaxSendEventArgs();
                e.Channel = channel;
                e.FaxResult = faxJob.FaxResult;
                e.ConnectTime = faxJob.ConnectTime;
                e.ConnectSpeed = faxJob.ConnectSpeed;
                e.Encoding = (WelsaRix.Common.FaxEncoding) faxJob.Encoding;
                e.ExtendedResult = faxJob.ExtendedResult;
                e.PagesDelivered = faxJob.PagesDelivered;
                e.RemoteId = faxJob.RemoteId;
                e.Tag = faxJob.Tag;

                FaxSendEvent(e);
            }
            catch (Exception e)
            {
                _log.Error(String.Format("[{0}] exception encountered in SendEvent: {1}", channel, e.Message));
            }
        }

        /// <summary>
        /// receive callback coming from the driver
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="faxReceive"></param>
        private void ReceiveEvent(int channel, FaxReceive faxReceive)
        {
            try
            {
                if (FaxReceiveEvent == null) return;

                WelsaRix.Common.FaxReceiveEventArgs e = new WelsaRix.Common.FaxReceiveEventArgs();
                e.Channel = channel;
                e.FaxResult = faxReceive.FaxResult;
                e.PagesReceived = faxReceive.PagesReceived;
                e.ConnectTime = faxReceive.ConnectTime;
                e.ConnectSpeed = faxReceive.ConnectSpeed;
                e.Encoding = faxReceive.Encoding;

                e.ReceiveFile = faxReceive.ReceiveFile;
                e.RemoteId = faxReceive.RemoteId;
                e.CallingNumber = faxReceive.CallingNumber;
                e.CalledNumber = faxReceive.CalledNumber;
                e.RoutingInfo = faxReceive.RoutingInfo;
                e.ReferredId = faxReceive.ReferredId;

                // Zero means no scan; ReceiveEventManaged overwrites it only when AutoScan is on.
                e.ScanResults = 0; // defaults to zero, and then set based on scanning if enabled

                ReceiveEventManaged(e);
            }
            catch (Exception e)
            {
                _log.Error(String.Format("[{0}] exception in ReceiveEvent: {1}", channel, e.Message));
            }
        }

        /// <summary>
        /// managed receive callback
        /// </summary>
        /// <param name="e"></param>
        private bool ReceiveEventManaged(WelsaRix.Common.FaxReceiveEventArgs e)
        {
            // With no subscriber no image work is done, and true is returned so the driver treats
            // the receive as handled.
            if (FaxReceiveEvent == null) return true;

            if (_adjustRes)
            {
                try
                {
                    if (WelsaRix.FaxServer.Imaging.ImageConverter.IsLowRes(e.ReceiveFile))
                    {
                        _log.Debug("auto-adjust low resolution fax");
                        // The converted image goes to a side file and is copied over the original
                        // only when conversion returns a positive value, so a failed conversion
                        // leaves the received file unchanged.
                        string outputFile = e.ReceiveFile + ".$$$";

                        // process the image file to new resolution size
                        if (WelsaRix.FaxServer.Imaging.FaxDocumentServer.ConvertImageFile(e.ReceiveFile, outputFile) > 0)
                        {
                            // move temp file to receive file
                            try
                            {
                                System.IO.File.Copy(outputFile, e.ReceiveFile, true);
                            }
                            catch (Exception ex)
                            {
                                _log.Error("Error copying to target file: " + ex.Message); ;
                            }
                        }

                        // delete the temp file
                        try
                        {
                            System.IO.File.Delete(outputFile);
                        }
                        catch (Exception deleteException)
                        {
                            _log.Error("error deleting temp file: " + deleteException.Message);
                        }
                    }
                }
                catch (Exception exception)
                {
                    _log.Error("error converting image: " + exception.Message);
                }
            }

            if (_autoScan)
            {
                try
                {
                    WelsaRix.FaxServer.Imaging.FaxImageScan scan = new Imaging.FaxImageScan();
                    // Scan results are written beside the image with the same name and an .xml
                    // extension, for example in\123.tif gives in\123.xml.
                    e.ScanResultsFile = System.IO.Path.ChangeExtension(e.ReceiveFile, ".xml");
                    e.ScanResults = scan.Analyze(e.ReceiveFile, e.ScanResultsFile);
                    _log.Debug(String.Format("[{0}] results scanned to {1}", e.ScanResults, e.ScanResultsFile));
                }
                catch
                {
                    _log.Error("error scanning received image: " + e.ReceiveFile);
                }
            }

            try
            {
                // Ascii encode these fields to eliminate unsupported characters
                if (!String.IsNullOrEmpty(e.RemoteId))
                {
                    // Any non-ASCII character in the remote id becomes '?' in the ASCII round
                    // trip.
                    e.RemoteId = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(e.RemoteId));
                }

                FaxReceiveEvent(e);
                return true;
            }
            catch (Exception exception)
            {
                _log.Error(String.Format("[{0}] exception in ReceiveEvent: {1}", e.Channel, exception.Message));
            }

            // False is returned only when the receive handler throws; image and scan failures are
            // logged and delivery still goes ahead.
            return false;
        }

        private void LogMessage(string level, string msg)
        {
            try
            {
                // Levels are matched exactly and by case; any other level string from the driver
                // is dropped without logging.
                switch (level)
                {
                    case "FATAL": _log.Fatal(msg); break;
                    case "ERROR": _log.Error(msg); break;
                    case "WARN": _log.Warn(msg); break;
                    case "INFO": _log.Info(msg); break;
                    case "DEBUG": _log.Debug(msg); break;
                }
            }
            catch (Exception e)
            {
                _log.Error(String.Format("exception encountered in LogMessage: {0}", e.Message));
            }
        }

        /// <summary>
        /// return all channels status and monitor results
        /// </summary>
        public bool Update()
        {
            // False means no channels exist, either because Start has not run or because the
            // driver reported none.
            if (FaxChannels.Count == 0)
                return false;

            foreach (FaxChannel faxChannel in FaxChannels)
                faxChannel.Update();

            return true;
        }

        /// <summary>
        /// committ all channel changes
        /// </summary>
        public bool Commit()
        {
            if (FaxChannels.Count == 0)
                return false;

            foreach (FaxChannel faxChannel in FaxChannels)
                faxChannel.Commit();

            return true;
        }

        public WelsaRix.Common.FaxResult SendFax(ref WelsaRix.Common.FaxJob faxJob, int channel, bool wait)
        {
            // Missing inputs are rejected before the driver is called, and the result is also
            // stored in the job.
            if (faxJob.DialNumber == null || faxJob.DialNumber.Length == 0)
                return (faxJob.FaxResult = WelsaRix.Common.FaxResult.ErrInvalidDestination);

            if (faxJob.SendFile == null || faxJob.SendFile.Length == 0 || !System.IO.File.Exists(faxJob.SendFile))
                return (faxJob.FaxResult = WelsaRix.Common.FaxResult.ErrInvalidDocument);

            try
            {
                // convert multi-strip images to single strip format
                if (WelsaRix.FaxServer.Imaging.ImageConverter.IsMultiStrip(faxJob.SendFile))
                {
                    // The converted copy replaces the send file in place, so the caller's document
                    // is changed; a failed conversion leaves it as it was and the send still goes
                    // ahead.
                    string tempFile = faxJob.SendFile + "$$$";
                    if (WelsaRix.FaxServer.Imaging.ImageConverter.ConvertToSingleStrip(faxJob.SendFile, tempFile))
                        System.IO.File.Copy(tempFile, faxJob.SendFile, true);
                    System.IO.File.Delete(tempFile);
                }
            }
            catch (Exception e)
            {
                _log.Error("convert image failed: " + e.Message);
            }

            if (_faxDriver.IsNativeDriver)
            {
                int sizeOfStruct = Marshal.SizeOf(faxJob);
                // This block is not freed here; SendEvent destroys and frees the pointer it
                // receives back from the driver, so freeing it here as well would release it
                // twice.
                IntPtr faxJobPtr = Marshal.AllocHGlobal(sizeOfStruct);
                // fDeleteOld is false because the freshly allocated block holds no earlier
                // structure whose fields could be destroyed.
                Marshal.StructureToPtr(faxJob, faxJobPtr, false);

                return (WelsaRix.Common.FaxResult)_faxDriver.SendFax(channel, faxJobPtr, (wait ? 1 : 0));
            }

            return _faxDriver.SendFax(channel, ref faxJob, wait);
        }

        public WelsaRix.Common.FaxResult SendFax(ref WelsaRix.Common.FaxJob faxJob, bool wait)
        {
            // Channel -1 is handed to the driver in place of a specific channel number.
            return SendFax(ref faxJob, -1, wait);
        }

        public WelsaRix.Common.FaxResult CancelFax(int channel)
        {
            return (WelsaRix.Common.FaxResult)_faxDriver.CancelFax(channel);
        }
    }
}
