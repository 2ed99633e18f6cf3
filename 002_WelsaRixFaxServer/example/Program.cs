using System;
using System.IO;
using WelsaRix.Common;
using WelsaRix.FaxServer.Imaging;

namespace WelsaRix.FaxServer.Example
{
    /// <summary>
    /// Example host of the fax server library on the stand-in board (stubs/WelsaRix.Common): it
    /// numbers both channels, sends a TIFF from channel 0 to channel 1 and reports the events the
    /// server raises; then converts a document and prints the TIFF when they are given.
    /// Usage: WelsaRix.FaxServer.Example file.tif [document [printer]]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: WelsaRix.FaxServer.Example file.tif [document [printer]]");
                return 1;
            }

            string workPath = Path.Combine(Path.GetTempPath(), "WelsaRix.Example");
            Directory.CreateDirectory(workPath);
            FaxServer server = Start(workPath,
                e => Console.WriteLine("sent on channel {0}: {1}, {2} pages to {3}", e.Channel, e.FaxResult, e.PagesDelivered, e.RemoteId),
                e => { Console.WriteLine("received on channel {0}: {1} pages from {2} in {3}", e.Channel, e.PagesReceived, e.CallingNumber, e.ReceiveFile); return true; },
                e => Console.WriteLine("channel {0}: {1} page {2}", e.Channel, e.State, e.CurrentPage));
            if (server == null)
            {
                Console.WriteLine("the fax server did not start, see " + Path.Combine(workPath, "fax.log"));
                return 1;
            }

            // SendFax rewrites a multi-strip file in place, so a copy is sent
            string sendFile = Path.Combine(workPath, Path.GetFileName(args[0]));
            File.Copy(args[0], sendFile, true);
            Console.WriteLine("send result: " + Send(server, sendFile, server.FaxChannels[1].LocalId));

            server.Update();
            foreach (FaxChannel channel in server.FaxChannels)
                Console.WriteLine("channel {0} ({1}): {2}", channel.Channel, channel.LocalId, channel.State);
            server.Stop();

            if (args.Length > 1)
            {
                string output = Path.Combine(workPath, Path.GetFileNameWithoutExtension(args[1]) + ".tif");
                Console.WriteLine("document pages converted: " + new FaxDocumentServer().ConvertDocument(args[1], output) + " in " + output);
            }
            if (args.Length > 2)
                Console.WriteLine("pages printed: " + new FaxImagePrint().Print(sendFile, args[2]));
            return 0;
        }

        /// <summary>
        /// Starts the server on the stand-in board, logging to fax.log under workPath, with every
        /// channel enabled and numbered 100 + channel. Returns null when it does not start.
        /// </summary>
        public static FaxServer Start(string workPath, FaxSendEvent sent, FaxReceiveEvent received, ChannelStatusEvent status)
        {
            FaxServer server = new FaxServer(FaxDriverType.External);
            server.ServicePath = workPath;
            server.LogFile = Path.Combine(workPath, "fax.log");
            server.FaxSendEvent += sent;
            server.FaxReceiveEvent += received;
            server.ChannelStatusEvent += status;
            if (!server.Start())
                return null;

            foreach (FaxChannel channel in server.FaxChannels)
            {
                channel.Enabled = true;
                channel.SendEnabled = true;
                channel.ReceiveEnabled = true;
                channel.LocalId = (100 + channel.Channel).ToString();
                channel.Commit();
            }
            return server;
        }

        /// <summary>
        /// Sends the TIFF to the number on the first free channel and waits for the result.
        /// </summary>
        public static FaxResult Send(FaxServer server, string tiffFile, string number)
        {
            FaxJob faxJob = new FaxJob();
            faxJob.DialNumber = number;
            faxJob.SendFile = tiffFile;
            faxJob.Tag = Path.GetFileName(tiffFile);
            return server.SendFax(ref faxJob, true);
        }
    }
}
