using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using BRIRONIX.BL;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Doc;
using log4net.Appender;
using log4net.Core;
using Xunit;

namespace BackEnd.Tests
{
    public class BusinessLayerTests
    {
        private static readonly MemoryAppender Log = new MemoryAppender();

        static BusinessLayerTests()
        {
            log4net.Config.BasicConfigurator.Configure(Log);
        }

        /// <summary>
        /// Logged events of the calling test only (tests of other classes may log at the same time).
        /// </summary>
        private static LoggingEvent[] EventsOfThisThread()
        {
            string name = Thread.CurrentThread.Name;
            string thread = string.IsNullOrEmpty(name) ? Thread.CurrentThread.ManagedThreadId.ToString() : name;
            return Log.GetEvents().Where(e => e.ThreadName == thread).ToArray();
        }

        [Fact]
        public void EveryProviderFactoryReturnsItsInterface()
        {
            var connStr = new DbConnectionString(true);
            var factories = typeof(ProviderBL).GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Where(m => m.Name.StartsWith("Create")).ToList();
            Assert.Equal(54, factories.Count);

            foreach (MethodInfo factory in factories)
            {
                object[] args = factory.GetParameters().Length == 1 ? new object[] { connStr }
                    : factory.GetParameters().Length == 3 ? new object[] { 7L, "127.0.0.1", connStr }
                    : new object[] { 7L, "127.0.0.1", "en-GB", connStr };
                object provider = factory.Invoke(null, args);
                Assert.True(factory.ReturnType.IsInstanceOfType(provider), factory.Name);
            }
        }

        [Fact]
        public void DocumentCreateWithNoServerLogsTheSqlClientFailureAndThrows()
        {
            var docBL = ProviderBL.CreateDocProvider(7, "127.0.0.1", new DbConnectionString(true));
            var doc = new Document { DocumentID = 42, UserID = 7, DocName = "cover", DocFileExt = "html" };

            Assert.ThrowsAny<SqlException>(() => docBL.Create(doc));

            LoggingEvent[] events = EventsOfThisThread();
            // The business layer logs the procedure's failure; no action trail is written, since the
            // procedure never returned a result ID.
            Assert.Contains(events, e => e.RenderedMessage == "[LogError]" && e.ExceptionObject is SqlException);
            Assert.DoesNotContain(events, e => e.RenderedMessage.StartsWith("[LogActionTrail]Begin"));
        }

        [Fact]
        public void BlankUserNameIsRejectedBeforeAnyQuery()
        {
            var usrRetr = ProviderBL.CreateUsrRetrProvider(new DbConnectionString(true));

            Assert.ThrowsAny<Exception>(() => usrRetr.GetLoggedUser("  "));

            Assert.Contains(EventsOfThisThread(), e => e.RenderedMessage == "[LogError]"
                && e.ExceptionObject != null && e.ExceptionObject.Message == "Invalid username!");
        }
    }
}
