/*
 * Runs ASP.NET sites through the WebHost stub under mono and drives them over HTTP like a browser,
 * and also checks a RadGrid CSV export in memory. Site finds the repository root, starts the host
 * on a free port and waits for its "Serving" line. It keeps the last page's HTML so that Post can
 * resend that page's hidden fields. Its cookie container carries the session between requests. The
 * page tests assert that a database failure appears in the returned HTML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Telerik.Web.UI;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>The web hosts compile pages at full speed: run them alone.</summary>
    [CollectionDefinition("WebHost", DisableParallelization = true)]
    public class WebHostCollection
    {
    }

    [Collection("WebHost")]
    public class WebTests
    {
        /// <summary>
        /// A site folder served by stubs/WebHost on a free loopback port, with a browser's cookies
        /// and postback form fields.
        /// </summary>
        private sealed class Site : IDisposable
        {
            private readonly Process _Host;
            /// <summary>
            /// The cookie container keeps session cookies between Get and Post; the 120 second
            /// timeout allows for the first request, which compiles pages.
            /// </summary>
            private readonly HttpClient _Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromSeconds(120) };
            private readonly string _Url;
            /// <summary>
            /// Holds the latest response body; Post reads hidden inputs from it, so a Get of a page
            /// must come before a Post to that page.
            /// </summary>
            private string _Html = String.Empty;

            public Site(string folder)
            {
                string root = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(root, "BackEnd.sln")))
                {
                    root = Path.GetDirectoryName(root.TrimEnd('/'));
                }
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                int port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                _Url = String.Format("http://127.0.0.1:{0}/", port);
                _Host = Process.Start(new ProcessStartInfo("mono", String.Format("\"{0}\" --root \"{1}\" --port {2}",
                    typeof(WebHost.Program).Assembly.Location, Path.Combine(root, folder), port)) { UseShellExecute = false, RedirectStandardOutput = true });
                // Blocks on the host's first stdout line, so no request is sent before the site is
                // being served.
                Assert.StartsWith("Serving", _Host.StandardOutput.ReadLine());
            }

            public string Get(string page)
            {
                _Html = _Client.GetAsync(_Url + page).Result.Content.ReadAsStringAsync().Result;
                return _Html;
            }

            /// <summary>Posts the last page's hidden fields with the given fields, as a click would.</summary>
            public string Post(string page, params string[] fields)
            {
                // The pattern matches only hidden inputs written with type, name, id and value in
                // that order; values are HTML-decoded so they are posted as the page meant them.
                Dictionary<string, string> form = Regex.Matches(_Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                    .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
                foreach (string field in fields)
                {
                    // Each field is split at its first '=', so "a=b=c" gives the name a and the
                    // value b=c; a given field overrides a hidden field of the same name.
                    form[field.Split('=')[0]] = field.Substring(field.IndexOf('=') + 1);
                }
                _Html = _Client.PostAsync(_Url + page, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
                return _Html;
            }

            public void Dispose()
            {
                _Host.Kill();
                _Host.WaitForExit(5000);
            }
        }

        [Fact]
        public void DomainFaxUsageOverHttp()
        {
            using (Site site = new Site("009_BRIRONIXCustomReports/src"))
            {
                // The grid starts empty before any report is generated.
                Assert.Contains("No records to display.", site.Get("DomainFaxUsage.aspx"));
                // Posts both date pickers together with the Generate button, as a click would.
                string html = site.Post("DomainFaxUsage.aspx", "dpStartDate=2024-01-01 00:00", "dpEndDate=2024-02-01 00:00", "btnGenerate=Generate");
                // Generating the report reaches the database, so the page shows its error block.
                Assert.Matches("<div id=\"ErrorNotify\">\\s*Error: ", html);
            }
        }

        [Fact]
        public void SelreLioPagesReachTheDatabaseAndShowItsFailure()
        {
            using (Site site = new Site("003_SelreLio/src/SelreLio"))
            {
                // ReplyMessage asks for its user (UserManager) before anything else: no page, the error.
                Assert.Contains("SqlException", site.Get("User/ReplyMessage.aspx"));
                // Search, the toolbar's first button: the page's own handler shows the failure.
                Assert.Matches("<div id=\"notification\" class=\"notification delete TopRight\"[^>]*>\\s*\\S",
                    site.Post("_debug/igCustSearch.aspx", "__EVENTTARGET=tlbMenu", "__EVENTARGUMENT=0"));
            }
        }

        [Fact]
        public void DomainUsageCsvHoldsTheGridRows()
        {
            // A grid built and bound in memory, with no page, is enough for ToCsv.
            RadGrid grid = new RadGrid { ID = "grdDomainUsage" };
            grid.MasterTableView.Columns.Add(new GridBoundColumn { DataField = "xDomainName", HeaderText = "Domain" });
            grid.MasterTableView.Columns.Add(new GridBoundColumn { DataField = "xTotalUsage", HeaderText = "Total Usage" });
            DataTable rows = new DataTable();
            rows.Columns.Add("xDomainName");
            rows.Columns.Add("xTotalUsage", typeof(int));
            // The comma and quotes test CSV escaping: the cell must come out as "Sales, ""East"""
            // with its quotes doubled, and the null row as an empty quoted cell.
            rows.Rows.Add("Sales, \"East\"", 12);
            rows.Rows.Add(null, 0);
            grid.DataSource = rows;
            grid.DataBind();

            // Every cell is quoted, the header row comes first, and each row ends with CRLF, the
            // last row included.
            Assert.Equal("\"Domain\",\"Total Usage\"\r\n\"Sales, \"\"East\"\"\",\"12\"\r\n\"\",\"0\"\r\n", grid.MasterTableView.ToCsv());
        }
    }
}
