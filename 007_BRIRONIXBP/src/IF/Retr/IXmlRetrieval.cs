using System.Collections.Generic;

using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Log;
using BRIRONIX.Entity.Uti;

namespace BRIRONIX.BP.IF.Retr
{
    public interface IXmlRetrieval
    {
        #region Parameters

        /// <summary>
        /// Write-only parameters: callers cannot read them back. The parameterless methods below
        /// depend on them, so set the ones a method needs before each call.
        /// </summary>
        long ID { set; }
        int DelgProfileID { set; }
        bool SetChildLoadOnDemand { set; }

        #endregion

        #region Retrieval without Parameters

        #region ITF Admin2 - Domain Server
        // ***Common parameters: string id, bool setChildLoadOnDemand

        string GetMsgFolders();
        string GetAddrBooks();
        string GetDocFolders();
        string GetDomainList();


        #endregion

        /// <summary>
        /// Like the methods above, returns its result as a string rather than as TvNode nodes.
        /// </summary>
        string GetXsactList();

        #endregion

        #region Joint BP parameters

        List<TvNode> GetDelgMsgFolders();     // 3 params:  delgProfileID, userID, setChildLoadOnDemand
        List<TvNode> GetDomainAddrBook();     // 2 params:  id, setChildLoadOnDemand
        List<TvNode> GetExchAddrBook();       // 2 params:  userID, setChildLoadOnDemand
        List<TvNode> GetXmitList();           // 2 params:  id,bool setChildLoadOnDemand
        List<TvNode> GetNotifyList();         // 2 params:  id,bool setChildLoadOnDemand
        List<TvNode> GetDocumentList(
            int folderID);        // 3 params: id, bool setChildLoadOnDemand, folderID
        List<TvNode> GetDomainDocFolderList(); // 2 params:id, setChildLoadOnDemand

        #endregion
    }
}
