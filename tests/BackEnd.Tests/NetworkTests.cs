/*
 * Tests FileManager inside a fresh random folder under the temp path. It covers a plain write,
 * read, move and delete; the .enc suffix, which stores content encrypted, reads it back as plain
 * text and writes plain text when the file is moved to a name without the suffix; and credentials
 * that make a job fail with a logon error. Each call returns a bool and leaves its message in
 * Error, which the asserts show when they fail.
 */
using System.IO;
using System.Text;
using BRIRONIX.Network.IO;
using Xunit;

namespace BackEnd.Tests
{
    public class NetworkTests
    {
        /// <summary>
        /// This only builds a path; FileManager's first write creates the folder, which the later
        /// Directory.Delete relies on.
        /// </summary>
        private static string NewFolder()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        [Fact]
        public void FileIsWrittenReadMovedAndDeleted()
        {
            string folder = NewFolder();
            string path = Path.Combine(folder, "note.txt");
            // The target sits in a sub folder that does not exist yet, so MoveFile must create it.
            string moved = Path.Combine(folder, "sub", "moved.txt");
            using (var fm = new FileManager())
            {
                int size;
                Assert.True(fm.WriteFile(path, "fax body", out size), fm.Error);
                // 8 is the length of "fax body", at one byte per character.
                Assert.Equal(8, size);

                string content;
                Assert.True(fm.ReadToEnd(path, out content), fm.Error);
                Assert.Equal("fax body", content);

                Assert.True(fm.MoveFile(path, moved), fm.Error);
                Assert.False(File.Exists(path));
                Assert.True(fm.DeleteFile(moved), fm.Error);
                Assert.False(File.Exists(moved));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void EncFileIsStoredEncryptedAndReadBackPlain()
        {
            string folder = NewFolder();
            string path = Path.Combine(folder, "cover.html.enc");
            using (var fm = new FileManager())
            {
                int size;
                Assert.True(fm.WriteFile(path, "<p>secret cover</p>", out size), fm.Error);
                // Decoding the raw bytes as UTF-8 and finding no "secret" shows that the file on
                // disk does not hold the plain text.
                Assert.DoesNotContain("secret", Encoding.UTF8.GetString(File.ReadAllBytes(path)));

                string content;
                Assert.True(fm.ReadToEnd(path, out content), fm.Error);
                Assert.Equal("<p>secret cover</p>", content);

                // Moving out of the .enc form stores the plain text.
                string plain = Path.Combine(folder, "cover.html");
                Assert.True(fm.MoveFile(path, plain), fm.Error);
                Assert.Equal("<p>secret cover</p>", File.ReadAllText(plain));
                Assert.False(File.Exists(path));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void WithAUserTheJobFailsCleanlyWhereWindowsLogonIsMissing()
        {
            string path = Path.Combine(NewFolder(), "note.txt");
            // Supplying a user makes FileManager log on first; where that logon is unavailable,
            // WriteFile fails with the fixed message below and writes nothing.
            using (var fm = new FileManager(@"corp\faxuser", "pw"))
            {
                int size;
                Assert.False(fm.WriteFile(path, "fax body", out size));
                Assert.Equal("Login to server failed", fm.Error);
            }
            // Nothing reaches disk when the logon fails.
            Assert.False(File.Exists(path));
        }
    }
}
