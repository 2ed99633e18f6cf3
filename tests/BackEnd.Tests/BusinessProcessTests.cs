/*
 * Exercises business-process code against real protocols and private logic. Email, FTP and HTTP
 * delivery go to minimal servers that background tasks run on loopback ports, while dial strings,
 * route matching and PDF conversion are reached as private members through reflection with the
 * Private flags. Each network test starts its listeners before the client call, waits at most ten
 * seconds for the server task, then asserts on what that task recorded. The remaining tests feed
 * fixed inputs to cover-page token formatting, page selection and stamping, CSV import mapping and
 * ProviderBP's factories, whose database calls are expected to end in SqlClient.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BRIRONIX.BL.UT.Merge;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.BL.UT.Xport;
using BRIRONIX.BP;
using BRIRONIX.BP.Helper;
using BRIRONIX.BP.Msg;
using BRIRONIX.BP.Object;
using BRIRONIX.BP.Render;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Uti;
using BRIRONIX.Img.Util;
using Xunit;

namespace BackEnd.Tests
{
    public class BusinessProcessTests
    {
        /// <summary>
        /// Static is included alongside Instance so one set of flags finds both the private
        /// instance methods and the static ConvertIntoPdf.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Answers one SMTP session on a loopback port and returns what the client sent.
        /// </summary>
        private static Task<string> ServeSmtp(TcpListener listener)
        {
            // The task accepts exactly one connection and returns when DATA or QUIT ends the
            // dialogue or the client closes the stream.
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream ns = client.GetStream())
                using (StreamReader reader = new StreamReader(ns, Encoding.ASCII))
                using (StreamWriter writer = new StreamWriter(ns, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    // A client that goes quiet makes ReadLine fail after ten seconds instead of
                    // blocking the task forever.
                    client.ReceiveTimeout = 10000;
                    StringBuilder received = new StringBuilder();
                    // SMTP clients wait for this greeting before sending EHLO, so it has to go out
                    // first.
                    writer.WriteLine("220 localhost ESMTP");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        received.AppendLine(line);
                        string cmd = line.ToUpperInvariant();
                        if (cmd.StartsWith("EHLO") || cmd.StartsWith("HELO")) writer.WriteLine("250 localhost");
                        else if (cmd.StartsWith("DATA"))
                        {
                            // The body is recorded line by line up to the lone "." line; the
                            // session then ends after "250 queued", so QUIT never appears in the
                            // result.
                            writer.WriteLine("354 go ahead");
                            while ((line = reader.ReadLine()) != null && line != ".") received.AppendLine(line);
                            writer.WriteLine("250 queued");
                            break;
                        }
                        else if (cmd.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                    return received.ToString();
                }
            });
        }

        [Fact]
        public void EmailDeliveryReachesTheMailHostWithItsAttachment()
        {
            // Port 0 lets the system choose a free port; the relay reads the chosen one from
            // LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Task<string> session = ServeSmtp(listener);
                var relay = new SmtpRelay
                {
                    Server = "127.0.0.1",
                    Port = ((IPEndPoint)listener.LocalEndpoint).Port,
                    IsSSLOn = (int)SmtpIsSSL.NONE,
                    DeliveryMethod = SmtpDeliveryMethod.Network,
                    TimeOut = 10
                };
                byte[] pdf = Encoding.ASCII.GetBytes("%PDF-1.4 fax pages");
                var xporter = new Xporter(new DbConnectionString(true));
                var to = new MailAddressCollection { new MailAddress("john@example.com", "John") };
                // Giving the exact parameter types pins down which SendEmail is invoked; the two
                // middle MailAddressCollection slots are passed null.
                MethodInfo send = typeof(Xporter).GetMethod("SendEmail", Private, null, new[] { typeof(SmtpRelay), typeof(MailPriority),
                    typeof(MailAddressCollection), typeof(MailAddressCollection), typeof(MailAddressCollection), typeof(MailAddress),
                    typeof(string), typeof(string), typeof(Attachment[]), typeof(bool) }, null);

                send.Invoke(xporter, new object[] { relay, MailPriority.High, to, null, null, new MailAddress("fax@example.com", "Fax Server"),
                    "Fax 42 delivered", "Your fax is attached.", new[] { new Attachment(new MemoryStream(pdf), "42.pdf", "application/pdf") }, false });

                // On timeout the failure message carries the Xporter's ErrorInfo and the task's
                // state, which shows whether the client or the server side stalled.
                Assert.True(session.Wait(10000), xporter.ErrorInfo + "|" + session.Status + "|" + session.Exception);
                // The test takes an XmitStatus of 0 as a completed send.
                Assert.Equal(0, xporter.XmitStatus);
                string mail = session.Result;
                Assert.Contains("RCPT TO:<john@example.com>", mail);
                Assert.Contains("Fax 42 delivered", mail);
                Assert.Contains("42.pdf", mail);
                // The attachment travels base64-encoded and may be split over lines, so line
                // breaks are removed before searching for the encoded PDF bytes.
                Assert.Contains(Convert.ToBase64String(pdf), mail.Replace("\r\n", string.Empty));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void FtpAndHttpUploadsReachLocalListeners()
        {
            byte[] tif = Encoding.ASCII.GetBytes("II*\0 fax image");

            // FTP: a control connection answering the commands FtpWebRequest sends, and one passive data connection.
            TcpListener control = new TcpListener(IPAddress.Loopback, 0);
            TcpListener data = new TcpListener(IPAddress.Loopback, 0);
            control.Start();
            data.Start();
            Task<Tuple<string, byte[]>> ftpSession = Task.Run(() =>
            {
                using (TcpClient client = control.AcceptTcpClient())
                using (NetworkStream ns = client.GetStream())
                using (StreamReader reader = new StreamReader(ns, Encoding.ASCII))
                using (StreamWriter writer = new StreamWriter(ns, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    client.ReceiveTimeout = 10000;
                    StringBuilder commands = new StringBuilder();
                    byte[] stored = null;
                    writer.WriteLine("220 ready");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        commands.AppendLine(line);
                        string cmd = line.ToUpperInvariant();
                        // The replies follow the login order: USER gets 331 asking for a password,
                        // PASS gets 230, and PWD reports "/" as the working directory.
                        if (cmd.StartsWith("USER")) writer.WriteLine("331 password");
                        else if (cmd.StartsWith("PASS")) writer.WriteLine("230 logged in");
                        else if (cmd.StartsWith("PWD")) writer.WriteLine("257 \"/\"");
                        else if (cmd.StartsWith("PASV"))
                        {
                            int port = ((IPEndPoint)data.LocalEndpoint).Port;
                            // The data port goes out as its high and low bytes; port 50123, for
                            // example, becomes 195,203, since 195 × 256 + 203 = 50123.
                            writer.WriteLine("227 Entering Passive Mode (127,0,0,1,{0},{1})", port / 256, port % 256);
                        }
                        else if (cmd.StartsWith("STOR"))
                        {
                            writer.WriteLine("150 sending");
                            using (TcpClient dc = data.AcceptTcpClient())
                            using (MemoryStream ms = new MemoryStream())
                            {
                                // CopyTo reads until the client closes the data connection, which
                                // marks the end of the file; 226 then confirms the upload.
                                dc.GetStream().CopyTo(ms);
                                stored = ms.ToArray();
                            }
                            writer.WriteLine("226 stored");
                        }
                        else if (cmd.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                        else if (cmd.StartsWith("EPSV") || cmd.StartsWith("EPRT")) writer.WriteLine("502 not here");
                        else writer.WriteLine("200 ok");
                        // Once a file is stored, the first command that follows ends the session
                        // after its reply, so the task does not depend on QUIT.
                        if (stored != null && !cmd.StartsWith("STOR")) break;
                    }
                    return Tuple.Create(commands.ToString(), stored);
                }
            });

            // HTTP: one request on a loopback listener.
            HttpListener http = new HttpListener();
            // HttpListener prefixes need a concrete port, so a TcpListener on port 0 takes a free
            // one and is stopped to release it for the prefix.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int httpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            http.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", httpPort));
            http.Start();
            Task<Tuple<string, string, byte[]>> httpSession = Task.Run(() =>
            {
                // Only the first request is served; the task records its method with path and
                // query, its Content-Disposition header and its body, then answers 200.
                HttpListenerContext ctx = http.GetContext();
                using (MemoryStream ms = new MemoryStream())
                {
                    ctx.Request.InputStream.CopyTo(ms);
                    var result = Tuple.Create(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery, ctx.Request.Headers["Content-Disposition"], ms.ToArray());
                    ctx.Response.StatusCode = 200;
                    ctx.Response.Close();
                    return result;
                }
            });

            try
            {
                // The Ftp client gets the base URL, the control port and the login, and uploads
                // "42.tif" from the in-memory bytes.
                new Ftp("ftp://127.0.0.1/in", ((IPEndPoint)control.LocalEndpoint).Port, "fax", "secret").Upload("42.tif", new MemoryStream(tif));
                // The "id=42" argument ends up as the query string, as the PUT line asserted below
                // shows.
                new Http("http://127.0.0.1/upload", string.Empty, string.Empty, httpPort).Upload("42.tif", new MemoryStream(tif), "image/tiff", "id=42", false);

                Assert.True(ftpSession.Wait(10000));
                Assert.Contains("USER fax", ftpSession.Result.Item1);
                Assert.Contains("STOR", ftpSession.Result.Item1);
                Assert.Contains("42.tif", ftpSession.Result.Item1);
                Assert.Equal(tif, ftpSession.Result.Item2);

                Assert.True(httpSession.Wait(10000));
                Assert.Equal("PUT /upload?id=42", httpSession.Result.Item1);
                Assert.Contains("42.tif", httpSession.Result.Item2);
                Assert.Equal(tif, httpSession.Result.Item3);
            }
            finally
            {
                // Stopping every listener in finally frees the ports even when an assertion fails.
                control.Stop();
                data.Stop();
                http.Close();
            }
        }

        /// <summary>
        /// Calls Router's private GetFinalDialString. The DialRule enum is looked up by name in
        /// Router's assembly, and Enum.ToObject turns the plain ints into its values.
        /// </summary>
        private static string DialString(DataTable customRules, DialingRule rule, bool isRawFax, int prefixRule, int suffixRule,
            string extension, string cleansedAddr, string dmnPrefix, string dmnSuffix, int rawDialRule)
        {
            var router = new Router(7, "en-US", new DbConnectionString(true));
            Type dialRule = typeof(Router).Assembly.GetType("BRIRONIX.BP.DialRule");
            MethodInfo final = typeof(Router).GetMethod("GetFinalDialString", Private);
            return (string)final.Invoke(router, new object[] { customRules, rule, isRawFax, Enum.ToObject(dialRule, prefixRule),
                Enum.ToObject(dialRule, suffixRule), extension, cleansedAddr, dmnPrefix, dmnSuffix, rawDialRule });
        }

        [Fact]
        public void DialStringFollowsTheAgentAndDomainRules()
        {
            // Trace of the first case: "6561234567" starts with country code 65, which is cut to
            // leave "61234567". Prefix rule 3 puts the domestic prefix "0" and then the domain's
            // "9" in front, suffix rule 1 adds "#", and the extension ";22" comes last, giving
            // "0961234567#;22".
            var rule = new DialingRule
            {
                CountryCode = "65", AreaCode = "", DomesticDialPrefix = "0", DomesticDialSuffix = "#",
                IntlDialPrefix = "001", IntlDialSuffix = "", CustomDialPrefix = "7", CustomDialSuffix = "",
                RawDialPrefix = "5", RawDialSuffix = ""
            };
            // A table with no rows carries no custom rules, so none can match.
            DataTable none = new DataTable();
            DataTable custom = new DataTable();
            custom.Columns.Add("xDialString");
            custom.Columns.Add("xReplaceWith");
            custom.Columns.Add("xAppendWith");
            // The one custom rule replaces a leading 44 with 8844, so "4420712345" becomes
            // "884420712345", and the custom prefix "7" then makes "7884420712345".
            custom.Rows.Add("44*", "8844", "");

            // Domestic number: the country code is cut off, agent then domain prefix (3), agent suffix (1), extension last.
            Assert.Equal("0961234567#;22", DialString(none, rule, false, 3, 1, ";22", "6561234567", "9", "*", 0));
            // Other countries take the international prefix; domain suffix only (2).
            Assert.Equal("0014420712345*", DialString(none, rule, false, 1, 2, "", "4420712345", "9", "*", 0));
            // A matching custom rule replaces the number's start and takes the agent's custom prefix.
            Assert.Equal("7884420712345", DialString(custom, rule, false, 1, 0, "", "4420712345", "9", "*", 0));
            // A raw fax keeps the number and takes the agent's raw prefix.
            Assert.Equal("54420712345", DialString(custom, rule, true, 1, 0, "", "4420712345", "9", "*", 0));
            // Raw dial rule 2 puts the affixes on before the custom rules, which keep them.
            Assert.Equal("54420712345", DialString(none, rule, true, 1, 0, "", "4420712345", "9", "*", 2));
        }

        [Fact]
        public void InboundRouteStringsMatchTheMessageTokens()
        {
            var router = new Router(7, "en-US", new DbConnectionString(true));
            // IsMatched is private; it is called with 1 as its first argument, the route string
            // and the message's token values.
            MethodInfo isMatched = typeof(Router).GetMethod("IsMatched", Private);
            var tokens = new NameValueCollection
            {
                { "$$MESSAGE.XSACT.BARCODE$$", "12345" },
                { "$$MESSAGE.XSACT.XMIT.PORT_NO$$", "5" }
            };
            Func<string, bool> match = route => (bool)isMatched.Invoke(router, new object[] { 1, route, tokens });

            // Tokens in a route are replaced by their values: BARCODE "12345" fits 12* and PORT_NO
            // 5 is above 3, so the AND holds.
            Assert.True(match("$$MESSAGE.XSACT.BARCODE$$ = 12* AND $$MESSAGE.XSACT.XMIT.PORT_NO$$ = >3"));
            // With 99* the barcode side fails, and one false side makes the AND false.
            Assert.False(match("$$MESSAGE.XSACT.BARCODE$$ = 99* AND $$MESSAGE.XSACT.XMIT.PORT_NO$$ = >3"));
            // OR needs one side only, and port 5 is below 9.
            Assert.True(match("$$MESSAGE.XSACT.BARCODE$$ = 99* OR $$MESSAGE.XSACT.XMIT.PORT_NO$$ = <9"));
            // Without a wildcard the whole value must match, so "12345" does not match 1234.
            Assert.False(match("$$MESSAGE.XSACT.BARCODE$$ = 1234"));
        }

        [Fact]
        public void CoverPageTokenValuesAreFormattedForTheRecipient()
        {
            // A fixed UTC+8 zone with no daylight saving keeps the expected times the same on any
            // machine.
            TimeZoneInfo plus8 = TimeZoneInfo.CreateCustomTimeZone("UTC+8", TimeSpan.FromHours(8), "UTC+8", "UTC+8");
            var token = new Token("$$", new Hashtable(), new CultureInfo("en-GB"), plus8);
            // Trace of the first case: the stored 14:30 UTC plus eight hours gives 22:30 on the
            // same day, printed with the pattern given after the bar.
            var connStr = new DbConnectionString(true);

            // Stored times are UTC; date tokens show them in the recipient's zone and format.
            Assert.Equal("2024-03-05 22:30", Merger.FormatToken("2024-03-05 14:30:00", token, new TokenParser("MESSAGE.CREATE_DATE_TIME|yyyy-MM-dd HH:mm"), connStr));
            // Without a pattern, the date comes out in the culture's short form; en-GB puts the
            // day before the month.
            Assert.Equal("05/03/2024", Merger.FormatToken("2024-03-05 14:30:00", token, new TokenParser("MESSAGE.CREATE_DATE"), connStr));
            // An index picks one of several values; text keeps its doubled quotes undone.
            Assert.Equal("Ben", Merger.FormatToken("Anna||Ben||Carl", token, new TokenParser("MESSAGE.XSACT.LIST.RECP_NAME#1"), connStr));
            Assert.Equal("O'Brien", Merger.FormatToken("O''Brien", token, new TokenParser("MESSAGE.XSACT.RECP_NAME"), connStr));
        }

        [Fact]
        public void DeliveredPagesAreSelectedStampedAndConvertedToPdf()
        {
            // The steps ReturnPagesInBytes runs on a stored image: drop the deselected pages, stamp the
            // border texts, convert to PDF.
            Stream selected;
            // Builds a three-page image in memory; RemovePage below drops one page, leaving the
            // two that are counted after stamping.
            using (ImgSelection img = new ImgSelection(new MemoryStream(FaxTiff.Make(400, 300, 196, FaxTiff.Bar(50), FaxTiff.Bar(150), FaxTiff.Bar(300)))))
            {
                // The result is saved with CCITT Group 4 compression, and the returned stream
                // stays usable after the ImgSelection is disposed.
                selected = img.RemovePage(new List<int> { 1 }, EncoderValue.CompressionCCITT4);
            }
            // Rewound so that stamping reads the image from its first byte.
            selected.Position = 0;
            var borderTexts = new NameValueCollection { { "Top-Right", "Fax 42" }, { "Bottom-Left", "Printed by John" } };
            Stream stamped = AnnotatePrintOut.AnnonatePrint(selected, borderTexts, new Font(FontFamily.GenericSansSerif, 10f));
            // The cast relies on AnnonatePrint returning a MemoryStream; the same stream is later
            // given to ConvertIntoPdf.
            byte[] stampedBytes = ((MemoryStream)stamped).ToArray();
            Assert.Equal(2, ImgConvert.GetFrameCount(stampedBytes));
            using (Image before = Image.FromStream(selected))
            using (Image after = Image.FromStream(new MemoryStream(stampedBytes)))
            {
                // Counting more dark pixels on the same page after stamping shows that the text
                // was actually drawn into the image.
                Assert.True(FaxTiff.DarkPixels(after, 1) > FaxTiff.DarkPixels(before, 1));
            }

            MethodInfo toPdf = typeof(RetrieveDeliverPages).GetMethod("ConvertIntoPdf", Private);
            // ConvertIntoPdf is static, so Invoke gets null as its target.
            byte[] pdf = (byte[])toPdf.Invoke(null, new object[] { stamped });

            // ASCII is enough to find the PDF's object keys; the binary image data is simply read
            // past.
            string text = Encoding.ASCII.GetString(pdf);
            Assert.StartsWith("%PDF", text);
            // The word boundary and (?!s) keep the "/Pages" tree node out, so only page objects
            // count: two for two pages.
            Assert.Equal(2, Regex.Matches(text, @"/Type\s*/Page\b(?!s)").Count);
        }

        [Fact]
        public void CsvRowsAreMappedIntoImportRows()
        {
            // The default header file the web application ships in Common/ControlFile.
            string controlDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common", "ControlFile");
            Directory.CreateDirectory(controlDir);
            // The default header fixes the output columns DisplayName, Email and Fax, in that
            // order.
            File.WriteAllText(Path.Combine(controlDir, "DefaultImportContactHeader.txt"), "DisplayName,Email,Fax\r\n");

            // Rows as the CSV source reads them.
            DataTable source = new DataTable();
            source.Columns.Add("DisplayName");
            source.Columns.Add("Mail");
            source.Rows.Add("Anna", "anna@example.com");
            source.Rows.Add("Ben", "");

            // The custom header maps by name: DisplayName keeps its name, and "email=Mail" fills
            // Email from the source column Mail.
            var info = new ImportContact { FileType = 1, HasHeader = true, UseDefaultHeader = false, CustomHeader = Encoding.ASCII.GetBytes("DisplayName,email=Mail\r\n") };
            DataTable rows = Importer.ReadImportData(info, source);

            // Import rows start with Imported and ErrorInfo, then take the default header's
            // columns, and end with PreferAddress.
            Assert.Equal(new[] { "Imported", "ErrorInfo", "DisplayName", "Email", "Fax", "PreferAddress" },
                rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            Assert.Equal("anna@example.com", rows.Rows[0]["Email"]);
            // A column the custom header leaves out stays empty rather than failing the row.
            Assert.Equal(string.Empty, rows.Rows[0]["Fax"]);
            Assert.Equal("Ben", rows.Rows[1]["DisplayName"]);

            // A CSV without a header row is read by position.
            var positional = new ImportContact { FileType = 1, HasHeader = false, UseDefaultHeader = true };
            DataTable byIndex = new DataTable();
            byIndex.Columns.Add("c0");
            byIndex.Columns.Add("c1");
            byIndex.Columns.Add("c2");
            byIndex.Rows.Add("Carl", "carl@example.com", "+6561234567");
            DataTable mapped = Importer.ReadImportData(positional, byIndex);
            Assert.Equal("+6561234567", mapped.Rows[0]["Fax"]);
        }

        private static bool ReachedSqlClient(Exception ex)
        {
            // Walks the InnerException chain and, for a GARTEVIOException, also searches the chain
            // under its ExceptionObj. A null exception, as when nothing was thrown, gives false.
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (e is SqlException || (e is BRIRONIX.GARTEVIOException && ReachedSqlClient(((BRIRONIX.GARTEVIOException)e).ExceptionObj)))
                    return true;
            }
            return false;
        }

        [Fact]
        public void ProviderBPCreatesEachManagerAndCallsEndInSqlClient()
        {
            var connStr = new DbConnectionString(true);
            // These read their user or settings when built, so they end at the database; CreateUserManager
            // below stands for them.
            var readAtConstruction = new[] { "CreateUserManager", "CreateAdminManager", "CreateGridRetrieval", "CreateObjRetrieval", "CreateXmlRetrieval/2", "CreateMsgManager/4", "CreateXporter/6" };
            foreach (MethodInfo factory in typeof(ProviderBP).GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                ParameterInfo[] ps = factory.GetParameters();
                if (readAtConstruction.Contains(factory.Name) || readAtConstruction.Contains(factory.Name + "/" + ps.Length))
                    continue;
                object[] args = ps.Select(p => p.ParameterType == typeof(long) ? 7L : p.ParameterType == typeof(DbConnectionString) ? connStr : (object)"127.0.0.1").ToArray();
                // IsInstanceOfType is false for null too, so a factory returning null fails here
                // under its own name.
                Assert.True(factory.ReturnType.IsInstanceOfType(factory.Invoke(null, args)), factory.Name);
            }

            // Record.Exception captures what the constructor throws instead of failing the test,
            // so the chain can be searched for the SqlClient error.
            Exception built = Record.Exception(() => ProviderBP.CreateUserManager(7, "127.0.0.1", connStr));
            Assert.True(ReachedSqlClient(built), Convert.ToString(built));
            Exception call = Record.Exception(() => ProviderBP.CreateMsgManager("127.0.0.1", connStr).PickJob());
            Assert.True(ReachedSqlClient(call), Convert.ToString(call));
        }
    }
}
