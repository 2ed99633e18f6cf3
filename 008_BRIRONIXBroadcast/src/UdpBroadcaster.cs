using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.IO;
using System.IO.Compression;

namespace BRIRONIX.Broadcast
{
    public struct UdpBroadcastEventArgs
    {
        /// <summary>
        ///   Type of the service
        /// </summary>
        public BroadcastType Type { get; set; }

        /// <summary>
        ///   Service data buffer segment.
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        ///   The IP endpoint up from which the packet was received
        /// </summary>
        public IPEndPoint EndPoint { get; set; }
    }

    /// <summary>
    /// Defines the type of broadcasting service.  Each service have it's
    /// own specific routine to handle the service.
    /// </summary>
    public enum BroadcastType
    {
        NewMessage,
        PushNotification
    }

    /// <summary>
    ///   Broadcaster event callback delegate.
    /// </summary>
    public delegate void BroadcastEvent(UdpBroadcastEventArgs e);


    public class UdpBroadcaster : IDisposable
    {
        private const int DefaultPort = 11001;

        private UdpClient _listener;
        /// <summary>
        /// The limited broadcast address is the default until BroadcastAddress or Send(data,
        /// ipAddress) changes it.
        /// </summary>
        private IPAddress _broadcast = IPAddress.Broadcast;
        private bool _running;
        private BroadcastEvent _broadcastEvent = null;
        Thread _listenerThread;
        private int _port = DefaultPort;

        /// <summary>
        /// Receive a broadcast event
        /// </summary>
        public BroadcastEvent ReceiveEvent { get { return _broadcastEvent; } set { _broadcastEvent = value; } }

        public IPAddress BroadcastAddress { get { return _broadcast; } set { _broadcast = value; } }

        public int PortNo { get { return _port; } set {_port = value;}}

        /// <summary>
        /// Create a broadcaster using the default port and the limited broadcast address
        /// </summary>
        public UdpBroadcaster()
        {


        }

        public void Dispose()
        {
            StopListener();
        }

        /// <summary>
        /// Cease listening for broadcasts
        /// </summary>
        public void StopListener()
        {

            try 
            {   
                if (_listener !=null)
                {
                    // Disconnect applies only to a connected socket. A plain receiving client is
                    // normally unconnected, so this is usually skipped. Close alone ends a
                    // pending Receive; Shutdown fails on an unconnected datagram socket.
                    if (_listener.Client.Connected)
                    {
                     _listener.Client.Disconnect(false);
                    }
                    _listener.Close();
                    // Clearing the field lets a repeated StopListener or Dispose call pass by
                    // without touching a closed client.
                    _listener = null;
                }
            }
            catch (Exception ex) { throw new Exception("BroadcasterStopListener", ex); }
            _running = false;
        }

        /// <summary>
        /// Begin listening for broadcast datagrams
        /// </summary>
        public bool StartListener()
        {
            // A running listener is stopped first, so its socket releases the port before the new
            // thread binds it.
            if (_running) { StopListener(); }
            try
            {
                _listenerThread = new Thread(new ThreadStart(ListenerThread));
                _listenerThread.Start();
                // This is set once the thread starts, not once the socket binds, so a bind failure
                // on the thread does not show up here.
                _running = true;
            }
            catch (Exception ex) { throw new Exception("BroadcastListenerThStart", ex); }

            return _running;
        }

        // This thread loop listens for datagrams and sends a BroadcastEventArgs to the
        // registered subscribers

        private void ListenerThread()
        {
            try
            {
                // The client is created on the listener thread. A port change only takes effect on
                // the next StartListener.
                _listener = new UdpClient(_port);
                // Receive overwrites this endpoint with the sender's address, so each event
                // reports where that datagram came from.
                IPEndPoint ep = new IPEndPoint(IPAddress.Any, _port);

                for(;;)
                {
                    // Listen
                    byte[] bytes = _listener.Receive(ref ep);
                    if (_broadcastEvent != null)
                    {
                        // notify the subscriber
                        UdpBroadcastEventArgs e = new UdpBroadcastEventArgs();
                        e.Data = bytes;
                        e.EndPoint = ep;
                        // The callback runs on the listener thread; the loop waits for it to
                        // return before receiving again.
                        _broadcastEvent(e);
                    }
                }
            }
            catch (SocketException)
            {
                this.Dispose();
            }
            catch (Exception) { this.Dispose(); }
        }

        /// <summary>
        /// Send byte data over the UDP network on the specified port.
        /// </summary>
        /// <returns>
        /// True if transmitted without error.  Event if true, the recipient may not have received properly.
        /// </returns>
        public bool Send(byte[] data)
        {
            bool bStatus = false;
            try
            {
                // A new socket is opened per call, so sending does not depend on whether the
                // listener is running.
                using (
                    Socket socket = new Socket(AddressFamily.InterNetwork,
                                               SocketType.Dgram,
                                               ProtocolType.Udp))
                {
                    // Sending to a broadcast address fails unless the socket allows broadcasts.
                    socket.EnableBroadcast = true;
                    IPEndPoint ep = new IPEndPoint(_broadcast, _port);
                    socket.SendTo(data, ep);
                    bStatus = true;
                }
            }
            catch (Exception ex) { throw new Exception("BroadcasterSend", ex); }
            return bStatus;
        }

        /// <summary>
        /// Send byte data over the UDP network on the specified port.
        /// </summary>
        /// <param name="data">Data string to transmit</param>
        /// <param name="ipAddress">Address to transmit to</param>
        /// <returns>
        /// True if transmitted without error.  Event if true, the recipient may not have received properly.
        /// </returns>
        public bool Send(byte[] data, string ipAddress)
        {
            bool bStatus = false;
            try
            {
                // This overwrites the stored broadcast address, so later calls to Send(data) also
                // go to this address.
                _broadcast = IPAddress.Parse(ipAddress);
                using (
                    Socket socket = new Socket(AddressFamily.InterNetwork,
                                               SocketType.Dgram,
                                               ProtocolType.Udp))
                {
                    socket.EnableBroadcast = true;
                    IPEndPoint ep = new IPEndPoint(_broadcast, _port);
                    socket.SendTo(data, ep);
                    bStatus = true;
                }
            }
            catch (Exception ex) { throw new Exception("BroadcasterSend", ex); }
            return bStatus;
        }

        static byte[] Compress(string s, byte[] content)
        {
            using (MemoryStream dest = new MemoryStream())
            {
                using (GZipStream stream = new GZipStream(dest, CompressionMode.Compress))
                {
                    stream.Write(content, 0, content.Length);
                    // The gzip stream must be closed before reading dest so that the compressed
                    // trailer is written out.
                    stream.Close();
                }
                return dest.ToArray();
            }
        }

        static byte[] Decompress(byte[] s)
        {
            using (var source = new MemoryStream(s))
            {
                using (var destination = new MemoryStream())
                {
                    using (var stream = new GZipStream(source, CompressionMode.Decompress))
                    {
                        var buffer = new byte[4096];
                        int read;
                        // Reading continues until Read returns zero, so output of any length is
                        // collected in 4096-byte chunks.
                        while ((read = stream.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            destination.Write(buffer, 0, read);
                        }
                        stream.Close();
                    }
                    return destination.ToArray();
                }
            }
        }

        /// <summary>
        /// Returns the subnet broadcast address for an IPv4 address and prefix length, with every
        /// host bit set to one.
        /// </summary>
        public static IPAddress ParseBroadcastAddress(string address, int bits)
        {
            uint mask = uint.MaxValue >> (32 - bits);

            byte[] ip = IPAddress.Parse(address).GetAddressBytes();
            // The bytes are packed with the first octet in the low byte, matching the byte order
            // the IPAddress(long) constructor reads back, so no reversal is needed on return.
            uint ip_addr = ((uint)ip[3] << 24) | ((uint)ip[2] << 16) | ((uint)ip[1] << 8) | (uint)ip[0];

            return new IPAddress((ip_addr | ~mask));

        }


        /// <summary>
        /// Accepts either "address/bits" or a bare address. A bare address is returned unchanged
        /// rather than widened to a broadcast.
        /// </summary>
        public static IPAddress ParseBroadcastAddress(string address)
        {
            if (address.Contains("/"))
            {
                string[] parts = address.Split('/');
                // Only the text before and after the first slash is used; a non-numeric prefix
                // makes int.Parse throw.
                return ParseBroadcastAddress(parts[0], int.Parse(parts[1]));
            }
            else
            {
                return IPAddress.Parse(address);
            }
        }
    }

}
