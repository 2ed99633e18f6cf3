using System;
using System.IO;
using System.Xml.Serialization;
using BRIRONIX.Entity.Job;
using FaxUtil;
using Xunit;

namespace BackEnd.Tests
{
    [CollectionDefinition("CurrentDirectory", DisableParallelization = true)]
    public class CurrentDirectoryCollection
    {
    }

    /// <summary>
    /// Proc moves the image to the fixed folder c:\windows\temp\welsarix.server, which Mono on
    /// Linux takes as a folder of that name under the current directory; the test makes a temp
    /// folder the current directory.
    /// </summary>
    [Collection("CurrentDirectory")]
    public class FaxUtilTests
    {
        [Fact]
        public void ArchivedJobOfAMessageWithoutTransactionMovesBackToTheInFolder()
        {
            string root = Path.Combine(Path.GetTempPath(), "faxutil-" + Guid.NewGuid().ToString("N"));
            DateTime crDate = new DateTime(2015, 3, 2, 10, 20, 30);
            string dayDir = Path.Combine(root, "archive", crDate.ToString("yyyyMMdd"));
            string inDir = Path.Combine(root, "in");
            Directory.CreateDirectory(dayDir);
            Directory.CreateDirectory(inDir);

            string xmlPath = Path.Combine(dayDir, "job1.xml");
            using (var fs = File.Create(xmlPath))
            {
                new XmlSerializer(typeof(FaxJobIn)).Serialize(fs,
                    new FaxJobIn { RemoteId = "85212345678", DateIn = crDate, ReceiveFile = "job1.tif" });
            }
            File.WriteAllBytes(Path.Combine(dayDir, "job1.tif"), new byte[] { 1, 2, 3 });
            File.SetCreationTime(xmlPath, crDate);
            File.SetLastWriteTime(xmlPath, crDate);

            string cwd = Environment.CurrentDirectory;
            string serverDir = @"c:\windows\temp\welsarix.server";
            try
            {
                Environment.CurrentDirectory = root;
                Directory.CreateDirectory(serverDir);

                var proc = new Proc(5) { FaxPath = Path.Combine(root, "archive"), InPath = inDir };
                // A message whose day folder is missing is passed over.
                proc.LocateXML(new MsgObj { MessageID = "10", CSID = "85212345678", CreateDate = crDate.AddDays(1).ToString() });
                proc.LocateXML(new MsgObj { MessageID = "11", CSID = "85212345678", CreateDate = crDate.ToString() });

                Assert.True(File.Exists(Path.Combine(inDir, "job1-1.xml")));
                Assert.False(File.Exists(xmlPath));
                Assert.True(File.Exists(Path.Combine(serverDir, "job1.tif")));
                Assert.False(File.Exists(Path.Combine(dayDir, "job1.tif")));
            }
            finally
            {
                // Mono deletes nothing inside a folder whose name holds backslashes: rename it first.
                Directory.Move(serverDir, "server");
                Environment.CurrentDirectory = cwd;
                Directory.Delete(root, true);
            }
        }
    }
}
