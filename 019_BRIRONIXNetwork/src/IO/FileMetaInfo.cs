/*
 * Holds descriptive data about one file as plain read-write properties: the name, the extension,
 * the name without extension, an encryption flag, the size, the raw bytes and the full path. There
 * is no logic or validation, and no property is derived from another.
 */
namespace BRIRONIX.Network.IO
{
    public class FileMetaInfo
    {
        /// <summary>
        /// The strings start empty rather than null, the flag starts false and the size starts at
        /// zero, so an unfilled instance reads as blank values.
        /// </summary>
        private string _FileName = string.Empty;
        private string _FileExt = string.Empty;
        private string _FileNameWithoutExt = string.Empty;
        private bool _IsEncrypted = false;
        /// <summary>
        /// Stored as an int, so the largest size it can hold is int.MaxValue bytes. Nothing keeps
        /// it equal to the length of FileBytes.
        /// </summary>
        private int _FileSize = 0;
        /// <summary>
        /// Stays null until a caller assigns it. The setter stores the reference it is given.
        /// </summary>
        private byte[] _FileBytes = null;
        private string _FullPath = string.Empty;

        public string FileName
        {
            get
            {
                return this._FileName;
            }
            set
            {
                this._FileName = value;
            }
        }

        public string FileExt
        {
            get
            {
                return this._FileExt;
            }
            set
            {
                this._FileExt = value;
            }
        }

        public string FileNameWithoutExt
        {
            get
            {
                return this._FileNameWithoutExt;
            }
            set
            {
                this._FileNameWithoutExt = value;
            }
        }

        public bool IsEncrypted
        {
            get
            {
                return this._IsEncrypted;
            }
            set
            {
                this._IsEncrypted = value;
            }
        }

        public int FileSize
        {
            get
            {
                return this._FileSize;
            }
            set
            {
                this._FileSize = value;
            }
        }

        public byte[] FileBytes
        {
            get
            {
                return this._FileBytes;
            }
            set
            {
                this._FileBytes = value;
            }
        }

        public string FullPath
        {
            get
            {
                return this._FullPath;
            }
            set
            {
                this._FullPath = value;
            }
        }
    }
}
