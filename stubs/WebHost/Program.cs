// Stand-in for the web server the pages were written for (IIS). Debian's mono-xsp4 4.2 stops at
// start under Mono 6.8 (it needs TLS types Mono.Security no longer holds), so this program serves
// one ASP.NET application folder instead: HttpListener takes the requests on the given address and
// port, and System.Web's HttpRuntime runs them in the application's own domain, as xsp4 does.
//   mono WebHost.exe --root <site folder> [--port 8080] [--address 127.0.0.1]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string> { { "--port", "8080" }, { "--address", "127.0.0.1" } };
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                options[args[i]] = args[i + 1];
            }
            if (!options.ContainsKey("--root"))
            {
                Console.Error.WriteLine("usage: WebHost.exe --root <site folder> [--port 8080] [--address 127.0.0.1]");
                return 1;
            }
            string root = Path.GetFullPath(options["--root"]);
            // The application's domain loads this assembly from the site's bin folder.
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            File.Copy(typeof(Program).Assembly.Location, Path.Combine(root, "bin", "WebHost.exe"), true);
            Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
            string prefix = String.Format("http://{0}:{1}/", options["--address"], options["--port"]);
            host.Run(prefix);
            return 0;
        }
    }

    /// <summary>Lives in the application's domain; takes requests and hands them to HttpRuntime.</summary>
    public class Host : MarshalByRefObject
    {
        /// <summary>
        /// Returning null gives this cross-domain object no lease, so its proxy in the default
        /// domain stays usable for as long as Run serves.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }

        public void Run(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Serving {0} at {1}", HttpRuntime.AppDomainAppPath, prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context)));
            }
        }
    }

    /// <summary>One request: read from the listener's request, written to its response.</summary>
    public class ListenerWorkerRequest : SimpleWorkerRequest
    {
        private readonly HttpListenerContext _Context;
        private readonly byte[] _Body;

        public ListenerWorkerRequest(HttpListenerContext context)
            : base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            _Context = context;
            // The whole request body is read into memory before the request runs, where IIS may
            // preload only part of it. That is why ReadEntityBody has nothing left to give.
            using (MemoryStream body = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(body);
                _Body = body.ToArray();
            }
        }

        // SimpleWorkerRequest would take everything after the page's first folder as path info. The path
        // info is what follows the segment that names a file (a.aspx, b.svc/Operation).
        public override string GetUriPath() { return _Context.Request.Url.AbsolutePath; }

        public override string GetFilePath()
        {
            string path = _Context.Request.Url.AbsolutePath;
            int end = path.IndexOf('.') < 0 ? -1 : path.IndexOf('/', path.IndexOf('.'));
            return end < 0 ? path : path.Substring(0, end);
        }

        public override string GetPathInfo() { return _Context.Request.Url.AbsolutePath.Substring(GetFilePath().Length); }
        public override string GetFilePathTranslated() { return Path.Combine(HttpRuntime.AppDomainAppPath, GetFilePath().TrimStart('/')); }
        public override string GetHttpVerbName() { return _Context.Request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + _Context.Request.ProtocolVersion; }
        public override string GetRawUrl() { return _Context.Request.RawUrl; }
        public override string GetRemoteAddress() { return _Context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return _Context.Request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return _Context.Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return _Context.Request.LocalEndPoint.Port; }
        public override string GetKnownRequestHeader(int index) { return _Context.Request.Headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return _Context.Request.Headers[name]; }

        public override string[][] GetUnknownRequestHeaders()
        {
            return _Context.Request.Headers.AllKeys.Where(k => GetKnownRequestHeaderIndex(k) < 0)
                .Select(k => new[] { k, _Context.Request.Headers[k] }).ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return _Body; }
        public override int GetPreloadedEntityBodyLength() { return _Body.Length; }
        public override int GetTotalEntityBodyLength() { return _Body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            _Context.Response.StatusCode = statusCode;
            _Context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            // HttpListenerResponse takes the length through ContentLength64 and chooses chunked
            // encoding itself. So these two headers are not passed on as plain headers.
            if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
            {
                _Context.Response.ContentLength64 = Convert.ToInt64(value);
            }
            else if (!name.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
            {
                _Context.Response.AppendHeader(name, value);
            }
        }

        public override void SendResponseFromMemory(byte[] data, int length) { _Context.Response.OutputStream.Write(data, 0, length); }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                byte[] data = new byte[length < 0 ? file.Length - offset : length];
                int read = file.Read(data, 0, data.Length);
                SendResponseFromMemory(data, read);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length) { throw new NotSupportedException(); }
        public override void FlushResponse(bool finalFlush) { _Context.Response.OutputStream.Flush(); }
        public override void EndOfRequest() { _Context.Response.Close(); }
    }
}
