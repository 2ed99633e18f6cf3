/*
 * Reads documents, folders, storage records and paged grid tables from the database for the
 * business layer, using one connection string supplied at construction. Nearly every method
 * follows the same path: it builds a DataParameterCollection of typed input parameters, passes a
 * named query from Sql_Document, Sql_Folder or Sql_Storage and the connection string to a DbUtil
 * retrieval helper, and returns that helper's result unchanged. On failure, each of these methods
 * logs through LoggerManager under the error group for that query's area (Document, FileFolder or
 * Storage) and then rethrows, so callers still see the exception. The two grid methods instead
 * pack their filters into a NameValueCollection and hand paging and sorting to
 * Retrieval.GetGridTable. The connection string is the only state shared between calls.
 */
using BRIRONIX.BL.IF.Data;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.Query;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Log;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;

namespace BRIRONIX.BL.Data
{
    public class DocRetrieval : IDocRetrieval
    {
        /// <summary>
        /// Every query runs against this connection string. It is also passed to
        /// LoggerManager.LogError, so errors are logged against the same connection. It is only
        /// assigned in the constructor.
        /// </summary>
        DbConnectionString _ConnStr;
        public DocRetrieval(DbConnectionString connStr)
        {
            _ConnStr = connStr;
        }

        /// <summary>
        /// Binds documentID as an Int64 under pParam. The null initializer never reaches the
        /// return: either RetrieveObject's result replaces it or the catch rethrows.
        /// </summary>
        public Document GetDocByID(long documentID)
        {
            Document document = null;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, documentID, DbType.Int64));

                document = DbUtil.RetrieveObject<Document>(Sql_Document.Sql_Get_Document_ByID, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Error);
                // Rethrows after logging, so a failure reaches the caller as an exception and
                // never as a null or empty result.
                throw ex;
            }

            return document;
        }
        /// <summary>
        /// Binds the name as a String parameter with a declared size of 150, the same size used for
        /// the name parameters in GetDocByNameUser and GetPFolderByUser.
        /// </summary>
        public Document GetDocByName(String documentName)
        {
            Document document = null;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, documentName, DbType.String, 150));

                document = DbUtil.RetrieveObject<Document>(Sql_Document.Sql_Get_Document_ByName, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Error);
                throw ex;
            }

            return document;
        }
        /// <summary>
        /// The empty list created here is always replaced by RetrieveObjectList's result or
        /// abandoned by the rethrow. Whether a folder with no documents yields an empty list
        /// therefore depends on that helper, not on this initializer.
        /// </summary>
        public List<Document> GetDocListByFolder(int folderID)
        {
            List<Document> docList = new List<Document>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, folderID, DbType.Int32));

                docList = DbUtil.RetrieveObjectList<Document>(Sql_Document.Sql_Get_DocumentList_ByFolder, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Error);
                throw ex;
            }

            return docList;
        }
        /// <summary>
        /// Same shape as GetDocListByFolder, but it filters by an Int64 user ID and uses the
        /// shared-document query.
        /// </summary>
        public List<Document> GetSharedDocList(long userID)
        {
            List<Document> docList = new List<Document>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                docList = DbUtil.RetrieveObjectList<Document>(Sql_Document.Sql_Get_SharedDocumentList, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Error);
                throw ex;
            }

            return docList;
        }
        /// <summary>
        /// Returns whatever NameValueCollection RetrieveInColl builds from the query's result. The
        /// names inside it come from that query, not from this method.
        /// </summary>
        public NameValueCollection GetTotalUploadSizeByUser(long userID)
        {
            NameValueCollection totalUploadSize = new NameValueCollection();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                totalUploadSize = DbUtil.RetrieveInColl(Sql_Document.Sql_Get_TotalUploadSize_ByUser, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Error);
                throw ex;
            }

            return totalUploadSize;
        }
        /// <summary>
        /// Uses the same Document type and Int32 folder parameter as GetDocListByFolder. Only the
        /// query differs, so both lists have the same shape.
        /// </summary>
        public List<Document> GetImageListByFolder(int folderID)
        {
            List<Document> imgList = new List<Document>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, folderID, DbType.Int32));

                imgList = DbUtil.RetrieveObjectList<Document>(Sql_Document.Sql_Get_ImageList_ByFolder, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Error);
                throw ex;
            }

            return imgList;
        }
        public List<Document> GetSharedImageList(long userID)
        {
            List<Document> imgList = new List<Document>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                imgList = DbUtil.RetrieveObjectList<Document>(Sql_Document.Sql_Get_SharedImageList, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Error);
                throw ex;
            }

            return imgList;
        }

        /// <summary>
        /// Has no try/catch of its own. Instead, ErrorGroup.Document is handed to GetGridTable, and
        /// any exception from it propagates without being logged here.
        /// </summary>
        public DataTable GetUserDocGrid(int pageNum, int pageSize, string orderByField, string orderByType, int folderID,
                                        string searchField, out int itemCount)
        {
            // The C# compiler requires an out parameter to be assigned; the count actually
            // returned is the one GetGridTable writes through its own out argument.
            itemCount = 0;

            NameValueCollection xArgs = new NameValueCollection();

            // NameValueCollection holds only strings, so the folder ID is converted. For example,
            // folder 42 is passed as "42" under xFolderID.
            xArgs.Add("xFolderID", folderID.ToString());
            xArgs.Add("xSearchField", searchField);

            // Paging and ordering arguments pass through untouched. GetGridType.DocList selects
            // which grid GetGridTable builds from them and the xArgs filters.
            return Retrieval.GetGridTable(GetGridType.DocList, ErrorGroup.Document, pageNum, pageSize, orderByField, orderByType, xArgs, out itemCount, null, _ConnStr);
        }

        /// <summary>
        /// Mirrors GetUserDocGrid but filters by user instead of folder. It selects
        /// GetGridType.DocSharedList and passes the user ID under xUserID.
        /// </summary>
        public DataTable GetSharedDocGrid(int pageNum, int pageSize, string orderByField, string orderByType, long userID,
                                        string searchField, out int itemCount)
        {
            itemCount = 0;

            NameValueCollection xArgs = new NameValueCollection();

            xArgs.Add("xUserID", userID.ToString());
            xArgs.Add("xSearchField", searchField);

            return Retrieval.GetGridTable(GetGridType.DocSharedList, ErrorGroup.Document, pageNum, pageSize, orderByField, orderByType, xArgs, out itemCount, null, _ConnStr);
        }

        /// <summary>
        /// The name is bound as pParam and the user ID as pParam1. For example, ("a.pdf", 9) binds
        /// pParam = "a.pdf" and pParam1 = 9 for Sql_Get_SDKDoc_ByNameUser.
        /// </summary>
        public Document GetDocByNameUser(String documentName, long userID)
        {
            Document document = null;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, documentName, DbType.String, 150));
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam1, userID, DbType.Int64));

                document = DbUtil.RetrieveObject<Document>(Sql_Document.Sql_Get_SDKDoc_ByNameUser, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Error);
                throw ex;
            }

            return document;
        }
        /// <summary>
        /// The parameter order is the reverse of GetDocByNameUser: here the user ID is pParam and
        /// the folder name is pParam1. Swapping the Add calls would hand the query the wrong
        /// values. Failures are logged under FileFolder rather than Document.
        /// </summary>
        public Folder GetPFolderByUser(long userID, string folderName)
        {
            Folder folder = null;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam1, folderName, DbType.String, 150));

                folder = DbUtil.RetrieveObject<Folder>(Sql_Folder.Sql_Get_PFolder_ByUser, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FileFolder, ErrorLevel.Error);
                throw ex;
            }

            return folder;
        }
        /// <summary>
        /// Returns typed Folder objects for the user via RetrieveObjectList. GetDocFolderListByUser
        /// below uses the same Int64 user parameter but a different query.
        /// </summary>
        public List<Folder> GetPFolderListByUser(long userID)
        {
            List<Folder> topFolderList = new List<Folder>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                topFolderList = DbUtil.RetrieveObjectList<Folder>(Sql_Folder.Sql_Get_PFolderList_ByUser, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FileFolder, ErrorLevel.Error);
                throw ex;
            }
            return topFolderList;
        }

        /// <summary>
        /// Returns a raw DataTable from RetrieveDt instead of mapped Folder objects, so callers
        /// read its columns directly.
        /// </summary>
        public DataTable GetDocFolderListByUser(long userID)
        {
            DataTable topFolderDt = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                topFolderDt = DbUtil.RetrieveDt(Sql_Folder.Sql_Get_DocFolderList_ByUser, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FileFolder, ErrorLevel.Error);
                throw ex;
            }
            return topFolderDt;
        }

        /// <summary>
        /// Typed-list counterpart to GetDmnDocFolderDtByDomain, but keyed by user rather than by
        /// domain.
        /// </summary>
        public List<Folder> GetDmnDocFolderListByUser(long userID)
        {
            List<Folder> dmnDocFolderList = new List<Folder>();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                dmnDocFolderList = DbUtil.RetrieveObjectList<Folder>(Sql_Folder.Sql_Get_DmnDocFolderList_ByUser, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FileFolder, ErrorLevel.Error);
                throw ex;
            }
            return dmnDocFolderList;
        }
        /// <summary>
        /// Takes an Int64 domain ID and returns a DataTable through RetrieveDt. The local variable
        /// is named as a list but holds a table.
        /// </summary>
        public DataTable GetDmnDocFolderDtByDomain(long domainID)
        {
            DataTable dmnDocFolderList = new DataTable();
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                dmnDocFolderList = DbUtil.RetrieveDt(Sql_Folder.Sql_Get_DmnDocFolderList_ByDmn, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FileFolder, ErrorLevel.Error);
                throw ex;
            }
            return dmnDocFolderList;
        }
        /// <summary>
        /// Looks up a single folder by an Int32 ID, which matches the folder ID width used by the
        /// document-list methods above.
        /// </summary>
        public Folder GetDmnDocFolder(int folderID)
        {
            Folder folder = null;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, folderID, DbType.Int32));

                folder = DbUtil.RetrieveObject<Folder>(Sql_Folder.Sql_Get_DmnDocFolder, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FileFolder, ErrorLevel.Error);
                throw ex;
            }

            return folder;
        }


        /// <summary>
        /// The storage ID is bound as Int32. Errors from the storage queries are grouped under
        /// ErrorGroup.Storage.
        /// </summary>
        public DocStore GetDocStoreByID(int storageID)
        {
            DocStore docStorage = null;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, storageID, DbType.Int32));

                docStorage = DbUtil.RetrieveObject<DocStore>(Sql_Storage.Sql_Get_Storage_ByID, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Storage, ErrorLevel.Error);
                throw ex;
            }
            return docStorage;
        }
        public DataTable GetDocStoreDt()
        {
            DataTable docStorageDt = new DataTable();
            try
            {
                // The collection stays empty because Sql_Get_StorageList receives no inputs;
                // RetrieveDt still takes a collection argument.
                DataParameterCollection dpc = new DataParameterCollection();

                docStorageDt = DbUtil.RetrieveDt(Sql_Storage.Sql_Get_StorageList, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Storage, ErrorLevel.Error);
                throw ex;
            }
            return docStorageDt;
        }

        /// <summary>
        /// Binds three parameters in numbered order: the user ID as Int64 under pParam, configID as
        /// a String with size 50 under pParam1, and sourceID as Int64 under pParam2. For example,
        /// (7, "c1", 3) binds 7, "c1" and 3. The Add order must stay aligned with the pParam,
        /// pParam1 and pParam2 names.
        /// </summary>
        public DocStore GetDocStore(long userID, string configID, long sourceID)
        {
            DocStore docStorage = null;
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam1, configID, DbType.String, 50));
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam2, sourceID, DbType.Int64));

                docStorage = DbUtil.RetrieveObject<DocStore>(Sql_Storage.Sql_Get_Storage, dpc, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Storage, ErrorLevel.Error);
                throw ex;
            }
            return docStorage;
        }
    }
}
