/*
 * Tests drive the fax server library as its example program does. Each test gets its own temporary
 * workspace, and Start wires the send, receive and status events into lists that the tests read
 * right after Program.Send returns. MakeTiff builds multi-page CCITT G4 TIFFs with several strips
 * per page, which feed the send, receive and print paths. Other tests cover restarting the server,
 * committing channel settings, document conversion and printing. The print test reaches the
 * private page handler through reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using BitMiracle.LibTiff.Classic;
using WelsaRix.Common;
using WelsaRix.FaxServer;
using WelsaRix.FaxServer.Example;
using WelsaRix.FaxServer.Imaging;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The fax server library (002) driven as its example does, on the stand-in board.
    /// </summary>
    [Collection("log4net")]
    public class FaxServerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder under the
        /// temp path, and Dispose removes it recursively.
        /// </summary>
        private readonly string _work = Path.Combine(Path.GetTempPath(), "FaxServerTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Filled only by the callbacks passed in Start, so each list holds the events raised
        /// during one test.
        /// </summary>
        private readonly List<FaxSendEventArgs> _sent = new List<FaxSendEventArgs>();
        private readonly List<FaxReceiveEventArgs> _received = new List<FaxReceiveEventArgs>();
        private readonly List<ChannelStatusEventArgs> _status = new List<ChannelStatusEventArgs>();
        private FaxServer _server;

        public FaxServerTests()
        {
            Directory.CreateDirectory(_work);
        }

        public void Dispose()
        {
            // The server is stopped before its workspace folder is deleted underneath it.
            if (_server != null)
                _server.Stop();
            Directory.Delete(_work, true);
        }

        private FaxServer Start()
        {
            // The receive callback records the event and returns true for every fax.
            _server = Program.Start(_work, e => _sent.Add(e), e => { _received.Add(e); return true; }, e => _status.Add(e));
            Assert.NotNull(_server);
            return _server;
        }

        /// <summary>
        /// A fax TIFF of 400 rows a page in strips of 100 rows, at 204 dpi across.
        /// </summary>
        private string MakeTiff(string name, int pages, float yDpi)
        {
            string path = Path.Combine(_work, name);
            using (Tiff tif = Tiff.Open(path, "w"))
            {
                // One bit per pixel, so a 1728-pixel row takes 216 bytes.
                byte[] row = new byte[1728 / 8];
                for (short p = 0; p < pages; p++)
                {
                    tif.SetField(TiffTag.IMAGEWIDTH, 1728);
                    tif.SetField(TiffTag.IMAGELENGTH, 400);
                    tif.SetField(TiffTag.BITSPERSAMPLE, 1);
                    tif.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                    tif.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
                    tif.SetField(TiffTag.COMPRESSION, Compression.CCITTFAX4);
                    // 400 rows in strips of 100 gives 4 strips per page, which is what makes the
                    // file multi-strip.
                    tif.SetField(TiffTag.ROWSPERSTRIP, 100);
                    tif.SetField(TiffTag.XRESOLUTION, 204f);
                    // Callers pass 196 for fine resolution or 98 for standard resolution.
                    tif.SetField(TiffTag.YRESOLUTION, yDpi);
                    tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                    tif.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
                    tif.SetField(TiffTag.PAGENUMBER, p, pages);
                    for (int y = 0; y < 400; y++)
                    {
                        // The buffer is never cleared, so each scanline sets one more byte to
                        // 0xFF, starting 40 bytes further on for each page. After 216 rows every
                        // byte is set, and with MINISWHITE that is a fully black row.
                        row[(y + p * 40) % row.Length] = 0xFF;
                        tif.WriteScanline(row, y);
                    }
                    tif.WriteDirectory();
                }
            }
            return path;
        }

        [Fact]
        public void MultiStripTiffIsSentAsSingleStripAndItsResultComesBackAsAnEvent()
        {
            FaxServer server = Start();
            string file = MakeTiff("send.tif", 2, 196f);
            // This precondition makes sure the test really exercises the conversion to a single
            // strip.
            Assert.True(WelsaRix.FaxServer.Imaging.ImageConverter.IsMultiStrip(file));

            // Sending to "101" is expected to land on channel 0, and the same fax arrives on
            // channel 1 from "100".
            Assert.Equal(FaxResult.OK, Program.Send(server, file, "101"));

            FaxSendEventArgs e = Assert.Single(_sent);
            Assert.Equal(FaxResult.OK, e.FaxResult);
            Assert.Equal(0, e.Channel);
            Assert.Equal(2, e.PagesDelivered);
            Assert.Equal("101", e.RemoteId);
            // The tag is expected to be the file name without its directory.
            Assert.Equal("send.tif", e.Tag);
            using (Tiff tif = Tiff.Open(file, "r"))
            {
                Assert.Equal(2, tif.NumberOfDirectories());
                // The sent file has been rewritten in place: both pages are kept, with one strip
                // each instead of four.
                Assert.Equal(1, tif.NumberOfStrips());
                tif.SetDirectory(1);
                Assert.Equal(1, tif.NumberOfStrips());
            }
        }

        [Fact]
        public void SendFaxRejectsAMissingNumberOrDocumentBeforeTheDriver()
        {
            FaxServer server = Start();
            // An empty number and a missing file each return their own error, and no send event
            // follows either one.
            Assert.Equal(FaxResult.ErrInvalidDestination, Program.Send(server, MakeTiff("send.tif", 1, 196f), ""));
            Assert.Equal(FaxResult.ErrInvalidDocument, Program.Send(server, Path.Combine(_work, "none.tif"), "101"));
            Assert.Empty(_sent);
        }

        /// <summary>
        /// The resolution check sends the file through ConvertImageFile; on Windows that rewrites it
        /// at 204x196 dpi, under Mono it writes nothing (no Win32 GDI) and the fax goes on as received.
        /// </summary>
        [Fact]
        public void ReceivedLowResolutionFaxGoesThroughConvertImageFileAndIsDelivered()
        {
            FaxServer server = Start();
            Program.Send(server, MakeTiff("low.tif", 1, 98f), "101");

            FaxReceiveEventArgs e = Assert.Single(_received);
            Assert.Equal(1, e.Channel);
            Assert.Equal("100", e.CallingNumber);
            Assert.Equal(1, e.PagesReceived);
            Assert.True(File.Exists(e.ReceiveFile));
            // No file with ".$$$" appended to the received name is left behind after the
            // resolution check.
            Assert.False(File.Exists(e.ReceiveFile + ".$$$"));
        }

        [Fact]
        public void StoppedServerStartsAgainWithEachChannelOnceInTheSameWorkspace()
        {
            FaxServer server = Start();
            string workspace = server.ServicePath;
            int channels = server.FaxChannels.Count;
            // Stop and Start are called on the same object to show that restarting does not add
            // its channels a second time.
            Assert.True(server.Stop());

            Assert.True(server.Start());
            Assert.Equal(workspace, server.ServicePath);
            Assert.Equal(channels, server.FaxChannels.Count);
            // The server's channel list and its module's list share the same channel objects.
            Assert.Same(server.FaxChannels[0], server.FaxModules[0].FaxChannels[0]);
        }

        [Fact]
        public void ChannelSettingsAreCommittedToTheDriverAndItsStatusReadBack()
        {
            FaxServer server = Start();
            FaxChannel channel = server.FaxChannels[1];
            channel.AnswerRings = 4;
            channel.Commit();
            // The local value 9 is never committed, so Update must replace it with the 4 read back
            // from the driver.
            channel.AnswerRings = 9;
            channel.Update();
            Assert.Equal(4, channel.AnswerRings);
            Assert.Equal("101", channel.LocalId);

            Program.Send(server, MakeTiff("status.tif", 1, 196f), "101");
            // Status events for page 1 on the receiving channel are raised during the send. By the
            // time Send returns, the channel is idle again.
            Assert.Contains(_status, s => s.Channel == 1 && s.State == ChannelState.Receiving && s.CurrentPage == 1);
            Assert.Equal(ChannelState.Idle, channel.State);
            Assert.Equal(0, server.ActiveChannels);
        }

        [Fact]
        public void DocumentIsConvertedThroughTheConversionServer()
        {
            string document = Path.Combine(_work, "doc.png");
            using (Bitmap bitmap = new Bitmap(300, 200))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.FillRectangle(Brushes.Blue, 50, 50, 100, 100);
                bitmap.Save(document, ImageFormat.Png);
            }
            string output = Path.Combine(_work, "doc.tif");
            FaxDocumentServer documentServer = new FaxDocumentServer();

            // The return value equals the single page found in the output TIFF.
            Assert.Equal(1, documentServer.ConvertDocument(document, output));
            using (Image image = Image.FromFile(output))
                Assert.Equal(1, image.GetFrameCount(FrameDimension.Page));

            File.WriteAllText(document, "not an image");
            // Text content is rejected by content, even though the file keeps its .png name.
            Exception e = Assert.ThrowsAny<Exception>(() => documentServer.ConvertDocument(document, output));
            Assert.Equal("unsupported document type", e.Message);
        }

        [Fact]
        public void PrintingTiffWithNoPrinterHereReportsMinusOne()
        {
            string file = MakeTiff("print.tif", 1, 196f);
            // Both a local name and a UNC printer name return -1 here.
            Assert.Equal(-1, new FaxImagePrint().Print(file, "Fax"));
            Assert.Equal(-1, new FaxImagePrint().Print(file, @"\\printserver\Fax"));

            // A page event fits the frame into the margin box, also where 1728/800 and 400/200
            // both round down to 2.
            var print = new FaxImagePrint();
            using (var frame = new Bitmap(file))
            using (var page = new Bitmap(1000, 300))
            using (Graphics g = Graphics.FromImage(page))
            {
                // The page is cleared to white so that any dark pixel comes from the drawn frame.
                g.Clear(Color.White);
                // The private image field is set directly so the handler can run without a printer
                // or a print job.
                typeof(FaxImagePrint).GetField("image", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(print, frame);
                // The private PrintPage handler is called with an 800x200 margin box inside a
                // 1000x300 page.
                typeof(FaxImagePrint).GetMethod("PrintPage", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(PrintPageEventArgs) }, null)
                    .Invoke(print, new object[] { null, new PrintPageEventArgs(g, new Rectangle(0, 0, 800, 200), new Rectangle(0, 0, 1000, 300), null) });
                // The bitmap is page 0, whose rows from 215 on are all black. A point inside the
                // margin box should therefore be dark, and a point right of x=800 stays white.
                Assert.True(page.GetPixel(400, 150).GetBrightness() < 0.5f);
                Assert.True(page.GetPixel(830, 150).GetBrightness() > 0.5f);
            }
        }
    }
}
