using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BRIRONIX;
using BRIRONIX.EA.ES;
using BRIRONIX.EA.Exch._2003;
using BRIRONIX.EA.Exch._2007;
using BRIRONIX.EA.ExtSource.Exch._2010;
using BRIRONIX.EA.LDAP;
using BRIRONIX.Entity.Cfg;
using Xunit;

namespace BackEnd.Tests
{
    public class ExternalAddressTests
    {
        private const string FindItemReply =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
            "<m:FindItemResponse xmlns:m=\"http://schemas.microsoft.com/exchange/services/2006/messages\" xmlns:t=\"http://schemas.microsoft.com/exchange/services/2006/types\">" +
            "<m:ResponseMessages><m:FindItemResponseMessage ResponseClass=\"Success\"><m:ResponseCode>NoError</m:ResponseCode>" +
            "<m:RootFolder TotalItemsInView=\"2\" IncludesLastItemInRange=\"true\"><t:Items>" +
            "<t:Contact><t:ItemId Id=\"AAMkC1\" ChangeKey=\"E1\"/><t:DisplayName>Ann Lee</t:DisplayName><t:GivenName>Ann</t:GivenName><t:CompanyName>Acme</t:CompanyName>" +
            "<t:EmailAddresses><t:Entry Key=\"EmailAddress1\">/o=Acme/cn=ann</t:Entry><t:Entry Key=\"EmailAddress2\">ann@acme.com</t:Entry></t:EmailAddresses>" +
            "<t:PhoneNumbers><t:Entry Key=\"BusinessPhone\">+65 6000 0001</t:Entry><t:Entry Key=\"BusinessFax\">+65 6123 4567</t:Entry></t:PhoneNumbers>" +
            "<t:Surname>Lee</t:Surname></t:Contact>" +
            "<t:DistributionList><t:ItemId Id=\"AAMkD1\"/><t:DisplayName>Team</t:DisplayName></t:DistributionList>" +
            "</t:Items></m:RootFolder></m:FindItemResponseMessage></m:ResponseMessages></m:FindItemResponse></s:Body></s:Envelope>";

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void Exchange2007ContactsComeBackThroughTheProxy()
        {
            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/ews/", port));
            listener.Start();
            try
            {
                string request = null;
                Task server = Task.Run(() =>
                {
                    HttpListenerContext ctx = listener.GetContext();
                    request = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    byte[] body = Encoding.UTF8.GetBytes(FindItemReply);
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                });

                var exch = new Exch2007WS(string.Format("127.0.0.1:{0}", port), "ACME", "admin", "pw");
                List<BRIRONIX.EA.Exch.ExchContact> contacts = exch.GetExchContactListByFolder("FOLDER-1");
                Assert.True(server.Wait(10000));

                Assert.False(exch.HasError, exch.ErrorInfo);
                Assert.Contains("<FindItem ", request);
                Assert.Contains("Id=\"FOLDER-1\"", request);
                Assert.Contains("Exchange2007_SP1", request);
                // The distribution list is skipped; the invalid X.500 e-mail gives way to the next.
                var c = Assert.Single(contacts);
                Assert.True(c.IsExchContact);
                Assert.Equal("Ann Lee", c.DisplayName);
                Assert.Equal("Lee", c.LastName);
                Assert.Equal("AAMkC1", c.SyncObjectID);
                Assert.Equal(new[] { "1 ann@acme.com ann@acme.com", "2 +6561234567 +65 6123 4567" },
                    c.AddressList.Select(a => string.Format("{0} {1} {2}", a.AddressTypeID, a.CanonicalAddress, a.DisplayAddress)).ToArray());
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void UnreachableSourcesEndInTheirErrorInfo()
        {
            string url = string.Format("http://localhost:{0}/", FreePort());

            var odbc = new Odbc("Driver={Microsoft Text Driver (*.txt; *.csv)};Dbq=/tmp;", "SELECT * FROM [book.csv]", new NameValueCollection());
            Assert.False(odbc.TestConnection());
            Assert.NotEmpty(odbc.ErrorInfo);

            var exch2003 = new ExchangeSearch(new WebDAVConnection(url, "ACME", "admin", "pw", false));
            Assert.False(exch2003.TestExchangeConnection());
            Assert.NotEmpty(exch2003.ErrorInfo);

            var exch2007 = new Exch2007WS(url, "ACME", "admin", "pw");
            Assert.False(exch2007.TestConnection());
            Assert.NotEmpty(exch2007.ErrorInfo);

            var exch2010 = new ExchWS(url, "ACME", "admin", "pw", ExchVersion.Exchange2010_SP1);
            Assert.False(exch2010.IsAuthenticated());
            Assert.NotEmpty(exch2010.ErrorInfo);
        }

        [Fact]
        public void FileSourcesBuildTheirConnectionStringsAndReachTheProvider()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ea-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "book.csv");
                File.WriteAllText(file, "Name;Fax\nAnn;+65 6123 4567\n");

                var csv = new CSV(file, true, ";");
                Assert.Equal(string.Format("Driver={{Microsoft Text Driver (*.txt; *.csv)}};Dbq={0};Extensions=asc,csv,tab,txt;", dir), csv.ConnectionString.ConnectionString);
                // schema.ini is written beside the file before the text driver is called; the
                // driver's own failure comes back, not one from the clean-up after it.
                Exception ex = Assert.ThrowsAny<Exception>(() => csv.ReadDataSource(new DataTable()));
                Assert.IsNotType<NullReferenceException>(ex);
                Assert.Equal("[book.csv]\nFormat=Delimited(;)\nColNameHeader=True\nMaxScanRows=0\nCharacterSet=ANSI",
                    File.ReadAllText(Path.Combine(dir, "schema.ini")).Replace("\r\n", "\n"));

                // Mono has no OLE DB (its OleDbConnection throws, even when finalized), so the
                // Access reader is followed as far as its connection string.
                var access = new Access(Path.Combine(dir, "book.accdb"), "Contacts");
                Assert.Equal(string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};", Path.Combine(dir, "book.accdb")), access.ConnectionString.ConnectionString);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Theory]
        [InlineData("objectClass=user", "mail=*", "(&(&(objectClass=user)(mail=*))(memberOf=CN=Staff))")]
        [InlineData("", "objectClass=user", "(&(objectClass=user)(memberOf=CN=Staff))")]
        public void DirectorySearchBuildsItsFilterAndReportsTheFailedConnection(string mappedFilter, string customFilter, string ldapFilter)
        {
            var prov = new ADProviderParser("AD.LDAP");
            var conn = new ADConnection(prov.DirHeader, prov.Provider, string.Format("localhost:{0}", FreePort()), "admin", "pw", prov.AuthTypes);
            var maps = new List<SyncMap> { new SyncMap { SyncMapID = "AD.SYNC.CTRL.FILTER", ProviderType = "AD", SyncMapValue = mappedFilter } };
            var searcher = new ADSearcher();

            var ex = Assert.Throws<GARTEVIOException>(() => searcher.Search(conn, "", "", "Staff", customFilter, "", 0, maps, 1, "PDF", 1, 4));

            Assert.Equal(4003001, ex.ErrorCode);
            Assert.NotEmpty(conn.AuthError);
            Assert.True(searcher.HasError);
            Assert.Equal(ldapFilter, searcher.SearchFilter);
            Assert.Equal(new[] { conn.Path }, searcher.SearchPaths);
        }
    }
}
