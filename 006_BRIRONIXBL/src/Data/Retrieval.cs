/*
 * Builds the stored-procedure call behind each paged grid and returns the rows as a DataTable.
 * GetGridTable first adds paging, sorting and item-count parameters, except for the
 * SearchUserProfile and MessageHistory grids. It then picks the procedure name by grid type and
 * appends that grid's filters, read from othInputs by fixed keys. DbUtil.ExeSPReturnDt runs the
 * call, and the total row count is then read back from the output parameter. Any failure is logged
 * under the caller's error group and rethrown.
 */
using System.Data;
using System.Globalization;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Log;
using System;
using System.Collections.Specialized;
using System.Text;


namespace BRIRONIX.BL.Data
{
    /// <summary>
    /// Holds no state; its single member is static, so callers use it without creating an instance.
    /// </summary>
    class Retrieval
    {
        #region [ DataGrid Table ]

        /// <summary>
        /// 取得長條圖的資料集
        /// </summary>
        /// <param name="ggType">要顯示哪一個長條圖</param>
        /// <param name="errGrp">錯誤記錄的群組</param>
        /// <param name="pageNum">請求頁碼</param>
        /// <param name="pageSize">每頁面顯示的資料筆數</param>
        /// <param name="orderByField">依照的欄位名稱</param>
        /// <param name="orderByType">升/降冪 ASC/DESC</param>
        /// <param name="othInputs">查詢參數</param>
        /// <param name="itemCount">資料集總筆數</param>
        /// <param name="ci">文化特性</param>
        /// <param name="connStr">資料庫連結字串</param>
        /// <returns>長條圖的資料集</returns>
        public static DataTable GetGridTable(GetGridType ggType, ErrorGroup errGrp, int pageNum, int pageSize, string orderByField,
            string orderByType, NameValueCollection othInputs, out int itemCount, CultureInfo ci, DbConnectionString connStr)
        {
            // Starts empty so the return below always has a table, even for grid types whose
            // procedure call is the only thing that fills it.
            DataTable output_dt = new DataTable();
            // An out parameter must be assigned before the method returns. For SearchUserProfile
            // and MessageHistory it is never overwritten below, so those callers always receive 0.
            itemCount = 0;

            // Every othInputs lookup below calls Trim on the value. A key missing from the
            // collection yields null, so it throws. That lands in the catch, which logs and
            // rethrows, so each key a branch reads must be present, even if only as an empty
            // string.
            try
            {
                //建構 Data Access 的 DataParameterCollection
                DataParameterCollection dpc = new DataParameterCollection();
                // This first switch only decides whether the common paging and sorting parameters
                // exist. The second switch then adds grid-specific parameters to the same
                // collection, so the order of the two switches does not matter to the procedure,
                // only the set of names.
                switch (ggType) 
                { 

                    //這兩個grid的datatable保留微軟合成的型態
                    case GetGridType.SearchUserProfile:
                    // These two grids get no paging, sort or item-count parameters at all, so
                    // their procedures receive only the filters added in the second switch.
                    case GetGridType.MessageHistory:
                        break;
                    
                    //------自行拼湊出datatable------
                    default:
                        //前端分頁 頁碼
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pPageNum, pageNum, DbType.Int32));
                        //前端分頁 每頁呈現幾筆資訊
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pPageSize, pageSize, DbType.Int32));
                        //排序對象欄位
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pOrderByField, orderByField, DbType.String, 100));
                        //升冪降冪
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pOrderByType, orderByType, DbType.String, 10));
                        // Added with a null value; the count written by the procedure is read from
                        // this same entry after the call, through dpc and the same name.
                        dpc.Add(new OutputDataParameter(SP_fxsp_Grid_get.pItemCount, null, DbType.Int32));
                        break;
                }

                //欲呼叫SP的名稱
                string target_sp_name = string.Empty;
                // Selects the procedure and appends its filters. A grid type with no case here
                // leaves target_sp_name as the empty string set just above.
                switch (ggType)
                {
                    #region [ Action Grid ]
                    // The action-trail grid filters on an optional date range plus group, title,
                    // primary and secondary user, error flag and domain.
                    case GetGridType.Action:
                        target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_ActionTrail_get;
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pStartDate, DBNull.Value, DbType.DateTime));
                        // The date is parsed with the caller's culture ci, then written back as a
                        // string formatted in en-US. Input entered in the user's locale thus
                        // reaches the parameter in one fixed format. A blank value leaves DBNull,
                        // so no bound is applied.
                        if (!string.IsNullOrWhiteSpace(othInputs["xStartDate"].Trim()))
                            dpc[SP_fxsp_Grid_get.pStartDate].Value = Convert.ToDateTime(othInputs["xStartDate"].Trim(), ci)
                                                                            .ToString(new CultureInfo("en-US")); //西元
                        // Same handling as the start date: blank means DBNull, otherwise parse
                        // with ci and format as en-US text.
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pEndDate, DBNull.Value, DbType.DateTime));
                        if (!string.IsNullOrWhiteSpace(othInputs["xEndDate"].Trim()))
                            dpc[SP_fxsp_Grid_get.pEndDate].Value = Convert.ToDateTime(othInputs["xEndDate"].Trim(), ci)
                                                                        .ToString(new CultureInfo("en-US")); //西元
                        // Text filters are passed as trimmed strings with the given maximum sizes.
                        // An empty string is passed as-is rather than turned into DBNull.
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pActionGrp, othInputs["xActionGrp"].Trim(), DbType.String, 10));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pActionTitle, othInputs["xActionTitle"].Trim(), DbType.String, 50));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pSrchPriUser, othInputs["xSrchPriUser"].Trim(), DbType.String, 100));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pSrchSecUser, othInputs["xSrchSecUser"].Trim(), DbType.String, 100));
                        // The error flag and domain id are passed as trimmed strings tagged Int32
                        // and Int64. They are not blank-checked like the date fields, so an empty
                        // value is still sent.
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pIsError, othInputs["xIsError"].Trim(), DbType.Int32));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pDomainID, othInputs["xDomainID"].Trim(), DbType.Int64));
                        break;
                    #endregion

                    #region [ Address Book Grid ]
                    // The address-book grid needs the book id and one free-text search field.
                    case GetGridType.AddrBook:
                        target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_AddrBook_get;
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pAddrBookID, othInputs["xAddrBookID"].Trim(), DbType.Int32));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pSrchField, othInputs["xSearchField"].Trim(), DbType.String, 255));
                        break;
                    #endregion

                    #region [ Address Book S/R Grid ]
                    // These three grids share the user id and search field. MsgContact
                    // additionally takes an address-book id and a specific address type, and each
                    // type maps to its own procedure name.
                    case GetGridType.AddrBookShared:
                    case GetGridType.DocSharedList:
                    case GetGridType.MsgContact:
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pUserID, othInputs["xUserID"].Trim(), DbType.Int64));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pSrchField, othInputs["xSearchField"].Trim(), DbType.String, 255));
                        // The branch order matters only for the procedure name. The two shared
                        // parameters were already added above for all three types.
                        if (ggType == GetGridType.AddrBookShared)
                        {
                            target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_AddrBookShared_get;
                        }
                        else if (ggType == GetGridType.DocSharedList)
                        {
                            target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_DocSharedList_get;
                        }
                        else 
                        {
                            // Only the message-contact grid narrows by address book and address
                            // type; the other two grids never receive these parameters.
                            dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pAddrBookID, othInputs["xAddrBookID"].Trim(), DbType.Int32));
                            dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pSpecifyAddrTypeID, othInputs["xSpecifyAddrTypeID"].Trim(), DbType.Int32));
                            target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_MsgContact_get;
                        }

                        break;
                    #endregion

                    #region [ Approval Grid ]
                    // The approval grid filters by user, a filter type read from the xFilterType
                    // key, and a search string.
                    case GetGridType.Approval:
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pUserID, othInputs["xUserID"].Trim(), DbType.Int64));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFilterByType, othInputs["xFilterType"].Trim(), DbType.Int32));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pSrchStr, othInputs["xSrchStr"].Trim(), DbType.String, 255));
                        target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_Approval_get;
                        break;
                    #endregion

                    #region [ Document Grid ]
                    // The document list is scoped to one folder and narrowed by the search field.
                    case GetGridType.DocList:
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFolderID, othInputs["xFolderID"].Trim(), DbType.Int32));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pSrchField, othInputs["xSearchField"].Trim(), DbType.String, 255));
                        target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_DocList_get;
                        break;
                    #endregion

                    #region [ Error Log Grid ]
                    // The error-log grid sends only the paging and sort parameters added in the
                    // first switch.
                    case GetGridType.ErrLog:
                        target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_ErrLog_get;
                        break;
                    #endregion

                    #region [ DashBoard(Advance Search) Grid ]

                    // Domain and user message searches share every filter after the if/else. Only
                    // the scope differs: the domain version sends the domain id, the sub-domain
                    // flag, a user name and its exact-match flag, and the user version sends just
                    // the user id.
                    case GetGridType.SearchDomainMsg:
                    case GetGridType.SearchUserMsg:

                        //區分domain level或者user level
                        if (ggType == GetGridType.SearchDomainMsg)
                        {
                            target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_Srch_DomainMsg_get;
                            dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pDomainID, othInputs["xDomainID"].Trim(), DbType.Int64));
                            dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pIncludeSubDomain, othInputs["xIncludeSubDomain"].Trim(), DbType.Boolean));
                            dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pUserName, othInputs["xUserName"].Trim(), DbType.String, 100));
                            dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFixUserName, othInputs["xFixUserName"].Trim(), DbType.Boolean));
                        }
                        else
                        {
                            target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_Srch_UserMsg_get;
                            dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pUserID, othInputs["xUserID"].Trim(), DbType.Int64));
                        }

                        // Unlike the action grid, these dates are parsed with the fixed en-US
                        // culture, ignoring ci. They are stored as DateTime values, not strings,
                        // so input must already be in en-US form.
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFromDate, DBNull.Value, DbType.DateTime));
                        if (!string.IsNullOrWhiteSpace(othInputs["xFromDate"].Trim()))
                            dpc[SP_fxsp_Grid_get.pFromDate].Value = Convert.ToDateTime(othInputs["xFromDate"].Trim(), new CultureInfo("en-US")); //西元
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pToDate, DBNull.Value, DbType.DateTime));
                        if (!string.IsNullOrWhiteSpace(othInputs["xToDate"].Trim()))
                            dpc[SP_fxsp_Grid_get.pToDate].Value = Convert.ToDateTime(othInputs["xToDate"].Trim(), new CultureInfo("en-US")); //西元
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pMsgNo, othInputs["xMsgNo"].Trim(), DbType.String, 100));

                        //trackValue參數比較特殊，不能只用單一欄位解決，要動態判斷
                        StringBuilder sb = new StringBuilder();
                        //判斷前端checkbox
                        if (Convert.ToBoolean(othInputs["xFixTrackValue"].Trim()))
                        {
                            // When the exact-match checkbox is set, the trimmed track value is
                            // passed through unchanged. Convert.ToBoolean accepts only
                            // "True"/"False" text, case-insensitive, so an empty xFixTrackValue
                            // throws.
                            sb.Append(othInputs["xTrackValue"].Trim());
                        }
                        else 
                        {
                            // Otherwise each comma-separated entry is trimmed and wrapped in
                            // asterisks. For example, "a, b,,c" gives "*a*,*b*,*c*,".
                            // RemoveEmptyEntries drops the empty entry between the two commas, but
                            // an entry of only spaces survives the split and becomes "**".
                            foreach (string trackValue in othInputs["xTrackValue"].Trim().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                                sb.AppendFormat("*{0}*,", trackValue.Trim());
                        }
                        // TrimEnd removes the trailing comma left by the loop, so "*a*,*b*,*c*,"
                        // is sent as "*a*,*b*,*c*". With no entries the value is the empty string.
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pTrackValue, sb.ToString().TrimEnd(','), DbType.String, 255));

                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pRecpName, othInputs["xRecpName"].Trim(), DbType.String, 255));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFaxAddr, othInputs["xFaxAddr"].Trim(), DbType.String, 255));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pEmail, othInputs["xEmail"].Trim(), DbType.String, 255));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pLocalCSID, othInputs["xLocalCSID"].Trim(), DbType.String, 255));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pSubject, othInputs["xSubject"].Trim(), DbType.String, 255));
                        // Each optional numeric filter follows the same pattern. It is added as
                        // DBNull and replaced with the trimmed text only when non-blank, so
                        // leaving the field empty means no filtering on it.
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pStatusState, DBNull.Value, DbType.Int32));
                        if (!string.IsNullOrWhiteSpace(othInputs["xStatusState"].Trim()))
                            dpc[SP_fxsp_Grid_get.pStatusState].Value = othInputs["xStatusState"].Trim();
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pMsgTypeID, DBNull.Value, DbType.Int32));
                        if (!string.IsNullOrWhiteSpace(othInputs["xMsgTypeID"].Trim()))
                            dpc[SP_fxsp_Grid_get.pMsgTypeID].Value = othInputs["xMsgTypeID"].Trim();
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pIsFailed, DBNull.Value, DbType.Int32));
                        if (!string.IsNullOrWhiteSpace(othInputs["xIsFailed"].Trim()))
                            dpc[SP_fxsp_Grid_get.pIsFailed].Value = othInputs["xIsFailed"].Trim();
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pIsHeld, DBNull.Value, DbType.Int32));
                        if (!string.IsNullOrWhiteSpace(othInputs["xIsHeld"].Trim()))
                            dpc[SP_fxsp_Grid_get.pIsHeld].Value = othInputs["xIsHeld"].Trim();
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pRoutingInfo, othInputs["xRoutingInfo"].Trim(), DbType.String, 255));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pKeywords, othInputs["xKeywords"].Trim(), DbType.String, 255));
                        // The exact-match flags are passed as trimmed strings typed Boolean, one
                        // per text filter. Unlike the status fields they are always supplied.
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFixMsgNo, othInputs["xFixMsgNo"].Trim(), DbType.Boolean));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFixSubject, othInputs["xFixSubject"].Trim(), DbType.Boolean));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFixTrackValue, othInputs["xFixTrackValue"].Trim(), DbType.Boolean));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFixRecpName, othInputs["xFixRecpName"].Trim(), DbType.Boolean));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFixFaxAddr, othInputs["xFixFaxAddr"].Trim(), DbType.Boolean));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFixEmail, othInputs["xFixEmail"].Trim(), DbType.Boolean));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFixLocalCSID, othInputs["xFixLocalCSID"].Trim(), DbType.Boolean));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFixRoutingInfo, othInputs["xFixRoutingInfo"].Trim(), DbType.Boolean));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pIsPrinted, DBNull.Value, DbType.Int32));
                        if (!string.IsNullOrWhiteSpace(othInputs["xIsPrinted"].Trim()))
                            dpc[SP_fxsp_Grid_get.pIsPrinted].Value = othInputs["xIsPrinted"].Trim();
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pIsSave, DBNull.Value, DbType.Int32));
                        if (!string.IsNullOrWhiteSpace(othInputs["xIsSave"].Trim()))
                            dpc[SP_fxsp_Grid_get.pIsSave].Value = othInputs["xIsSave"].Trim();
                        break;
                    #endregion

                    #region [ Search User Profile Grid ]
                    // The user-profile search pages nothing on the procedure side. Its three
                    // tri-state flags use DBNull for blank, so an empty field matches both true
                    // and false.
                    case GetGridType.SearchUserProfile:
                        target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_Srch_UserProf_get;
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pDomainID, othInputs["xDomainID"].Trim(), DbType.Int64));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pIncludeSubDomain, othInputs["xIncludeSubDomain"].Trim(), DbType.Boolean));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pUserName, othInputs["xUserName"].Trim(), DbType.String, 100));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pDisplayName, othInputs["xDisplayName"].Trim(), DbType.String, 100));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFirstName, othInputs["xFirstName"].Trim(), DbType.String, 50));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pLastName, othInputs["xLastName"].Trim(), DbType.String, 50));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pPreferAddress, othInputs["xPreferAddress"].Trim(), DbType.String, 255));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pCompanyName, othInputs["xCompanyName"].Trim(), DbType.String, 100));
                        // Blank means DBNull; otherwise the trimmed text is assigned as the
                        // Boolean parameter's value.
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pIsUserActive, DBNull.Value, DbType.Boolean));
                        if (!string.IsNullOrWhiteSpace(othInputs["xIsUserActive"].Trim()))
                            dpc[SP_fxsp_Grid_get.pIsUserActive].Value = othInputs["xIsUserActive"].Trim();
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pIsUserSync, DBNull.Value, DbType.Boolean));
                        if (!string.IsNullOrWhiteSpace(othInputs["xIsUserSync"].Trim()))
                            dpc[SP_fxsp_Grid_get.pIsUserSync].Value = othInputs["xIsUserSync"].Trim();
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pIsUserExtAuth, DBNull.Value, DbType.Boolean));
                        if (!string.IsNullOrWhiteSpace(othInputs["xIsUserExtAuth"].Trim()))
                            dpc[SP_fxsp_Grid_get.pIsUserExtAuth].Value = othInputs["xIsUserExtAuth"].Trim();
                        break;
                    #endregion

                    #region [ User Message List Grid ]
                    // The user message list is scoped by user and folder and narrowed by a search
                    // string.
                    case GetGridType.UserMsgList:
                        target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_UserMsgList_get;
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pUserID, othInputs["xUserID"].Trim(), DbType.Int64));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFolderID, othInputs["xFolderID"].Trim(), DbType.Int32));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pSrchStr, othInputs["xSrchStr"].Trim(), DbType.String, 255));
                        break;
                    #endregion

                    #region [ Message History Grid ]
                    // The history grid takes only the message id and, with no item-count
                    // parameter, leaves itemCount at 0.
                    case GetGridType.MessageHistory:
                        target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Grid_MsgHistory_get;
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pMessageID, othInputs["xMessageID"].Trim(), DbType.Int64));
                        break;
                    #endregion

                    #region [ Rendatra Inbox Grid ]
                    //Rendatra Redirect 到 GARTEVIO3的Inbox
                    case GetGridType.Custom_Reply:
                        // This inbox grid passes the folder id typed Int64, while the other
                        // folder-based grids above use Int32.
                        target_sp_name = SP_fxsp_Grid_get.SP_fxsp_Rendatra_Grid_UserInboxList_get;
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pUserID, othInputs["xUserID"].Trim(), DbType.Int64));
                        dpc.Add(new InputDataParameter(SP_fxsp_Grid_get.pFolderID, othInputs["xFolderID"].Trim(), DbType.Int64));
                        break;
                        #endregion
                }

                //process the SP , get output
                output_dt = DbUtil.ExeSPReturnDt(target_sp_name, dpc, connStr);

                //這兩個grid沒有pItemCount輸出參數
                if (ggType != GetGridType.SearchUserProfile && ggType != GetGridType.MessageHistory) 
                    itemCount = Convert.ToInt32(dpc[SP_fxsp_Grid_get.pItemCount].Value);
            }
            catch (Exception ex)
            {
                // The error is logged with the caller's error group at High level and the same
                // connection string before it propagates.
                LoggerManager.LogError(connStr, ex, errGrp, ErrorLevel.High);
                // Rethrows, so the caller never receives a partial table or count when any step
                // fails.
                throw ex;
            }

            // Returns whatever table the procedure produced.
            return output_dt;
        }
        #endregion
    }
}
