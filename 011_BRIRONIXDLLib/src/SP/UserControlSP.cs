/*
 * Supplies, through static get-only properties, procedure names and @x-prefixed parameter names
 * for user and domain configuration, purge jobs, documents and folders, storage, personal folders,
 * and the agent and domain custom channel lists. Most classes pair one SP_Name with one
 * procedure's parameters. SP_fxsp_Purge_Profile instead carries three procedure names over one
 * shared parameter list. Nothing is stored or computed: each property returns a fixed literal.
 * Several identifiers reappear as the same string across the create, update, move and remove
 * classes, so a spelling change in one must be repeated in the others.
 */
using System;

namespace BRIRONIX.DL.Lib.SP
{
    #region Cfg
    public static class SP_fxsp_User_Cfg_upd
    {
        public static String SP_Name { get { return "fxsp_User_Cfg_upd"; } }
        public static String pUserID { get { return "@xUserID"; } }
        public static String pConfigID { get { return "@xConfigID"; } }
        public static String pValue { get { return "@xValue"; } }
        public static String pIsSet { get { return "@xIsSet"; } }
    }
    public static class SP_fxsp_Domain_Cfg_upd
    {
        public static String SP_Name { get { return "fxsp_Domain_Cfg_upd"; } }
        public static String pDomainID { get { return "@xDomainID"; } }
        public static String pConfigID { get { return "@xConfigID"; } }
        public static String pValue { get { return "@xValue"; } }
        public static String pIsSet { get { return "@xIsSet"; } }
    }
    public static class SP_fxsp_Domain_InclUser_Cfg_upd
    {
        public static String SP_Name { get { return "fxsp_Domain_InclUser_Cfg_upd"; } }
        public static String pDomainID { get { return "@xDomainID"; } }
        public static String pConfigID { get { return "@xConfigID"; } }
        public static String pValue { get { return "@xValue"; } }
        public static String pIncludeSubDomain { get { return "@xIncludeSubDomain"; } }
        public static String pResultID { get { return "@xResultID"; } }
    }
    #endregion
    #region Purge

    /// <summary>
    /// Carries three procedure names, SP_Create, SP_Update and SP_Update_InclChild, instead of a
    /// single SP_Name property. All three share the parameter properties below. The class does not
    /// tie any parameter to a particular one of the three names, so a caller chooses both the name
    /// and the parameters to send.
    /// </summary>
    public static class SP_fxsp_Purge_Profile
    {
        public static String SP_Create { get { return "fxsp_Purge_Profile_cr"; } }
        public static String SP_Update { get { return "fxsp_Purge_Profile_upd"; } }
        public static String SP_Update_InclChild { get { return "fxsp_Purge_Profile_InclChild_upd"; } }

        public static String pPurgeID { get { return "@xPurgeID"; } }
        public static String pDomainID { get { return "@xDomainID"; } }
        public static String pPurgeType { get { return "@xPurgeType"; } }
        public static String pPurgeTime { get { return "@xPurgeTime"; } }
        public static String pPurgeDay { get { return "@xPurgeDay"; } }
        public static String pIsActive { get { return "@xIsActive"; } }
        public static String pPurgeDownloadOption { get { return "@xPurgeDownloadOption"; } }
        public static String pResultID { get { return "@xResultID"; } }

    }
    public static class SP_fxsp_Purge_exe
    {
        public static String SP_Name { get { return "fxsp_Purge_exe"; } }
        public static String pSigCode { get { return "@xSigCode"; } }
        public static String pIsDebug { get { return "@xIsDebug"; } }
        public static String pResultID { get { return "@xResultID"; } }


    } 
    public static class SP_fxsp_Purge_exe_byMsg
    {
        public static String SP_Name { get { return "fxsp_Purge_exe_byMsg"; } }
        public static String pUserID { get { return "@xUserID"; } }
        public static String pUserMsgID { get { return "@xUserMsgID"; } }
        public static String pMessageID { get { return "@xMessageID"; } }
        public static String pSigCode { get { return "@xSigCode"; } }
        public static String pForDelPermanent { get { return "@xForDelPermanent"; } }
        public static String pIsDebug { get { return "@xIsDebug"; } }
        public static String pResultID { get { return "@xResultID"; } }
    } 
    public static class SP_fxsp_Purge_ActionTrails
    {
        public static String SP_Name { get { return "fxsp_Purge_ActionTrails"; } }
        public static String pDays { get { return "@xDays"; } }
        public static String pResultID { get { return "@xResultID"; } }
        public static String pContinue { get { return "@xContinue"; } }
    }
    public static class SP_fxsp_Purge_ErrorLogs
    {
        public static String SP_Name { get { return "fxsp_Purge_ErrorLogs"; } }
        public static String pResultID { get { return "@xResultID"; } }
        public static String pContinue { get { return "@xContinue"; } }
    }
    #endregion
    #region Doc
    public static class SP_fxsp_Doc_cr
    {
        public static String SP_Name { get { return "fxsp_Doc_cr"; } }
        public static String pDocumentID { get { return "@xDocumentID"; } }
        public static String pUserID { get { return "@xUserID"; } }
        public static String pDocFolderID { get { return "@xDocFolderID"; } }
        public static String pDocTypeID { get { return "@xDocTypeID"; } }
        public static String pDocName { get { return "@xDocName"; } }
        public static String pDocFileExt { get { return "@xDocFileExt"; } }
        public static String pUploadPath { get { return "@xUploadPath"; } }
        public static String pIsMerge { get { return "@xIsMerge"; } }
        public static String pDesc { get { return "@xDesc"; } }
        public static String pVisibilityID { get { return "@xVisibilityID"; } }
        public static String pSizeBytes { get { return "@xSizeBytes"; } }
        public static String pStorageID { get { return "@xStorageID"; } }
        public static String pIsDomainDoc { get { return "@xIsDomainDoc"; } }
        // output
        public static String pResultID { get { return "@xResultID"; } }
    }
    /// <summary>
    /// Names only the document identifier, name, folder, visibility, description and size. The
    /// user, type, file extension, upload path, storage and the merge and domain flags of
    /// SP_fxsp_Doc_cr do not appear.
    /// </summary>
    public static class SP_fxsp_Doc_upd
    {
        public static String SP_Name { get { return "fxsp_Doc_upd"; } }
        public static String pDocumentID { get { return "@xDocumentID"; } }
        public static String pDocName { get { return "@xDocName"; } }
        public static String pDocFolderID { get { return "@xDocFolderID"; } }
        public static String pVisibilityID { get { return "@xVisibilityID"; } }
        public static String pDesc { get { return "@xDesc"; } }
        public static String pSizeBytes { get { return "@xSizeBytes"; } }
        // output
        public static String pResultID { get { return "@xResultID"; } }
    } 
    public static class SP_fxsp_Doc_rmv
    {
        public static String SP_Name { get { return "fxsp_Doc_rmv"; } }
        // input
        public static String pDocumentID { get { return "@xDocumentID"; } }
        // output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Doc_Folder_cr
    {
        public static String SP_Name { get { return "fxsp_Doc_Folder_cr"; } }
        public static String pUserID { get { return "@xUserID"; } }
        public static String pDocFolderName { get { return "@xDocFolderName"; } }
        public static String pIsDomainFolder { get { return "@xIsDomainFolder"; } }
        public static String pVisibilityID { get { return "@xVisibilityID"; } }
        // output
        public static String pDocFolderID { get { return "@xDocFolderID"; } }
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Doc_Folder_upd
    {
        public static String SP_Name { get { return "fxsp_Doc_Folder_upd"; } }
        public static String pUserID { get { return "@xUserID"; } }
        public static String pDocFolderID { get { return "@xDocFolderID"; } }
        public static String pVisibility { get { return "@xVisibilityID"; } }
        public static String pDocFolderName { get { return "@xDocFolderName"; } }
        // output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Doc_Folder_rmv
    {
        // input
        public static String SP_Name { get { return "fxsp_Doc_Folder_rmv"; } }
        public static String pDocFolderID { get { return "@xDocFolderID"; } }
        // output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Storage_cr
    {
        public static String SP_Name { get { return "fxsp_Storage_cr"; } }
        public static String pName { get { return "@xName"; } }
        public static String pLabel { get { return "@xLabel"; } }
        public static String pAddrRootPath { get { return "@xAddrRootPath"; } }
        public static String pAddrMaskPath { get { return "@xAddrMaskPath"; } }
        public static String pDesc { get { return "@xDesc"; } }
        public static String pLoginName { get { return "@xLoginName"; } }
        public static String pLoginPwd { get { return "@xLoginPwd"; } }
        public static String pIsEncrypted { get { return "@xIsEncrypted"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Storage_upd
    {
        public static String SP_Name { get { return "fxsp_Storage_upd"; } }
        public static String pStorageID { get { return "@xStorageID"; } }
        public static String pName { get { return "@xName"; } }
        public static String pLabel { get { return "@xLabel"; } }
        public static String pAddrRootPath { get { return "@xAddrRootPath"; } }
        public static String pAddrMaskPath { get { return "@xAddrMaskPath"; } }
        public static String pDesc { get { return "@xDesc"; } }
        public static String pLoginName { get { return "@xLoginName"; } }
        public static String pLoginPwd { get { return "@xLoginPwd"; } }
        public static String pIsEncrypted { get { return "@xIsEncrypted"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Storage_rmv
    {
        public static String SP_Name { get { return "fxsp_Storage_rmv"; } }
        public static String pStorageID { get { return "@xStorageID"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    #endregion
    #region Personal Doc Folder
    public static class SP_fxsp_PFolder_cr
    {
        public static String SP_Name { get { return "fxsp_PFolder_cr"; } }
        public static String pUserID { get { return "@xUserID"; } }
        public static String pNewFolderName { get { return "@xNewFolderName"; } }
        public static String pNewParentFolderID { get { return "@xNewParentFolderID"; } }
        // Output
        public static String pNewFolderID { get { return "@xNewFolderID"; } }
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_PFolder_rnm
    {
        public static String SP_Name { get { return "fxsp_PFolder_rnm"; } }
        public static String pUserID { get { return "@xUserID"; } }
        public static String pFolderID { get { return "@xFolderID"; } }
        public static String pNewFolderName { get { return "@xNewFolderName"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_PFolder_rmv
    {
        public static String SP_Name { get { return "fxsp_PFolder_rmv"; } }
        public static String pUserID { get { return "@xUserID"; } }
        public static String pFolderID { get { return "@xFolderID"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    #endregion
    #region Custom Requester Channel
    public static class SP_fxsp_Agent_Channel_Cust_cr
    {
        public static String SP_Name { get { return "fxsp_Agent_Channel_Cust_cr"; } }
        public static String pAgentID { get { return "@xAgentID"; } }
        public static String pDialString { get { return "@xDialString"; } }
        public static String pReplaceWith { get { return "@xReplaceWith"; } }
        public static String pIsActive { get { return "@xIsActive"; } }
        public static String pAppendWith { get { return "@xAppendWith"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    /// <summary>
    /// Uses the suffix _del where the domain list's counterpart uses _rmv. The procedure string
    /// must be kept exactly as written.
    /// </summary>
    public static class SP_fxsp_Agent_Channel_Cust_del
    {
        public static String SP_Name { get { return "fxsp_Agent_Channel_Cust_del"; } }
        public static String pCustomID { get { return "@xCustomID"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Agent_Channel_Cust_Move
    {
        public static String SP_Name { get { return "fxsp_Agent_Channel_Cust_Move"; } }
        public static String pCustomID { get { return "@xCustomID"; } }
        public static String pInputSeq { get { return "@xInputSeq"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Agent_Channel_Cust_upd
    {
        public static String SP_Name { get { return "fxsp_Agent_Channel_Cust_upd"; } }
        public static String pCustomID { get { return "@xCustomID"; } }
        public static String pIsActive { get { return "@xIsActive"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Agent_Channel_Cust_Swap
    {
        public static String SP_Name { get { return "fxsp_Agent_Channel_Cust_Swap"; } }
        public static String pCustomID1 { get { return "@xCustomID1"; } }
        public static String pMoveCmd { get { return "@xMoveCmd"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    #endregion
    #region Domain Requester Channel
    public static class SP_fxsp_Domain_CustR_cr
    {
        //input
        public static String SP_Name { get { return "fxsp_Domain_CustR_cr"; } }
        public static String pDomainID { get { return "@xDomainID"; } }
        public static String pDialString { get { return "@xDialString"; } }
        public static String pReplaceWith { get { return "@xReplaceWith"; } }
        public static String pAppendWith { get { return "@xAppendWith"; } }
        public static String pIsActive { get { return "@xIsActive"; } }
        // Output
        public static String pCustomID { get { return "@xCustomID"; } }
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Domain_CustR_get
    {
        //input
        public static String SP_Name { get { return "fxsp_Domain_CustR_get"; } }
        public static String pDomainID { get { return "@xDomainID"; } }
    }
    public static class SP_fxsp_Domain_CustR_Move
    {
        //input
        public static String SP_Name { get { return "fxsp_Domain_CustR_Move"; } }
        public static String pCustomID { get { return "@xCustomID"; } }
        public static String pInputSeq { get { return "@xInputSeq"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Domain_CustR_rmv
    {
        //input
        public static String SP_Name { get { return "fxsp_Domain_CustR_rmv"; } }
        public static String pCustomID { get { return "@xCustomID"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Domain_CustR_swap
    {
        // Input        
        public static String SP_Name { get { return "fxsp_Domain_CustR_swap"; } }
        public static String pCustomID1 { get { return "@xCustomID1"; } }
        public static String pMoveCmd { get { return "@xMoveCmd"; } }
        // Output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Domain_CustR_upd
    {
        //input
        public static String SP_Name { get { return "fxsp_Domain_CustR_upd"; } }
        public static String pCustomID { get { return "@xCustomID"; } }
        public static String pIsActive { get { return "@xIsActive"; } }
    }
    #endregion
}
