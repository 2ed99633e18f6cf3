/*
 * Declares two sets of folder operations, one for document folders and one for personal folders,
 * both built on the Folder type.
 */
using BRIRONIX.Entity.Doc;

namespace BRIRONIX.BL.IF.Doc {
    /// <summary>
    /// This interface defines all methods for folder manipulations.
    /// </summary>
    public interface IFolderBL {
        #region Document
        int CreateDocument(Folder obj);
        void UpdateDocument(Folder obj);
        void DeleteDocument(int folderID);
        #endregion //Document

        #region Personal
        int CreatePersonal(Folder obj);
        void RenamePersonal(Folder obj);
        /// <summary>
        /// Takes the whole Folder, whereas DeleteDocument takes only an int folder ID.
        /// </summary>
        void DeletePersonal(Folder obj);
        #endregion //Personal
    }
}
