/*
 * Reads documents, images, folders and document stores. Documents are found by id, by name, by
 * name for a user, by folder, or as shared with a user, and images have matching folder and shared
 * lookups. Personal folders and domain document folders have separate methods. The two grid
 * methods page and sort, and return the total count through out itemCount.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dapper;

using BRIRONIX.Entity;
using BRIRONIX.Entity.Doc;
using BRIRONIX.DL;
using BRIRONIX.Entity.Cfg;
using System.Collections.Specialized;

namespace BRIRONIX.BL.IF.Data
{
    public interface IDocRetrieval
    {
        Document GetDocByID(long documentID);
        Document GetDocByName(string documentName);

        List<Document> GetDocListByFolder(int folderID);
        List<Document> GetSharedDocList(long userID);
        /// <summary>
        /// Returns a NameValueCollection, so the result comes back as named string entries, not a
        /// single number.
        /// </summary>
        NameValueCollection GetTotalUploadSizeByUser(long userID);

        List<Document> GetImageListByFolder(int folderID);
        List<Document> GetSharedImageList(long userID);

        /// <summary>
        /// The paging and sort arguments come first and the folder and search filters after them,
        /// which is the reverse of the address-book grid methods.
        /// </summary>
        DataTable GetUserDocGrid(int pageNum, int pageSize, string orderByField, string orderByType, int folderID, string searchField, out int itemCount);
        DataTable GetSharedDocGrid(int pageNum, int pageSize, string orderByField, string orderByType, long userID, string searchField, out int itemCount);

        Document GetDocByNameUser(string documentName, long userID);

        Folder GetPFolderByUser(long userID, string folderName);
        List<Folder> GetPFolderListByUser(long userID);
        DataTable GetDocFolderListByUser(long userID);
        
        List<Folder> GetDmnDocFolderListByUser(long userID);
        DataTable GetDmnDocFolderDtByDomain(long domainID);
        Folder GetDmnDocFolder(int folderID);

        DocStore GetDocStoreByID(int storageID);
        DataTable GetDocStoreDt();
        /// <summary>
        /// Mixes long and Int64, which are the same type in C#.
        /// </summary>
        DocStore GetDocStore(long userID, string configID, Int64 sourceID);
    }
}
