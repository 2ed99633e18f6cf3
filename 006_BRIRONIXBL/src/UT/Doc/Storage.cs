using BRIRONIX.BL.UT.Parser;
using BRIRONIX.Entity.Doc;

namespace BRIRONIX.BL.UT.Doc
{
    /// <summary>
    /// A file in a document store. FilePath is the path as given; the "WithDocStore" forms put
    /// the store's root folder and IncludeFolder in front of it. The "Extended" forms add the
    /// store's login and whether the file is kept encrypted, as ExtPathParser reads them.
    /// </summary>
    public class Storage
    {
        #region Property

        public DocStore DocStorage
        {
            get { return _DocStorage; }
        }

        /// <summary>
        /// A sub folder of the store's root, e.g. the message ID.
        /// </summary>
        public string IncludeFolder
        {
            get { return _IncludeFolder; }
            set { _IncludeFolder = value ?? string.Empty; }
        }

        public string FilePath
        {
            get { return _Path; }
            set { _Path = value == null ? string.Empty : value.Trim(); }
        }

        public string FilePathWithDocStore
        {
            get { return Join(FolderPathWithDocStore, _Path); }
        }

        public string ExtendedFilePath
        {
            get { return Extend(FilePath); }
        }

        public string ExtendedFilePathWithDocStore
        {
            get { return Extend(FilePathWithDocStore); }
        }

        public string ExtendedFolderPath
        {
            get { return Extend(FolderPathWithDocStore); }
        }

        #endregion

        #region Field

        private DocStore _DocStorage;
        private string _Path = string.Empty;
        private string _IncludeFolder = string.Empty;
        private bool _Encrypt;

        #endregion

        #region Constructor

        /// <param name="encrypt">the file is kept encrypted when its store encrypts</param>
        public Storage(DocStore docStore, string path, bool encrypt)
        {
            _DocStorage = docStore;
            _Path = path == null ? string.Empty : path.Trim();
            _Encrypt = encrypt;
        }

        #endregion

        #region Private Method

        private string FolderPathWithDocStore
        {
            get { return Join(_DocStorage == null ? string.Empty : _DocStorage.FolderPath, _IncludeFolder); }
        }

        private string Extend(string path)
        {
            if (_DocStorage == null)
            {
                return path;
            }
            string sep = ExtPathParser.Separator.ToString();
            return string.Join(sep, path, _DocStorage.LoginName, _DocStorage.LoginPwd,
                (_Encrypt && _DocStorage.IsEncrypted) ? "1" : "0");
        }

        private static string Join(string folder, string name)
        {
            folder = folder == null ? string.Empty : folder.Trim();
            name = name == null ? string.Empty : name.Trim();
            if (folder.Length == 0)
            {
                return name;
            }
            if (name.Length == 0)
            {
                return folder;
            }
            return (folder.EndsWith("\\") || folder.EndsWith("/")) ? folder + name : string.Format(@"{0}\{1}", folder, name);
        }

        #endregion
    }
}
