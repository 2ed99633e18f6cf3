/*
 * Delegate signatures for log messages and for per-channel send and receive callbacks.
 */
using System;

namespace WelsaRix.FaxServer
{
    public delegate void LogCallback(string LogLevel, string LogMessage);
    public delegate void SendCallback(int channel, IntPtr faxJobPtr);
    public delegate void ReceiveCallback(int channel, FaxReceive faxReceive);
}
