// Stand-in: the fax board driver's shared types (namespace WelsaRix.Common), written from what
// 002 WelsaRix.FaxServer reads and writes; only the members it uses. The driver itself is FaxDriver.cs.
using System;
using System.Runtime.InteropServices;

namespace WelsaRix.Common
{
    /// <summary>
    /// Driver kinds the server knows; each one starts with its own configuration path.
    /// </summary>
    public enum FaxDriverType
    {
        Boston,
        External,
        FaxBack,
        EtherFax,
        Monopond
    }

    /// <summary>
    /// Outcome of a send or a receive; OK is the success the dispatcher looks for.
    /// </summary>
    public enum FaxResult
    {
        OK = 0,
        ErrInvalidDestination,
        ErrInvalidDocument,
        ErrNoChannel,
        ErrNoAnswer
    }

    /// <summary>
    /// T.4/T.6 coding the call used.
    /// </summary>
    public enum FaxEncoding
    {
        MH = 0,
        MR,
        MMR
    }

    /// <summary>
    /// Channel state; zero is idle.
    /// </summary>
    public enum ChannelState
    {
        Idle = 0,
        Sending,
        Receiving
    }

    /// <summary>
    /// Greeting played to a caller; the server only stores the driver's value.
    /// </summary>
    public enum GreetingTypes
    {
    }

    /// <summary>
    /// Header line the board prints on each sent page.
    /// </summary>
    public enum HeaderStyles
    {
        SendingTime = 1
    }

    /// <summary>
    /// Image format the board writes received faxes in; the server only stores the driver's value.
    /// </summary>
    public enum FaxReceiveFormats
    {
    }

    /// <summary>
    /// One fax to send. Laid out for the native driver: the server copies it into an unmanaged block,
    /// the driver fills in the results and hands the block back through the send callback.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FaxJob
    {
        public string DialNumber;
        public string SendFile;
        public string Tag;
        public FaxResult FaxResult;
        public int ExtendedResult;
        public int PagesDelivered;
        public int ConnectTime;
        public int ConnectSpeed;
        public int Encoding;
        public string RemoteId;
    }

    /// <summary>
    /// A channel's settings and its current call, as the driver keeps them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ChannelInfo
    {
        public int Enabled;
        public int SendEnabled;
        public int ReceiveEnabled;
        public int AnswerRings;
        public int DialTimeout;
        public string LocalId;
        public string GreetingWavFile;
        public int GreetingType;
        public int ToneDetectEnabled;
        public int ToneDetectDigits;
        public int ToneDetectTerminator;
        public int ToneWaitTimeout;
        public int HeaderStyle;
        public string HeaderString;
        public int FaxReceiveFormat;
        public int State;
        public int ConnectTime;
        public int ConnectSpeed;
        public int CurrentPage;
        public FaxEncoding Encoding;
        public string RemoteId;
    }

    /// <summary>
    /// A channel's call progress, reported through its StatusCallback.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ChannelStatusInfo
    {
        public int State;
        public int ConnectTime;
        public int ConnectSpeed;
        public int CurrentPage;
        public FaxEncoding Encoding;
        public string RemoteId;
        public string Tag;
    }

    public delegate void StatusCallback(ChannelStatusInfo statusInfo);

    public class FaxSendEventArgs : EventArgs
    {
        public int Channel;
        public FaxResult FaxResult;
        public int ExtendedResult;
        public int PagesDelivered;
        public int ConnectTime;
        public int ConnectSpeed;
        public FaxEncoding Encoding;
        public string RemoteId;
        public string Tag;
    }

    public class FaxReceiveEventArgs : EventArgs
    {
        public int Channel;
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
        public int ScanResults;
        public string ScanResultsFile;
    }

    public class ChannelStatusEventArgs : EventArgs
    {
        public int Channel;
        public ChannelState State;
        public int ConnectTime;
        public int ConnectSpeed;
        public int CurrentPage;
        public FaxEncoding Encoding;
        public string RemoteId;
        public string Tag;
    }

    public delegate void FaxSendEvent(FaxSendEventArgs e);

    /// <summary>
    /// Returns true when the receive was handled.
    /// </summary>
    public delegate bool FaxReceiveEvent(FaxReceiveEventArgs e);

    public delegate void ChannelStatusEvent(ChannelStatusEventArgs e);
}
