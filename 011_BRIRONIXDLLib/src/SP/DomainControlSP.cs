/*
 * Supplies, through static get-only properties, procedure names and @x-prefixed parameter names
 * for the domain external-auth profile, the sync record and the BLP, BLS and BLE groups. Each
 * static class pairs one SP_Name with the parameter names of that procedure. The classes hold no
 * state and need no call order. Identifiers repeat across classes as identical strings. The value
 * a _cr class lists under its output comment, such as @xBLpID or @xSyncRecordID, appears again
 * among the parameters of the matching _upd, _rmv or child classes, so the names must stay in
 * step.
 */
using System;

namespace BRIRONIX.DL.Lib.SP
{
    #region External Auth
    public static class SP_fxsp_Domain_ExtAuth_Profile_cr
    {
        public static String SP_Name   { get { return "fxsp_Domain_ExtAuth_Profile_cr"; } }
        /// <summary>
        /// Unlike the sync-record and BLP _cr classes, this class has no output comment and names
        /// no new identifier. pDomainID is the only ID parameter it lists, in the same way as the
        /// _upd class.
        /// </summary>
        public static String pDomainID                 { get { return "@xDomainID";                 } }
        public static String pIsExtAuthOn              { get { return "@xIsExtAuthOn";              } }
        public static String pExtAuthServer            { get { return "@xExtAuthServer";            } }
        public static String pExtAuthDomain            { get { return "@xExtAuthDomain";            } }
        public static String pExtAuthUserName          { get { return "@xExtAuthUserName";          } }
        public static String pExtAuthPwd               { get { return "@xExtAuthPwd";               } }
        public static String pExtAuthType              { get { return "@xExtAuthType";              } }
        public static String pExtAuthProvider          { get { return "@xExtAuthProvider";          } }
        public static String pExtAuthOrgUnit           { get { return "@xExtAuthOrgUnit";           } }
        public static String pExtAuthSecGroup          { get { return "@xExtAuthSecGroup";          } }
        public static String pExtAuthFilter            { get { return "@xExtAuthFilter";            } }
        public static String pSyncMode                 { get { return "@xSyncMode";                 } }
        public static String pSyncType                 { get { return "@xSyncType";                 } }
        public static String pIsAutoSyncActive         { get { return "@xIsAutoSyncActive";         } }
        public static String pIsIncludeSubDomain       { get { return "@xIsIncludeSubDomain";       } }
        public static String pDefaultUserPwd           { get { return "@xDefaultUserPwd";           } }
        public static String pDefaultPreferAddrTypeID  { get { return "@xDefaultPreferAddrTypeID";  } }
        public static String pIntervalType             { get { return "@xIntervalType";             } }
        public static String pIntervalValue            { get { return "@xIntervalValue";            } }
        public static String pAutoSyncNextDate         { get { return "@xAutoSyncNextDate";         } }
        public static String pCustomAttr               { get { return "@xCustomAttr";               } }  
        public static String pPriority                 { get { return "@xPriority";                 } }
        public static String pPrefixAppend             { get { return "@xPrefixAppend";             } }
        public static String pMaxLength                { get { return "@xMaxLength";                } }
        public static String pNewUserIBRHandle         { get { return "@xNewUserIBRHandle";         } }
        public static String pExistUserIBRHandle       { get { return "@xExistUserIBRHandle";       } }
        public static String pDelUserHandle            { get { return "@xDelUserHandle";            } }
        public static String pDelDomainHandle          { get { return "@xDelDomainHandle";          } }
        public static String pUserNameFormat           { get { return "@xUserNameFormat";           } }
        public static String pExchangeServer           { get { return "@xExchangeServer";           } }
        public static String pExchangeVersion          { get { return "@xExchangeVersion";          } }
        public static String pFbaEnable                { get { return "@xFbaEnable";                } }
        /// <summary>
        /// pResultID appears in every class in this file except
        /// SP_fxsp_Domain_AutoSync_Profile_get.
        /// </summary>
        public static String pResultID                 { get { return "@xResultID";                 } }
    }
    /// <summary>
    /// Nothing in the code links this class to SP_fxsp_Domain_ExtAuth_Profile_cr. A parameter
    /// property added to one of them is not seen through the other and has to be added to both for
    /// the two lists to stay identical.
    /// </summary>
    public static class SP_fxsp_Domain_ExtAuth_Profile_upd
    {
        public static String SP_Name  { get { return "fxsp_Domain_ExtAuth_Profile_upd"; } }
        public static String pDomainID                 { get { return "@xDomainID";                 } }
        public static String pIsExtAuthOn              { get { return "@xIsExtAuthOn";              } }
        public static String pExtAuthServer            { get { return "@xExtAuthServer";            } }
        public static String pExtAuthDomain            { get { return "@xExtAuthDomain";            } }
        public static String pExtAuthUserName          { get { return "@xExtAuthUserName";          } }
        public static String pExtAuthPwd               { get { return "@xExtAuthPwd";               } }
        public static String pExtAuthType              { get { return "@xExtAuthType";              } }
        public static String pExtAuthProvider          { get { return "@xExtAuthProvider";          } }
        public static String pExtAuthOrgUnit           { get { return "@xExtAuthOrgUnit";           } }
        public static String pExtAuthSecGroup          { get { return "@xExtAuthSecGroup";          } }
        public static String pExtAuthFilter            { get { return "@xExtAuthFilter";            } }
        public static String pSyncMode                 { get { return "@xSyncMode";                 } }
        public static String pSyncType                 { get { return "@xSyncType";                 } }
        public static String pIsAutoSyncActive         { get { return "@xIsAutoSyncActive";         } }
        public static String pIsIncludeSubDomain       { get { return "@xIsIncludeSubDomain";       } }
        public static String pDefaultUserPwd           { get { return "@xDefaultUserPwd";           } }
        public static String pDefaultPreferAddrTypeID  { get { return "@xDefaultPreferAddrTypeID";  } }
        public static String pIntervalType             { get { return "@xIntervalType";             } }
        public static String pIntervalValue            { get { return "@xIntervalValue";            } }
        public static String pAutoSyncNextDate         { get { return "@xAutoSyncNextDate";         } }
        public static String pCustomAttr               { get { return "@xCustomAttr";               } }
        public static String pPriority                 { get { return "@xPriority";                 } }
        public static String pPrefixAppend             { get { return "@xPrefixAppend";             } }
        public static String pMaxLength                { get { return "@xMaxLength";                } }
        public static String pNewUserIBRHandle         { get { return "@xNewUserIBRHandle";         } }
        public static String pExistUserIBRHandle       { get { return "@xExistUserIBRHandle";       } }
        public static String pDelUserHandle            { get { return "@xDelUserHandle";            } }
        public static String pDelDomainHandle          { get { return "@xDelDomainHandle";          } }
        public static String pUserNameFormat           { get { return "@xUserNameFormat";           } }
        public static String pExchangeServer           { get { return "@xExchangeServer";           } }
        public static String pExchangeVersion          { get { return "@xExchangeVersion";          } }
        public static String pFbaEnable                { get { return "@xFbaEnable"; } }
        public static String pResultID                 { get { return "@xResultID";                 } }
    }
    public static class SP_fxsp_Domain_AutoSync_Profile_get
    {
        public static String SP_Name { get { return "fxsp_Domain_AutoSync_Profile_get"; } }
        public static String pSyncSign { get { return "@xSyncSign"; } }
    }
    #endregion
    #region Sync
    public static class SP_fxsp_Domain_Sync_Record_cr
    {
        public static String SP_Name { get { return "fxsp_Domain_Sync_Record_cr"; } }
        public static String pUserID { get { return "@xUserID"; } }
        public static String pSyncDomainID { get { return "@xSyncDomainID"; } }
        public static String pSyncInitiateBy { get { return "@xSyncInitiateBy"; } }
        public static String pSyncServer { get { return "@xSyncServer"; } }
        public static String pSyncDomain { get { return "@xSyncDomain"; } }
        public static String pSyncOrgUnit { get { return "@xSyncOrgUnit"; } }
        public static String pSyncSecGroup { get { return "@xSyncSecGroup"; } }
        public static String pSyncFilter { get { return "@xSyncFilter"; } }
        public static String pSyncDefaultPwd { get { return "@xSyncDefaultPwd"; } }
        public static String pSyncUserName { get { return "@xSyncUserName"; } }
        public static String pSyncAuthType { get { return "@xSyncAuthType"; } }
        public static String pSyncProvider { get { return "@xSyncProvider"; } }
        public static String pSyncMode { get { return "@xSyncMode"; } }
        public static String pSyncType { get { return "@xSyncType"; } }
        public static String pIsIncludeSubDomain { get { return "@xIsIncludeSubDomain"; } }
        public static String pDefaultPreferAddrTypeID { get { return "@xDefaultPreferAddrTypeID"; } }
        public static String pCustomAttr { get { return "@xCustomAttr"; } }
        public static String pPriority { get { return "@xPriority"; } }
        public static String pPrefixAppend { get { return "@xPrefixAppend"; } }
        public static String pMaxLength { get { return "@xMaxLength"; } }
        public static String pNewUserIBRHandle { get { return "@xNewUserIBRHandle"; } }
        public static String pExistUserIBRHandle { get { return "@xExistUserIBRHandle"; } }
        public static String pDelUserHandle { get { return "@xDelUserHandle"; } }
        public static String pDelDomainHandle { get { return "@xDelDomainHandle"; } }
        public static String pUserNameFormat { get { return "@xUserNameFormat"; } }
        // -- output
        public static String pSyncRecordID { get { return "@xSyncRecordID"; } }
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_Domain_Sync_Record_upd
    {
        public static String SP_Name { get { return "fxsp_Domain_Sync_Record_upd"; } }
        public static String pSyncRecordID { get { return "@xSyncRecordID"; } }
        public static String pSyncStatusID { get { return "@xSyncStatusID"; } }
        public static String pErrorInfo { get { return "@xErrorInfo"; } }
        // -- output
        public static String pResultID { get { return "@xResultID"; } }
    }
    #endregion
    #region BLP
    public static class SP_fxsp_BLP_cr
    {
        public static String SP_Name { get { return "fxsp_BLP_cr"; } }
        public static String pCreatorID { get { return "@xCreatorID"; } }
        public static String pName { get { return "@xName"; } }
        public static String pDesc { get { return "@xDesc"; } }
        public static String pIsActive { get { return "@xIsActive"; } }
        public static String pMsgTypeID { get { return "@xMsgTypeID"; } }
        // output
        public static String pBLpID { get { return "@xBLpID"; } }
        public static String pResultID { get { return "@xResultID"; } }
    }
    /// <summary>
    /// Lists every input of SP_fxsp_BLP_cr, including pCreatorID, plus pBLpID to name the record.
    /// Only pResultID sits under its output comment.
    /// </summary>
    public static class SP_fxsp_BLP_upd
    {
        public static String SP_Name { get { return "fxsp_BLP_upd"; } }
        public static String pBLpID { get { return "@xBLpID"; } }
        public static String pCreatorID { get { return "@xCreatorID"; } }
        public static String pName { get { return "@xName"; } }
        public static String pDesc { get { return "@xDesc"; } }
        public static String pIsActive { get { return "@xIsActive"; } }
        public static String pMsgTypeID { get { return "@xMsgTypeID"; } }
        // output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_BLP_rmv
    {
        public static String SP_Name { get { return "fxsp_BLP_rmv"; } }
        public static String pBLpID { get { return "@xBLpID"; } }
        // input
        public static String pApproveSign { get { return "@xApproveSign"; } }
        // output
        public static String pResultID { get { return "@xResultID"; } }
    }
    #endregion
    #region BLS
    public static class SP_fxsp_BLS_cr
    {
        public static String SP_Name { get { return "fxsp_BLS_cr"; } }
        public static String pBLpID { get { return "@xBLpID"; } }
        public static String pSubscriberID { get { return "@xSubscriberID"; } }
        public static String pSubscriberTypeID { get { return "@xSubscriberTypeID"; } }
        public static String pSubscriberTermID { get { return "@xSubscriberTermID"; } }
        public static String pIsActive { get { return "@xIsActive"; } }
        // output
        public static String pBLsID { get { return "@xBLsID"; } }
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_BLS_upd
    {
        public static String SP_Name { get { return "fxsp_BLS_upd"; } }
        public static String pBLsID { get { return "@xBLsID"; } }
        public static String pIsActive { get { return "@xIsActive"; } }
        // output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_BLS_rmv
    {
        public static String SP_Name { get { return "fxsp_BLS_rmv"; } }
        public static String pBLsID { get { return "@xBLsID"; } }
        // input
        public static String pApproveSign { get { return "@xApproveSign"; } }
        // output
        public static String pResultID { get { return "@xResultID"; } }
    }
    #endregion
    #region BLE
    public static class SP_fxsp_BLE_cr
    {
        public static String SP_Name { get { return "fxsp_BLE_cr"; } }
        public static String pBLpID { get { return "@xBLpID"; } }
        public static String pDialString { get { return "@xDialString"; } }
        public static String pIsActive { get { return "@xIsActive"; } }
        //output
        public static String pBLeID { get { return "@xBLeID"; } }
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_BLE_upd
    {
        public static String SP_Name { get { return "fxsp_BLE_upd"; } }
        public static String pBLeID { get { return "@xBLeID"; } }
        public static String pDialString { get { return "@xDialString"; } }
        public static String pIsActive { get { return "@xIsActive"; } }
        //output
        public static String pResultID { get { return "@xResultID"; } }
    }
    public static class SP_fxsp_BLE_rmv
    {
        public static String SP_Name { get { return "fxsp_BLE_rmv"; } }
        public static String pBLeID { get { return "@xBLeID"; } }
        //input
        public static String pApproveSign { get { return "@xApproveSign"; } }
        //output
        public static String pResultID { get { return "@xResultID"; } }
    }
    #endregion
}
