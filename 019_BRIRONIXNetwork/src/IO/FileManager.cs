/*
 * Reads, writes, moves, deletes, serializes and encrypts files, optionally under another Windows
 * account. Each public file operation follows the same pattern: impersonate with the stored
 * credentials, do the work, end the impersonation in finally, and return false with the exception
 * message left in Error instead of throwing. DropFile is the one exception: for UNC targets it
 * opens a network connection instead of impersonating. A path whose extension is .enc, in any
 * letter case, is treated as encrypted. Its bytes pass through FileSecure with the fixed _FileKey
 * when written and read, so the read and write methods hand callers plain content. Reading methods
 * go through IsPathExist, which accepts a path with or without the .enc suffix and uses whichever
 * file exists. The impersonation handle and network connection are instance fields shared by all
 * calls.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using BRIRONIX.Secure;
using log4net;

namespace BRIRONIX.Network.IO
{
    /// <summary>
    /// File Manager Class.
    /// </summary>
    public class FileManager : IDisposable
    {
        #region Private Variables

        /// <summary>
        /// Credentials used for impersonation and UNC access. Impersonation happens only when both
        /// user name and password are non-blank; the domain may stay empty.
        /// </summary>
        private string _UserName = string.Empty;
        private string _Domain = string.Empty;
        private string _Password = string.Empty;
        /// <summary>
        /// Message of the most recent failed call. It is assigned only in catch blocks and never
        /// cleared, so it can still hold an old message after a later call succeeds.
        /// </summary>
        private string _Error = string.Empty;

        /// <summary>
        /// Non-null only between ImpersonateIfValid and TerminateImpersonation. While it is set, a
        /// nested call does not start a second impersonation.
        /// </summary>
        private Impersonation _Impersonate;

        /// <summary>
        /// Single key for every FileSecure encrypt and decrypt call in this class, so a file
        /// encrypted by one method here can be decrypted by any other.
        /// </summary>
        private const string _FileKey = "{00000000-0000-0000-0000-000000000000}";

        private static ILog log = log4net.LogManager.GetLogger(typeof(FileManager));

        #endregion Private Variables

        #region Constructor

        /// <summary>
        /// With no credentials, ImpersonateIfValid does nothing and every operation runs under the
        /// current process identity.
        /// </summary>
        public FileManager()
        {
        }

        public FileManager(string username, string domain, string password)
        {
            _UserName = username;
            _Domain = domain;
            _Password = password;
        }

        public FileManager(string username, string password)
        {
            string usr = username;

            if (username.Contains("\\"))
            {
                _Domain = username.Substring(0, username.IndexOf("\\")).Trim();
                usr = username.Substring(username.IndexOf("\\") + 1).Trim();
            }

            _UserName = usr;
            _Password = password;
        }

        #endregion Constructor

        #region Property

        public string Error
        {
            get { return _Error; }
        }

        #endregion Property

        #region Publics

        /// <summary>
        /// Encrypt Single File.
        /// </summary>
        public bool EncryptSingleFile(string inputFile, string outputFile)
        {
            bool result = true;
            try
            {
                ImpersonateIfValid();
                // Writes the encrypted copy to outputFile and leaves inputFile in place.
                // EncryptFile skips a missing or hidden input silently, so a true result does not
                // prove that a file was written.
                EncryptFile(inputFile, outputFile);
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Encrypt Multiple Files / Folders.
        /// </summary>
        public bool EncryptMultipleFile(string[] inputs, bool inclSubFolders)
        {
            bool result = true;
            try
            {
                ImpersonateIfValid();
                // The first exception stops the loop. Items already processed stay encrypted and
                // the remaining ones are left untouched, while the method returns false.
                foreach (string item in inputs)
                {
                    // An item with no extension is taken as a folder, anything else as a file.
                    // "C:\docs" is walked by EncryptFolder; "C:\a.pdf" becomes "C:\a.pdf.enc"
                    // beside the original. Unlike EncryptFolder, this file branch does not skip
                    // items that already end in .enc.
                    if (String.IsNullOrWhiteSpace(Path.GetExtension(item)))
                    {
                        EncryptFolder(item, inclSubFolders);
                    }
                    else
                    {
                        string _tempPath = string.Format("{0}.enc", item);
                        EncryptFile(item, _tempPath);
                    }
                }
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Decrypt Single File.
        /// </summary>
        public bool DecryptSingleFile(string inputFile, string outputFile)
        {
            bool result = true;
            try
            {
                ImpersonateIfValid();
                DecryptFile(inputFile, outputFile);
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Decrypt Multiple Files / Folders.
        /// </summary>
        public bool DecryptMultipleFile(string[] inputs, bool inclSubFolders)
        {
            bool result = true;
            try
            {
                ImpersonateIfValid();
                foreach (string item in inputs)
                {
                    string extension = Path.GetExtension(item);
                    // Items with no extension go to DecryptFolder. Files with any extension other
                    // than .enc are ignored without error. "C:\a.pdf.enc" decrypts to "C:\a.pdf",
                    // replacing any existing file there.
                    if (String.IsNullOrWhiteSpace(extension))
                    {
                        DecryptFolder(item, inclSubFolders);
                    }
                    else if (extension.ToLowerInvariant().Equals(".enc"))
                    {
                        DecryptFile(item, item.Remove(item.Length - ".enc".Length));
                    }
                }
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Drop File to Specified Path.
        /// </summary>
        public bool DropFile(string destination, byte[] fileBytes)
        {
            bool result = true;
            bool _IsImpersonated = false;
            try
            {
                // Null bytes are reported through Error as "File corrupted!" and nothing is
                // written.
                if (fileBytes != null)
                {
                    string _TempPath = FilePath.GetUNCPath(destination);
                    string _RemotePCName = FilePath.GetRemotePCName(_TempPath);
                    // A UNC target such as "\\srv\share\x.bin" gets a network connection to "srv"
                    // with the stored credentials. Local or drive paths use impersonation instead.
                    // _IsImpersonated records which of the two must be undone in finally.
                    if (_TempPath.StartsWith(@"\"))
                    {
                        AccessUNCPath(_RemotePCName);
                    }
                    else
                    {
                        ImpersonateIfValid();
                        _IsImpersonated = true;
                    }

                    CreateDirIfNotExist(_TempPath);

                    byte[] saveBytes = fileBytes;
                    // An .enc target receives the encrypted form of fileBytes; any other extension
                    // is written exactly as given. FileMode.Create replaces an existing file.
                    if (Path.GetExtension(_TempPath).ToLowerInvariant().Equals(".enc", StringComparison.InvariantCultureIgnoreCase))
                    {
                        saveBytes = FileSecure.EncryptFile(fileBytes, _FileKey);
                    }

                    using (FileStream saveStream = new FileStream(_TempPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    {
                        saveStream.Write(saveBytes, 0, saveBytes.Length);
                    }
                }
                else
                {
                    throw new ArgumentException("File corrupted!");
                }
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                if (_IsImpersonated)
                {
                    TerminateImpersonation();
                }
                else
                {
                    TerminateUNCAccess();
                }
            }
            return result;
        }

        /// <summary>
        /// Move file from one destination to another.
        /// </summary>
        public bool MoveFile(string destination, string newDestination)
        {
            bool result = true;
            try
            {
                // Compared as raw strings before UNC mapping, so only an exact, case-sensitive
                // match is rejected.
                if (destination.Equals(newDestination))
                {
                    throw new ArgumentException("Moving to the same path is not allowed!");
                }
                ImpersonateIfValid();

                string sourcePath = FilePath.GetUNCPath(destination);
                string targetPath = FilePath.GetUNCPath(newDestination);
                // Target folders are created before the source is checked, so they remain even
                // when the method then fails with "File does not exist!".
                CreateDirIfNotExist(targetPath);
                
                FileInfo fInfo = new FileInfo(sourcePath);
                if (fInfo.Exists)
                {
                    // When either name ends in .enc, the content has to change form, so a plain
                    // file move is not enough. The file is read whole, converted and written to
                    // the target. The source is deleted only after the target stream has been
                    // closed.
                    if (Path.GetExtension(sourcePath).ToLowerInvariant().Equals(".enc")
                        || Path.GetExtension(targetPath).ToLowerInvariant().Equals(".enc")) //file to new file, enc to dec and vice versa, MUST read and create manually
                    {
                        using (FileStream fs = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            byte[] readBytes = new byte[fs.Length];
                            fs.Read(readBytes, 0, readBytes.Length);
                            byte[] writeBytes = null;
                            // The source extension decides the direction: an .enc source is
                            // decrypted for the target, otherwise the plain source is encrypted.
                            if (Path.GetExtension(sourcePath).ToLowerInvariant().Equals(".enc"))
                            {        //ORIGIN .enc NEW .dec                    
                                writeBytes = FileSecure.DecryptFile(readBytes, _FileKey);
                            }
                            else
                            { //ORIGIN .dec NEW .enc
                                writeBytes = FileSecure.EncryptFile(readBytes, _FileKey);
                            }

                            using (FileStream outStream = new FileStream(targetPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                            {
                                outStream.Write(writeBytes, 0, writeBytes.Length);
                            }
                        }
                        fInfo.Delete();
                    }
                    else //file to new file, same extensions
                    {
                        // Used when neither name ends in .enc. FileInfo.MoveTo throws if the
                        // target already exists, and the caller sees that through Error.
                        fInfo.MoveTo(targetPath);
                    }
                }
                else
                {
                    throw new ArgumentException("File does not exist!");
                }
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }
        
        /// <summary>
        /// Serialize object to xml.
        /// </summary>
        public bool SerializeXml(string destination, System.Type type, object obj)
        {
            bool result = true;
            try
            {
                ImpersonateIfValid();

                string _TempPath = FilePath.GetUNCPath(destination);
                CreateDirIfNotExist(_TempPath);
                
                MemoryStream stream;
                // Serializes into memory first, so that for an .enc target the complete XML can be
                // encrypted before anything reaches the disk.
                using (MemoryStream realFile = new MemoryStream())
                {
                    // Disposing the writer flushes the XML and closes realFile. ToArray below
                    // still works on a closed MemoryStream.
                    using (StreamWriter writer = new StreamWriter(realFile))
                    {
                        XmlSerializer serializeObj = new XmlSerializer(type);
                        serializeObj.Serialize(writer, obj);
                    }

                    stream = new MemoryStream(realFile.ToArray());
                    if (Path.GetExtension(_TempPath).ToLowerInvariant().Equals(".enc"))
                    {
                        stream = new MemoryStream(FileSecure.EncryptFile(realFile.ToArray(), _FileKey));
                    }

                    // FileMode.Create truncates an existing file before the plain or encrypted
                    // bytes are written.
                    using (FileStream save = new FileStream(_TempPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    {
                        stream.WriteTo(save);
                    }
                }
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Deserialize and return object.
        /// </summary>
        public bool DeserializeXml(string destination, Type type, out object desObj)
        {
            bool result = true;
            desObj = null;
            try
            {
                ImpersonateIfValid();

                string _TempPath = FilePath.GetUNCPath(destination);
                // IsPathExist may switch _TempPath to its .enc or plain twin. For example,
                // "cfg.xml" is read from "cfg.xml.enc" when only that file exists, and is then
                // decrypted below.
                if (IsPathExist(ref _TempPath))
                {
                    CreateDirIfNotExist(_TempPath);
                    
                    using (FileStream fs = new FileStream(_TempPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        Stream stream = fs;
                        // An encrypted file is decrypted whole into memory; a plain file is
                        // deserialized straight from the file stream.
                        if (Path.GetExtension(_TempPath).ToLowerInvariant().Equals(".enc"))
                        {
                            byte[] fileBytes = new byte[fs.Length];
                            fs.Read(fileBytes, 0, fileBytes.Length);

                            stream = new MemoryStream(FileSecure.DecryptFile(fileBytes, _FileKey));
                        }

                        XmlSerializer serializeObj = new XmlSerializer(type);
                        desObj = serializeObj.Deserialize(stream);

                        stream.Flush();
                        stream.Close();
                        stream.Dispose();
                    }
                }
                else
                {
                    throw new ArgumentException("File does not exist!");
                }
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Write file.
        /// </summary>
        public bool WriteFile(string destination, string content, out int fileSize)
        {
            bool result = true;
            fileSize = 0;
            try
            {
                ImpersonateIfValid();
                // Encoding.UTF8.GetBytes adds no byte-order mark. fileSize is the number of bytes
                // written to disk, which is the encrypted size for .enc targets.
                fileSize = WriteFile(destination, content, System.Text.Encoding.UTF8);
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Same as the UTF8 overload but with the caller's encoding, which is used to turn content
        /// into bytes.
        /// </summary>
        public bool WriteFile(string destination, string content, System.Text.Encoding encoding, out int fileSize)
        {
            bool result = true;
            fileSize = 0;
            try
            {
                ImpersonateIfValid();
                fileSize = WriteFile(destination, content, encoding);
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Append content to file.
        /// </summary>
        public bool AppendFile(string destination, string content, out int fileSize)
        {
            bool result = true;
            fileSize = 0;
            try
            {
                ImpersonateIfValid();
                // fileSize receives the whole file's size after the append, not the length of
                // content.
                fileSize = AppendFile(destination, content, System.Text.Encoding.UTF8);
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        public bool AppendFile(string destination, string content, System.Text.Encoding encoding, out int fileSize)
        {
            bool result = true;
            fileSize = 0;
            try
            {
                ImpersonateIfValid();
                fileSize = AppendFile(destination, content, encoding);
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Reads till end of file.
        /// </summary>
        public bool ReadToEnd(string destination, out string content)
        {
            bool result = true;
            content = string.Empty;
            try
            {
                ImpersonateIfValid();
                // Reads the path or its .enc twin; encrypted content is decrypted before it is
                // decoded to text.
                content = ReadToEnd(destination, System.Text.Encoding.UTF8);
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        public bool ReadToEnd(string destination, System.Text.Encoding encoding, out string content)
        {
            bool result = true;
            content = string.Empty;
            try
            {
                ImpersonateIfValid();
                content = ReadToEnd(destination, encoding);
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Get File Meta Info.
        /// </summary>
        public bool GetFileInfo(string destination, out FileMetaInfo fileInfo)
        {
            bool result = true;
            fileInfo = new FileMetaInfo();
            try
            {
                ImpersonateIfValid();

                string _TempPath = FilePath.GetUNCPath(destination);
                // FullPath below records the path actually found, which may differ from
                // destination by an added or removed .enc.
                if (IsPathExist(ref _TempPath))
                {
                    bool isEncrypted = false;
                    fileInfo.FullPath = _TempPath;
                    fileInfo.FileName = Path.GetFileName(_TempPath);
                    fileInfo.FileExt = Path.GetExtension(_TempPath);
                    fileInfo.FileNameWithoutExt = Path.GetFileNameWithoutExtension(_TempPath);

                    using (FileStream fs = new FileStream(_TempPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // Convert.ToInt32 throws OverflowException for files larger than
                        // int.MaxValue bytes, and that is reported through Error.
                        byte[] fileBytes = new byte[Convert.ToInt32(fs.Length)];
                        fs.Read(fileBytes, 0, fileBytes.Length);

                        if (Path.GetExtension(_TempPath).ToLowerInvariant().Equals(".enc"))
                        {
                            // For .enc files, FileBytes and FileSize describe the decrypted
                            // content, not the bytes on disk.
                            fileBytes = FileSecure.DecryptFile(fileBytes, _FileKey);
                            isEncrypted = true;
                        }

                        fileInfo.FileBytes = fileBytes;
                        fileInfo.IsEncrypted = isEncrypted;
                        fileInfo.FileSize = fileBytes.Length;
                    }
                }
                else
                {
                    throw new ArgumentException("File does not exist!");
                }
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Get image info, for it has page count.
        /// </summary>
        public bool GetImageInfo(string destination, out ImageMetaInfo imgInfo)
        {
            log.Debug("[GetImageInfo]Begin");
            bool result = true;
            imgInfo = new ImageMetaInfo();
            try
            {
                log.Debug("[GetImageInfo]Impersonate");
                ImpersonateIfValid();

                string _TempPath = FilePath.GetUNCPath(destination);
                log.DebugFormat("[GetImageInfo]Check if path exist : {0}", _TempPath);
                if (IsPathExist(ref _TempPath))
                {
                    bool isEncrypted = false;
                    imgInfo.FileName = Path.GetFileName(_TempPath);
                    imgInfo.FileExt = Path.GetExtension(_TempPath);
                    imgInfo.FileNameWithoutExt = Path.GetFileNameWithoutExtension(_TempPath);

                    log.Debug("[GetImageInfo]Open and Read file");
                    using (FileStream fs = new FileStream(_TempPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        Stream stream = fs;
                        byte[] fileBytes = new byte[fs.Length];
                        fs.Read(fileBytes, 0, fileBytes.Length);
                        // Rewinds fs because the plain-file branch decodes the image from this
                        // same stream after the full read above.
                        fs.Seek(0, SeekOrigin.Begin);

                        if (Path.GetExtension(_TempPath).ToLowerInvariant().Equals(".enc"))
                        {
                            fileBytes = FileSecure.DecryptFile(fileBytes, _FileKey);
                            stream = new MemoryStream(fileBytes);
                            isEncrypted = true;
                        }

                        imgInfo.FileBytes = fileBytes;

                        // The frame count along the image's first frame dimension gives the pages
                        // of a multi-page image such as TIFF; a single-frame image gives 1. A
                        // stream that is not a decodable image throws ArgumentException, which
                        // ends in Error.
                        var foundImg = System.Drawing.Image.FromStream(stream);
                        var count = foundImg.GetFrameCount(new System.Drawing.Imaging.FrameDimension(foundImg.FrameDimensionsList[0]));
                        imgInfo.PageCount = count;
                        imgInfo.IsEncrypted = isEncrypted;
                        imgInfo.FileSize = fileBytes.Length;
                    }
                    log.Debug("[GetImageInfo]File is read and closed");
                }
                else
                {
                    throw new ArgumentException("File does not exist!");
                }
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            log.DebugFormat("[GetImageInfo]End: {0}", result);
            return result;
        }

        /// <summary>
        /// Delete File.
        /// </summary>
        public bool DeleteFile(string destination)
        {
            bool result = true;
            try
            {
                ImpersonateIfValid();

                string _TempPath = FilePath.GetUNCPath(destination);
                // Through IsPathExist, DeleteFile("a.txt") deletes "a.txt.enc" when only that file
                // exists, and the reverse also holds.
                if (IsPathExist(ref _TempPath))
                {
                    FileInfo fInfo = new FileInfo(_TempPath);
                    fInfo.Delete();
                }
                else
                {
                    throw new ArgumentException("File does not exist!");
                }
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Check if file exist.
        /// </summary>
        public bool CheckPathExist(string destination, out bool isPathExist)
        {
            bool result = true;
            // isPathExist starts true and keeps that value if an exception occurs, so read it only
            // when the method returns true.
            isPathExist = true;
            try
            {
                ImpersonateIfValid();
                // No UNC mapping is done here, and any .enc-toggled path that IsPathExist produces
                // is discarded. True means the path or its twin exists.
                isPathExist = IsPathExist(ref destination);
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        /// <summary>
        /// Create Directory.
        /// </summary>
        public bool CreateDirectory(string dirPath)
        {
            bool result = true;
            try
            {
                ImpersonateIfValid();
                // Uses dirPath exactly as given, without drive-to-UNC mapping.
                // Directory.CreateDirectory also builds any missing parent levels.
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
            }
            catch (Exception ex)
            {
                _Error = ex.Message;
                result = false;
            }
            finally
            {
                TerminateImpersonation();
            }
            return result;
        }

        #endregion Publics

        #region Private Methods

        /// <summary>
        /// Reads the file till end.
        /// </summary>
        private string ReadToEnd(string destination, System.Text.Encoding encoding)
        {
            string content = string.Empty;
            string _TempPath = FilePath.GetUNCPath(destination);
            if (IsPathExist(ref _TempPath))
            {
                using (FileStream fs = new FileStream(_TempPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    Stream stream = fs;
                    if (Path.GetExtension(_TempPath).ToLowerInvariant().Equals(".enc"))
                    {
                        byte[] fileBytes = new byte[fs.Length];
                        fs.Read(fileBytes, 0, fileBytes.Length);

                        stream = new MemoryStream(FileSecure.DecryptFile(fileBytes, _FileKey));
                    }
                    // detectEncodingFromByteOrderMarks is true, so a byte-order mark in the
                    // content overrides encoding. encoding applies only when no mark is found.
                    using (StreamReader reader = new StreamReader(stream, encoding, true))
                    {
                        content = reader.ReadToEnd();
                    }
                }
            }
            else
            {
                // Thrown as a plain Exception. Every caller is a public wrapper that turns it into
                // a false result and an Error message.
                throw new Exception("File does not exist!");
            }
            return content;
        }

        /// <summary>
        /// Write file with Special Encoding.
        /// </summary>
        private int WriteFile(string destination, string content, System.Text.Encoding encoding)
        {
            int fileSize = 0;

            string _TempPath = FilePath.GetUNCPath(destination);
            // Creates the parent folder first so that FileStream can create the file in a new
            // location.
            CreateDirIfNotExist(_TempPath);

            byte[] fileBytes = encoding.GetBytes(content);

            if (Path.GetExtension(_TempPath).ToLowerInvariant().Equals(".enc"))
            {
                fileBytes = FileSecure.EncryptFile(fileBytes, _FileKey);
            }

            // FileMode.Create truncates an existing file, so this replaces content rather than
            // adding to it.
            using (FileStream fs = new FileStream(_TempPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                fs.Write(fileBytes, 0, fileBytes.Length);
            }

            fileSize = fileBytes.Length;
            return fileSize;
        }

        /// <summary>
        /// Appends data to a file.
        /// </summary>
        private int AppendFile(string destination, string content, System.Text.Encoding encoding)
        {
            int fileSize = 0;

            string _TempPath = FilePath.GetUNCPath(destination);
            CreateDirIfNotExist(_TempPath);

            // An encrypted file cannot be appended to in place. The whole existing content is
            // decrypted into memory, the new text is added after it, and everything is
            // re-encrypted and rewritten. If the file does not exist yet, the result holds only
            // content.
            if (Path.GetExtension(_TempPath).ToLowerInvariant().Equals(".enc"))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    if (File.Exists(_TempPath))
                    {
                        byte[] oldBytes = FileSecure.DecryptFile(File.ReadAllBytes(_TempPath), _FileKey);
                        ms.Write(oldBytes, 0, oldBytes.Length);
                    }
                    // Disposing sw flushes content into ms and closes it. ms.ToArray still returns
                    // the bytes afterwards.
                    using (StreamWriter sw = new StreamWriter(ms))
                    {
                        sw.Write(content);
                    }
                    byte[] encBytes = FileSecure.EncryptFile(ms.ToArray(), _FileKey);
                    using (FileStream fs = new FileStream(_TempPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    {
                        fs.Write(encBytes, 0, encBytes.Length);
                    }
                }
            }
            else
            {
                // FileMode.Append creates the file when it is absent and otherwise writes after
                // the existing bytes.
                using (StreamWriter sw = new StreamWriter(new FileStream(_TempPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)))
                {
                    sw.Write(content);
                }
            }
            FileMetaInfo fInfo = new FileMetaInfo();
            // The size comes from re-reading the file through GetFileInfo. If that call fails,
            // fileSize stays 0 and Error is set, but the append itself has already happened and
            // the public caller still returns true.
            if (GetFileInfo(destination, out fInfo))
            {
                byte[] fileBytes = fInfo.FileBytes;
                // GetFileInfo returns decrypted bytes for .enc files, so they are encrypted again
                // here to report the size of the encrypted form.
                if (Path.GetExtension(_TempPath).ToLowerInvariant().Equals(".enc"))
                {
                    fileBytes = FileSecure.EncryptFile(fileBytes, _FileKey);
                }
                fileSize = fileBytes.Length;
            }
            return fileSize;
        }

        /// <summary>
        /// This function encrypts a file and stores the encrypted file in the specified output path.
        /// </summary>
        private void EncryptFile(string input, string output)
        {
            FileInfo fi = new FileInfo(input);
            // A missing or hidden input is skipped without error, and the caller cannot tell the
            // difference. An existing output file is replaced.
            if (fi.Exists && (File.GetAttributes(input) & FileAttributes.Hidden) != FileAttributes.Hidden)
            {
                using (FileStream fs = fi.OpenRead())
                {
                    byte[] fileBytes = new byte[fs.Length];
                    fs.Read(fileBytes, 0, fileBytes.Length);
                    byte[] enBytes = FileSecure.EncryptFile(fileBytes, _FileKey);

                    using (FileStream fs2 = new FileStream(output, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    {
                        fs2.Write(enBytes, 0, enBytes.Length);
                    }
                }
            }
        }

        /// <summary>
        /// This function encrypts the folder specified. It also encrypts all the files in the sub-folders recursively.
        /// </summary>
        private void EncryptFolder(string folderName, bool inclSubFolders)
        {
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(folderName);
                // A hidden folder is skipped together with its whole subtree. Files already ending
                // in .enc are left alone; every other file gets a sibling "name.ext.enc" and the
                // original stays.
                if (dirInfo.Exists && (dirInfo.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                {
                    foreach (FileInfo file in dirInfo.GetFiles())
                    {
                        if (!Path.GetExtension(file.FullName).ToLower().Equals(".enc"))
                        {
                            string _tempPath = string.Format("{0}.enc", file.FullName);
                            EncryptFile(file.FullName, _tempPath);
                        }
                    }
                    // Recurses into every subfolder only when inclSubFolders is true; otherwise
                    // only the files directly in this folder are processed.
                    if ((dirInfo.GetDirectories().Length != 0) & inclSubFolders)
                    {
                        DirectoryInfo[] subDirs = dirInfo.GetDirectories();
                        foreach (DirectoryInfo dir in subDirs)
                        {
                            EncryptFolder(dir.FullName.Trim(), inclSubFolders);
                        }
                    }
                }
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// This function decrypts the file that was encrypted with EncryptFile.
        /// </summary>
        private void DecryptFile(string input, string output)
        {
            FileInfo fi = new FileInfo(input);
            // Same skip rule as EncryptFile: a missing or hidden input produces no output and no
            // error, and an existing output is overwritten.
            if (fi.Exists && (File.GetAttributes(input) & FileAttributes.Hidden) != FileAttributes.Hidden)
            {
                using (FileStream fs = fi.OpenRead())
                {
                    byte[] fileBytes = new byte[fs.Length];
                    fs.Read(fileBytes, 0, fileBytes.Length);
                    byte[] decBytes = FileSecure.DecryptFile(fileBytes, _FileKey);

                    using (FileStream fs2 = new FileStream(output, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    {
                        fs2.Write(decBytes, 0, decBytes.Length);
                    }
                }
            }
        }

        /// <summary>
        /// This function decrypts the folder specified. It also decrypts all the files in the sub-folders recursively.
        /// </summary>
        private void DecryptFolder(string folderName, bool inclSubFolders)
        {
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(folderName);
                if (dirInfo.Exists && (dirInfo.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                {
                    foreach (FileInfo file in dirInfo.GetFiles())
                    {
                        if (Path.GetExtension(file.FullName).ToLower().Equals(".enc"))
                        {
                            // Strips the trailing .enc: "C:\d\a.pdf.enc" decrypts to "C:\d\a.pdf",
                            // replacing any file already there. Files without .enc are not
                            // touched.
                            string _tempPath = file.FullName.Trim().Remove(file.FullName.Length - ".enc".Length).Trim();
                            DecryptFile(file.FullName, _tempPath);
                        }
                    }
                    if ((dirInfo.GetDirectories().Length != 0) & inclSubFolders)
                    {
                        DirectoryInfo[] subDirs = dirInfo.GetDirectories();
                        foreach (DirectoryInfo dir in subDirs)
                        {
                            DecryptFolder(dir.FullName.Trim(), inclSubFolders);
                        }
                    }
                }
            }
            catch (Exception ex) { throw ex; }
        }

        #region Impersonation

        /// <summary>
        /// Impersonate user with new credential.
        /// </summary>
        private void ImpersonateIfValid()
        {
            // Does nothing if an impersonation is already active or the user name or password is
            // blank. Nested calls therefore reuse the outer impersonation, and instances without
            // credentials run as the current identity.
            if (_Impersonate == null && (!String.IsNullOrWhiteSpace(_UserName) && !String.IsNullOrWhiteSpace(_Password)))
            {
                try
                {
                    _Impersonate = new Impersonation(_UserName, _Domain, _Password);
                    // A false result becomes an exception that the public caller reports through
                    // Error. _Impersonate is already assigned by then, so the caller's finally
                    // still ends and clears it.
                    if (!_Impersonate.ImpersonateUserWithNewCredential())
                    {
                        throw new Exception("Login to server failed");
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Terminates impersonation.
        /// </summary>
        private void TerminateImpersonation()
        {
            // Clearing _Impersonate lets the next operation impersonate again.
            if (_Impersonate != null)
            {
                _Impersonate.TerminateImpersonation();
                _Impersonate = null;
            }
        }

        #endregion Impersonation

        private void CreateDirIfNotExist(string destination)
        {
            // Takes the parent folder of a file path and creates it along with any missing
            // ancestors.
            string _TempDir = Path.GetDirectoryName(destination);
            if (!Directory.Exists(_TempDir))
            {
                Directory.CreateDirectory(_TempDir);
            }
        }

        /// <summary>
        /// Network connection opened by AccessUNCPath for DropFile's UNC targets. It is released
        /// only by TerminateUNCAccess.
        /// </summary>
        private NetworkAccesser _NetAcc;

        /// <summary>
        /// Checks if the path given exists, if given path has .enc extension, remove and :
        /// return false if does not exist. At this time, "Path" MAY STILL BE changed to use witout extension.
        /// </summary>
        private bool IsPathExist(ref string destination)
        {
            // If destination is missing, its twin is tried instead: "a.txt" becomes "a.txt.enc",
            // and "a.txt.enc" becomes "a.txt". destination keeps the twin even when the twin is
            // also missing, in which case false is returned.
            bool result = true;
            try
            {
                FileInfo fp = new FileInfo(destination);
                if (!fp.Exists)
                {
                    if (Path.GetExtension(destination).ToLowerInvariant().Equals(".enc"))
                    {
                        destination = destination.Remove(destination.Length - ".enc".Length);
                        fp = new FileInfo(destination);
                    }
                    else
                    {
                        destination = string.Format("{0}.enc", destination);
                        fp = new FileInfo(destination);
                    }

                    if (!fp.Exists)
                    {
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        private void AccessUNCPath(string compName)
        {
            if (_NetAcc == null)
            {
                try
                {
                    _NetAcc = NetworkAccesser.Access(compName,
                        string.Format("{0}{1}",
                        string.IsNullOrWhiteSpace(_Domain) ? string.Empty : string.Format(@"{0}\", _Domain),
                        _UserName),
                        _Password
                        );
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        private void TerminateUNCAccess()
        {
            if (_NetAcc != null)
            {
                _NetAcc.Dispose();
                _NetAcc = null;
            }
        }
         
        #endregion Private Methods

        #region Dispose

        public void Dispose()
        {
            // Ends any impersonation and clears the credentials; _NetAcc is not touched here.
            // Afterwards, operations on this instance run under the process identity, because
            // ImpersonateIfValid finds no credentials.
            TerminateImpersonation();

            _Impersonate = null;
            _UserName = string.Empty;
            _Domain = string.Empty;
            _Password = string.Empty;
        }

        #endregion Dispose
    }
}
