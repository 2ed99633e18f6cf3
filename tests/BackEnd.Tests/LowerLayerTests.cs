/*
 * Tests lower-layer helpers: a UDP broadcaster round trip on loopback, a password encryption round
 * trip, the mapping of a DataParameterCollection onto a SqlCommand and back, and a connection test
 * that must fail quickly. Only the last test contacts SQL Server, and it passes only if the
 * connection attempt throws.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net;
using System.Threading;
using BRIRONIX.Broadcast;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.IF;
using Xunit;

namespace BackEnd.Tests
{
    public class LowerLayerTests
    {
        [Fact]
        public void UdpBroadcasterReceivesWhatAnotherInstanceSends()
        {
            byte[] received = null;
            // Signalled from the receive callback so the test thread knows the datagram has
            // arrived.
            var done = new ManualResetEventSlim();
            using (var listener = new UdpBroadcaster { PortNo = 41871 })
            {
                listener.ReceiveEvent = e => { received = e.Data; done.Set(); };
                listener.StartListener();
                // Gives the listener time to bind before the send, because a datagram sent before
                // then would be lost and the wait below would time out.
                Thread.Sleep(300);
                // The sender targets loopback instead of a broadcast address, so the packet
                // reaches the listener on the same port inside this process.
                var sender = new UdpBroadcaster { PortNo = 41871, BroadcastAddress = IPAddress.Loopback };
                Assert.True(sender.Send(new byte[] { 1, 2, 3 }));
                // Waits up to five seconds for the callback; received is compared only after the
                // listener is disposed.
                Assert.True(done.Wait(5000));
            }
            Assert.Equal(new byte[] { 1, 2, 3 }, received);
        }

        [Fact]
        public void PasswordIsStoredEncryptedAndReadBack()
        {
            string stored = DbUtil.EncryptPassword("s3cret!");
            Assert.NotEqual("s3cret!", stored);
            // Also checks that no prefix of the password shows through in the stored form.
            Assert.DoesNotContain("s3cret", stored);
            Assert.Equal("s3cret!", DbUtil.DecryptPassword(stored));
        }

        [Fact]
        public void ParametersReachSqlClientAndOutputsComeBack()
        {
            var coll = new DataParameterCollection(
                new InputDataParameter("@xName", "fax"),
                new InputDataParameter("@xID", 42L),
                new OutputDataParameter("@xResultID", null, DbType.Int32));
            var cmd = new SqlCommand();
            // PushParameters maps each entry to a SqlParameter: a string becomes NVarChar, a long
            // becomes BigInt, and an OutputDataParameter gets the Output direction, as the asserts
            // below check.
            DbProvider.PushParameters(DataProvider.SQLSERVER, cmd, coll);

            Assert.Equal(3, cmd.Parameters.Count);
            Assert.Equal(SqlDbType.NVarChar, cmd.Parameters["@xName"].SqlDbType);
            Assert.Equal(SqlDbType.BigInt, cmd.Parameters["@xID"].SqlDbType);
            Assert.Equal(ParameterDirection.Output, cmd.Parameters["@xResultID"].Direction);

            // Sets the output the way a procedure run would; PopParameters copies it back into the
            // collection, and input values stay as given.
            cmd.Parameters["@xResultID"].Value = 7;
            DbProvider.PopParameters(DataProvider.SQLSERVER, cmd, coll);
            Assert.Equal(7, coll["@xResultID"].Value);
            Assert.Equal("fax", coll["@xName"].Value);
        }

        [Fact]
        public void TestConnectionFailsWithNoServerWithinTheTimeout()
        {
            // The true argument yields a connection string that names localhost.
            var connStr = new DbConnectionString(true);
            Assert.Contains("localhost", connStr.ConnectionString);
            var watch = Stopwatch.StartNew();
            Assert.ThrowsAny<Exception>(() => DbUtil.TestConnection(connStr.ProviderType, connStr.ConnectionString));
            // The failure must arrive within 20 seconds of elapsed time.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20));
        }
    }
}
