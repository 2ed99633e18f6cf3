using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using BRIRONIX;
using BRIRONIX.BP;
using BRIRONIX.BP.Dir;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Msg;
using log4net.Appender;
using log4net.Core;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The business process managers for administration, login, password and directory sync (007;
    /// BusinessProcessTests has ProviderBP create them). No SQL Server runs here: what reaches the
    /// database ends in the code's own error path.
    /// </summary>
    [Collection("log4net")]
    public class BusinessProcessManagerTests
    {
        private static readonly MemoryAppender Log = new MemoryAppender();

        public BusinessProcessManagerTests()
        {
            log4net.Config.BasicConfigurator.Configure(Log);
            Log.Clear();
        }

        private static LoggingEvent[] EventsOfThisThread()
        {
            string name = Thread.CurrentThread.Name;
            string thread = string.IsNullOrEmpty(name) ? Thread.CurrentThread.ManagedThreadId.ToString() : name;
            return Log.GetEvents().Where(e => e.ThreadName == thread).ToArray();
        }

        [Fact]
        public void EachBulkMessageActionRunsItsOwnListActionUpToTheDatabase()
        {
            // An AdminManager as its constructor leaves it, without the database's user lookup.
            var admin = (AdminManager)FormatterServices.GetUninitializedObject(typeof(AdminManager));
            typeof(BaseManager).GetField("_ConnStr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(admin, new DbConnectionString(true));
            typeof(BaseManager).GetField("_IPAddress", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(admin, "127.0.0.1");
            var msgList = new List<Owner> { new Owner { MessageID = 42, UserMsgID = 4242 } };

            var actions = new Dictionary<string, Action>
            {
                { "DeleteMsgList", () => admin.DeleteMsgList(msgList) },
                { "CancelMsgList", () => admin.CancelMsgList(msgList) },
                { "PauseMsgList", () => admin.PauseMsgList(msgList) },
                { "ResumeMsgList", () => admin.ResumeMsgList(msgList) },
                { "ResendMsgList", () => admin.ResendMsgList(msgList) },
                { "RetryFailedMsgList", () => admin.RetryFailedMsgList(msgList) },
            };
            foreach (var action in actions)
            {
                // The list action loads the acting user (MsgAction) before it reaches MessageBL; with
                // no server that lookup fails and the action's own handler logs it.
                var ex = Assert.ThrowsAny<SqlException>(action.Value);
                Assert.Contains("DirManager." + action.Key, ex.StackTrace);
            }
        }

        [Fact]
        public void LoginRefusesBlankCredentialsBeforeTheDatabase()
        {
            var login = ProviderBP.CreateLoginMgr("127.0.0.1", new DbConnectionString(true));

            Assert.Equal(1000002, Assert.Throws<GARTEVIOException>(() => login.Login("  ", "secret")).ErrorCode);
            Assert.Equal(1000001, Assert.Throws<GARTEVIOException>(() => login.Login("alice", "")).ErrorCode);
            Assert.DoesNotContain(EventsOfThisThread(), e => e.ExceptionObject is SqlException);

            Assert.ThrowsAny<SqlException>(() => login.Login("alice", "secret"));
            Assert.Equal(0, login.UserID);
        }

        [Fact]
        public void PasswordResetRefusesBlankInputBeforeTheDatabase()
        {
            var pwd = ProviderBP.CreatePwdManager("127.0.0.1");

            Assert.Equal(1000002, Assert.Throws<GARTEVIOException>(() => pwd.RetrievePwd("")).ErrorCode);
            Assert.Equal(6002037, Assert.Throws<GARTEVIOException>(() => pwd.ResetPassword(7, "")).ErrorCode);
            Assert.DoesNotContain(EventsOfThisThread(), e => e.ExceptionObject is SqlException);

            Assert.ThrowsAny<SqlException>(() => pwd.RetrievePwd("alice"));
        }

        [Fact]
        public void DirectorySyncSearchesTheDomainsDirectoryAndReportsAMissingServer()
        {
            var sync = (ADSync)ProviderBP.CreateADSync("127.0.0.1");
            var profile = new ExtProfile
            {
                DomainID = 3, Provider = "AD.LDAP", Server = "127.0.0.1:1", UserName = "sync", Password = "pw",
                AuthType = "Secure", OrganizationUnit = "Sales", Filter = "objectClass=user"
            };
            var syncMaps = new List<SyncMap> { new SyncMap { ProviderType = "AD", SyncMapID = "AD.SYNC.MAP.USERNAME", SyncMapValue = "sAMAccountName", IsActive = true } };

            // ADSearcher binds to the profile's server, finds none and says so.
            var ex = Assert.Throws<GARTEVIOException>(() => sync.Read(profile, syncMaps, string.Empty, 0));
            Assert.Equal(4003001, ex.ErrorCode);
            Assert.Equal("Connection to external directory failed!", ex.Description);

            // A sync run and the dispatcher's AutoSync first read the database (sync mapping, due
            // profiles); with no server there, their handlers log the failure.
            Assert.ThrowsAny<SqlException>(() => sync.Sync(profile, true, true));
            Assert.ThrowsAny<SqlException>(() => sync.AutoSync("NIGHTLY"));
            Assert.Contains(EventsOfThisThread(), e => e.RenderedMessage.StartsWith("[LogError]") && e.ExceptionObject is SqlException);
        }
    }
}
