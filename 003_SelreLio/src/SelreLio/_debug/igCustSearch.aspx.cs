/*
 * Runs a message search page: a Telerik RadGrid with custom paging gets one page of rows at a time
 * from a stored procedure whose parameters come from the search form, and toolbar buttons apply
 * admin actions to the rows selected in the grid. Page_Load fills the domain tree, date formats
 * and page size only on the first request. The grid's NeedDataSource handler combines the form
 * fields, the sort field and direction that the sort handler keeps in ViewState, and the grid's
 * page index, then calls the procedure and adds localized status and type text to each row. The
 * per-request reset flag is set on the first load and by the toolbar's reset button, and it makes
 * the next bind return an empty table instead of searching. The toolbar handler, and the AJAX
 * handler for notification arguments, end by rebinding the grid, which runs NeedDataSource again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using System.Globalization;
using Telerik.Web.UI;

using SelreLio.Common.UserControl;
using BRIRONIX.BP;
using BRIRONIX.BP.IF.Dir;
using BRIRONIX.BP.IF.Retr;
using BRIRONIX.DL;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Msg;

namespace SelreLio._debug
{
    public partial class igCustSearch : SessionManagementBase
    {
        /// <summary>
        /// Column name sent to the procedure as xOrderByField; kept in ViewState so a sort chosen
        /// on one postback still applies when later postbacks page or search. Returns an empty
        /// string until the first sort command.
        /// </summary>
        private string OrderByField
        {
            get
            {
                object obj = ViewState["orderByField"];
                if (obj == null)
                {
                    return string.Empty;
                }
                return (string)obj;
            }

            set { ViewState["orderByField"] = value; }
        }

        /// <summary>
        /// Sort direction kept in ViewState alongside OrderByField; defaults to OrderBy.NONE before
        /// any sort, which NeedDataSource turns into an empty xOrderByType.
        /// </summary>
        private OrderBy OrderBySort
        {
            get
            {
                object obj = ViewState["OrderBySort"];
                if (obj == null)
                {
                    return BRIRONIX.BP.OrderBy.NONE;
                }
                return (OrderBy)obj;
            }

            set { ViewState["OrderBySort"] = value; }
        }

        /// <summary>
        /// Tree view inside the first item of the domain combo box; looked up again on every
        /// request in Page_Load because NeedDataSource and Reset read and change its selected node.
        /// </summary>
        private RadTreeView tvDomain;
        /// <summary>
        /// Plain field, not ViewState, so it is false on every postback unless Page_Load (first
        /// request) or Reset sets it during the same request; while true, NeedDataSource skips the
        /// query and binds an empty table.
        /// </summary>
        private bool reset;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Must run before the postback check: the tree is a templated control inside the
                // combo item and is needed on every request, not only the first.
                tvDomain = (RadTreeView)ddlDomain.Items[0].FindControl("tvDomain");
                if (!Page.IsPostBack)
                {
                    // Uses the first general ('G') date-time pattern of the user's culture so both
                    // pickers show dates the way that culture writes them.
                    dtpFrom.DateInput.DisplayDateFormat = authUser.Culture.DateTimeFormat.GetAllDateTimePatterns('G')[0];
                    dtpTo.DateInput.DisplayDateFormat = authUser.Culture.DateTimeFormat.GetAllDateTimePatterns('G')[0];
                    // The domain list comes from the retrieval provider as XML and is loaded
                    // straight into the tree; the user's own domain node is preselected only if it
                    // exists in that list.
                    IXmlRetrieval xmlRetr = BRIRONIX.BP.ProviderBP.CreateXmlRetrieval(authUser.DomainID);
                    tvDomain.LoadXml(xmlRetr.GetDomainList());

                    if (tvDomain.FindNodeByValue(authUser.DomainID.ToString()) != null)
                    {
                        tvDomain.FindNodeByValue(authUser.DomainID.ToString()).Selected = true;
                    }
                    // The first render shows an empty grid; no search runs until the user submits
                    // one on a later postback.
                    this.reset = true;

                    // The grid page size is the user's default; it is also sent to the procedure
                    // as xPageSize, so the grid and the query agree on page length.
                    grdSearch.PageSize = authUser.DefaultPageSize;

                    // The drop-down is sized to the widest domain name but never below 155.
                    // Example: if the widest item measures 200, the width becomes 230 after the 30
                    // added below; if every item is narrower than 155, it becomes 185.
                    int maxWidth = 155;
                    int width;
                    foreach (RadComboBoxItem item in ddlDomain.Items)
                    {
                        width = TextWidth(item.Text);
                        if (width > maxWidth)
                            maxWidth = width;
                    }
                    // Extra room beyond the measured text, added after the largest width is found.
                    maxWidth += 30;
                    ddlDomain.DropDownWidth = new Unit(maxWidth);
                }
            }
            catch (BRIRONIX.GARTEVIOException oGARTEVIOEx)
            {
                // Application exceptions go to the shared handler and the notification control;
                // any other exception is rethrown to the page.
                HandleException(oGARTEVIOEx, notification);
            }
            catch (Exception oEx)
            {
                throw oEx;
            }

        }

        protected void grdSearch_SortCommand(object sender, GridSortCommandEventArgs e)
        {
            // Cancels the grid's own sorting because sorting happens in the stored procedure; the
            // handler instead stores the field and direction for NeedDataSource to send.
            e.Canceled = true;
            OrderByField = e.SortExpression;

            // Maps the grid's sort order onto the procedure's OrderBy values; a cleared sort
            // (neither ascending nor descending) becomes NONE.
            OrderBySort = (e.NewSortOrder == GridSortOrder.Ascending
                ? BRIRONIX.BP.OrderBy.ASC
                : (e.NewSortOrder == GridSortOrder.Descending
                    ? BRIRONIX.BP.OrderBy.DESC
                    : BRIRONIX.BP.OrderBy.NONE));

            // The grid's sort expressions are set to match the stored sort, so the grid's own sort
            // state lines up with what the procedure is asked to do.
            GridSortExpression sortExpr = new GridSortExpression();
            sortExpr.SortOrder = e.NewSortOrder;
            sortExpr.FieldName = e.SortExpression;

            //Add to new criteria, please be sure to clear old records from the collection
            grdSearch.MasterTableView.SortExpressions.Clear();
            grdSearch.MasterTableView.SortExpressions.AddSortExpression(sortExpr);
            // Rebinding raises NeedDataSource, which reads the new ViewState values.
            grdSearch.Rebind();
        }

        protected void grdSearch_NeedDataSource(object o, GridNeedDataSourceEventArgs e)
        {
            try
            {
                // The grid retrieval object is created but not used further in this method; all
                // data comes from DbUtil below.
                IGridRetrieval retr = BRIRONIX.BP.ProviderBP.CreateGridRetrieval(authUser.UserID);
                // The procedure takes a 1-based page number, while CurrentPageIndex is 0-based:
                // index 0 becomes page 1.
                int pageNum = grdSearch.CurrentPageIndex + 1;
                int total = 0;
                DataTable dt = new DataTable();

                // While reset is set, dt stays an empty table and total stays 0, so the grid shows
                // no rows and the page index check below sends it back to the first page.
                if (!reset)
                {
                    //search parameters
                    long domainID = authUser.DomainID;
                    // These defaults are what a search uses when the fields read only under the
                    // hfBasic check are not used: the user's own domain with sub-domains, no
                    // dates, no status and every option set to None.
                    bool inclSubDomain = true;
                    string userName = txtMsgUser.Text.Trim();
                    bool fixUserName = chkMsgUser.Checked;
                    string fromDate = string.Empty;
                    string toDate = string.Empty;
                    string msgNo = txtMsgNum.Text.Trim();
                    bool fixMsgNo = chkMsgNum.Checked;
                    string trackValue = txtMsgTrack.Text.Trim();
                    bool fixTrackValue = chkMsgTrack.Checked;
                    string recpName = string.Empty;
                    bool fixRecpName = false;
                    string faxNum = txtMsgFaxNum.Text.Trim();
                    bool fixFaxAddr = chkMsgFaxNum.Checked;
                    string email = string.Empty;
                    bool fixEmail = false;
                    string csid = string.Empty;
                    bool fixCsid = false;
                    string subject = txtMsgSub.Text.Trim();
                    bool fixSubject = chkMsgSub.Checked;
                    string status = string.Empty;
                    MsgType type = MsgType.None;
                    YesNoOption failed = YesNoOption.None;
                    YesNoOption held = YesNoOption.None;
                    string routingInfo = string.Empty;
                    bool fixRoutingInfo = false;
                    YesNoOption printed = YesNoOption.None;
                    YesNoOption saved = YesNoOption.None;
                    string msgID = txtMsgID.Text.Trim();
                    // The enum name (ASC, DESC or NONE) is sent as text.
                    string orderBy = OrderBySort.ToString();

                    // OrderBy.NONE must reach the procedure as an empty string, not the enum name,
                    // so that no sort order is applied.
                    if (orderBy.Equals("NONE", StringComparison.InvariantCultureIgnoreCase))
                    {
                        orderBy = string.Empty;
                    }

                    //single domain message: include domain info in the search
                    if (hfBasic.Value.Trim().Equals("0"))
                    {
                        // Fields read only when the hidden field holds "0": the selected domain
                        // node, the sub-domain choice stored as "0" or "1" and turned into a bool,
                        // the date range, and the list filters. An unselected tree node or a
                        // drop-down value that is not an enum name throws here and ends up in the
                        // general catch below.
                        domainID = Convert.ToInt64(tvDomain.SelectedNode.Value.Trim());
                        inclSubDomain = Convert.ToBoolean(int.Parse(ddlMsgSubDmn.SelectedValue.Trim()));
                        // Each selected date is formatted with the en-US general pattern and
                        // parsed back with the same culture when the parameter is built, so the
                        // round trip does not depend on the server's culture. An empty picker
                        // gives an empty string, which later becomes DBNull.
                        fromDate = (dtpFrom.IsEmpty ? string.Empty : Convert.ToDateTime(dtpFrom.SelectedDate).ToString("G", new CultureInfo("en-US")));
                        toDate = (dtpTo.IsEmpty ? string.Empty : Convert.ToDateTime(dtpTo.SelectedDate).ToString("G", new CultureInfo("en-US")));
                        recpName = txtMsgRecp.Text.Trim();
                        fixRecpName = chkMsgRecp.Checked;
                        email = txtMsgEml.Text.Trim();
                        fixEmail = chkMsgEml.Checked;
                        csid = txtMsgCsid.Text.Trim();
                        fixCsid = chkMsgCsid.Checked;
                        routingInfo = txtMsgRoutingInfo.Text.Trim();
                        fixRoutingInfo = chkMsgRoutingInfo.Checked;
                        status = ddlMsgState.SelectedValue.Trim();
                        type = (MsgType)Enum.Parse(typeof(MsgType), ddlMsgType.SelectedValue.Trim());
                        failed = (YesNoOption)Enum.Parse(typeof(YesNoOption), ddlMsgFailed.SelectedValue.Trim());
                        held = (YesNoOption)Enum.Parse(typeof(YesNoOption), ddlMsgHeld.SelectedValue.Trim());
                        printed = (YesNoOption)Enum.Parse(typeof(YesNoOption), ddlMsgPrint.SelectedValue.Trim());
                        saved = (YesNoOption)Enum.Parse(typeof(YesNoOption), ddlMsgSave.SelectedValue.Trim());
                    }

                    #region prepare data parameter
                    // Parameter names and sizes must match the stored procedure; names are sent as
                    // written, including the ones that start with an upper-case X.
                    DataParameterCollection paramCollection = new DataParameterCollection();
                    paramCollection.Add(new InputDataParameter("xMsgID", msgID, DbType.String, 100));
                    paramCollection.Add(new InputDataParameter("xPageNum", pageNum, DbType.Int32));
                    paramCollection.Add(new InputDataParameter("xPageSize", grdSearch.PageSize, DbType.Int32));
                    paramCollection.Add(new InputDataParameter("xOrderByField", OrderByField, DbType.String, 100));
                    paramCollection.Add(new InputDataParameter("xOrderByType", orderBy, DbType.String, 10));
                    // Output parameter the procedure fills with the total number of matching rows;
                    // it is read after the call and drives the grid's virtual item count.
                    paramCollection.Add(new OutputDataParameter("xItemCount", null, DbType.Int32));
                    paramCollection.Add(new InputDataParameter("xDomainID", domainID, DbType.Int64));
                    paramCollection.Add(new InputDataParameter("xIncludeSubDomain", inclSubDomain, DbType.Boolean));
                    paramCollection.Add(new InputDataParameter("xUserName", userName, DbType.String, 100));
                    paramCollection.Add(new InputDataParameter("xFixUserName", fixUserName, DbType.Boolean));

                    // Date bounds start as DBNull and are replaced only when a date was chosen, so
                    // an empty picker leaves that end of the range open.
                    paramCollection.Add(new InputDataParameter("xFromDate", DBNull.Value, DbType.DateTime));
                    if (!string.IsNullOrWhiteSpace(fromDate.Trim()))
                    {
                        paramCollection["xFromDate"].Value = Convert.ToDateTime(fromDate.Trim(), new CultureInfo("en-US"));
                    }

                    paramCollection.Add(new InputDataParameter("xToDate", DBNull.Value, DbType.DateTime));
                    if (!string.IsNullOrWhiteSpace(toDate.Trim()))
                    {
                        paramCollection["xToDate"].Value = Convert.ToDateTime(toDate.Trim(), new CultureInfo("en-US"));
                    }

                    paramCollection.Add(new InputDataParameter("xMsgNo", msgNo.Trim(), DbType.String, 100));
                    // split on comma        

                    #region track value

                    StringBuilder tValue = new StringBuilder();
                    // When the exact-match box is checked, the tracking text is sent verbatim.
                    // Otherwise each comma-separated part is trimmed and wrapped in asterisks.
                    // Example: " ab, cd " becomes "*ab*,*cd*," and then "*ab*,*cd*" once the
                    // trailing comma is removed below; empty input gives an empty string.
                    if (fixTrackValue)
                    {
                        tValue.Append(trackValue.Trim());

                    }
                    else
                    {
                        // RemoveEmptyEntries drops empty parts, so "ab,,cd" gives two parts, not
                        // three.
                        foreach (string _track in trackValue.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            tValue.AppendFormat("*{0}*,", _track.Trim());
                        }
                    }

                    #endregion

                    // TrimEnd removes the comma left after the last wrapped part.
                    paramCollection.Add(new InputDataParameter("xTrackValue", tValue.ToString().TrimEnd(new char[] { ',' }), DbType.String, 255));

                    paramCollection.Add(new InputDataParameter("xRecpName", recpName.Trim(), DbType.String, 255));
                    paramCollection.Add(new InputDataParameter("xFaxAddr", faxNum.Trim(), DbType.String, 255));
                    paramCollection.Add(new InputDataParameter("xEmail", email.Trim(), DbType.String, 255));
                    paramCollection.Add(new InputDataParameter("xLocalCSID", csid.Trim(), DbType.String, 255));
                    paramCollection.Add(new InputDataParameter("xSubject", subject.Trim(), DbType.String, 255));

                    // Each optional filter starts as DBNull, meaning no filter. It is replaced
                    // only by a non-blank status or by an enum value other than None, and that
                    // value is passed as its number in text form.
                    paramCollection.Add(new InputDataParameter("xStatusState", DBNull.Value, DbType.Int32));
                    if (!string.IsNullOrWhiteSpace(status.Trim()))
                    {
                        paramCollection["xStatusState"].Value = status.Trim();
                    }

                    // Example: a MsgType other than None is sent as its underlying integer as
                    // text; None leaves DBNull so every type matches.
                    paramCollection.Add(new InputDataParameter("xMsgTypeID", DBNull.Value, DbType.Int32));
                    if (!type.Equals(MsgType.None))
                    {
                        paramCollection["xMsgTypeID"].Value = ((int)type).ToString();
                    }

                    paramCollection.Add(new InputDataParameter("xIsFailed", DBNull.Value, DbType.Int32));
                    if (!failed.Equals(YesNoOption.None))
                    {
                        paramCollection["xIsFailed"].Value = ((int)failed).ToString();
                    }

                    paramCollection.Add(new InputDataParameter("xIsHeld", DBNull.Value, DbType.Int32));
                    if (!held.Equals(YesNoOption.None))
                    {
                        paramCollection["xIsHeld"].Value = ((int)held).ToString();
                    }

                    paramCollection.Add(new InputDataParameter("xRoutingInfo", routingInfo.Trim(), DbType.String, 255));
                    paramCollection.Add(new InputDataParameter("xKeywords", txtContent.Text.Trim(), DbType.String, 255));
                    paramCollection.Add(new InputDataParameter("xFixMsgNo", fixMsgNo, DbType.Boolean));
                    paramCollection.Add(new InputDataParameter("xFixSubject", fixSubject, DbType.Boolean));
                    paramCollection.Add(new InputDataParameter("XFixTrackValue", fixTrackValue, DbType.Boolean));
                    paramCollection.Add(new InputDataParameter("XFixRecpName", fixRecpName, DbType.Boolean));
                    paramCollection.Add(new InputDataParameter("xFixFaxAddr", fixFaxAddr, DbType.Boolean));
                    paramCollection.Add(new InputDataParameter("xFixEmail", fixEmail, DbType.Boolean));
                    paramCollection.Add(new InputDataParameter("xFixLocalCSID", fixCsid, DbType.Boolean));
                    paramCollection.Add(new InputDataParameter("XFixRoutingInfo", fixRoutingInfo, DbType.Boolean));

                    paramCollection.Add(new InputDataParameter("xIsPrinted", DBNull.Value, DbType.Int32));
                    if (!printed.Equals(YesNoOption.None))
                    {
                        paramCollection["xIsPrinted"].Value = ((int)printed).ToString();
                    }

                    paramCollection.Add(new InputDataParameter("xIsSave", DBNull.Value, DbType.Int32));
                    if (!saved.Equals(YesNoOption.None))
                    {
                        paramCollection["xIsSave"].Value = ((int)saved).ToString();
                    }
                    #endregion

                    // One call returns only the requested page of rows; the total count comes back
                    // through xItemCount on the same collection.
                    dt = DbUtil.ExeSPReturnDt("fxsp_Grid_Srch_DomainMsg_igcust_get", paramCollection, Global.connStr);

                    // An empty page past page 1 usually means the last page's rows were deleted,
                    // so the search is rerun one page back.
                    if (dt.Rows.Count == 0 && pageNum > 1)
                    {

                        // pageNum was CurrentPageIndex + 1, so using CurrentPageIndex asks for the
                        // page before. Example: an empty page 4 (index 3) is retried as page 3.
                        // Only one step back is tried.
                        pageNum = grdSearch.CurrentPageIndex;
                        dt.Clear();

                        #region rebind
                        // A new collection is built with the same values except the page number,
                        // so the xItemCount read below comes from the call that produced the final
                        // dt.
                        paramCollection = new DataParameterCollection();
                        paramCollection.Add(new InputDataParameter("xMsgID", msgID, DbType.String, 100));
                        paramCollection.Add(new InputDataParameter("xPageNum", pageNum, DbType.Int32));
                        paramCollection.Add(new InputDataParameter("xPageSize", grdSearch.PageSize, DbType.Int32));
                        paramCollection.Add(new InputDataParameter("xOrderByField", OrderByField, DbType.String, 100));
                        paramCollection.Add(new InputDataParameter("xOrderByType", orderBy, DbType.String, 10));
                        paramCollection.Add(new OutputDataParameter("xItemCount", null, DbType.Int32));
                        paramCollection.Add(new InputDataParameter("xDomainID", domainID, DbType.Int64));
                        paramCollection.Add(new InputDataParameter("xIncludeSubDomain", inclSubDomain, DbType.Boolean));
                        paramCollection.Add(new InputDataParameter("xUserName", userName, DbType.String, 100));
                        paramCollection.Add(new InputDataParameter("xFixUserName", fixUserName, DbType.Boolean));

                        paramCollection.Add(new InputDataParameter("xFromDate", DBNull.Value, DbType.DateTime));
                        if (!string.IsNullOrWhiteSpace(fromDate.Trim()))
                        {
                            paramCollection["xFromDate"].Value = Convert.ToDateTime(fromDate.Trim(), new CultureInfo("en-US"));
                        }

                        paramCollection.Add(new InputDataParameter("xToDate", DBNull.Value, DbType.DateTime));
                        if (!string.IsNullOrWhiteSpace(toDate.Trim()))
                        {
                            paramCollection["xToDate"].Value = Convert.ToDateTime(toDate.Trim(), new CultureInfo("en-US"));
                        }

                        paramCollection.Add(new InputDataParameter("xMsgNo", msgNo.Trim(), DbType.String, 100));
                        // split on comma

                        #region track value
                        StringBuilder tValue2 = new StringBuilder();

                        if (fixTrackValue)
                        {
                            tValue2.Append(trackValue.Trim());

                        }
                        else
                        {
                            foreach (string _track in trackValue.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                tValue2.AppendFormat("*{0}*,", _track.Trim());
                            }
                        }
                        #endregion

                        paramCollection.Add(new InputDataParameter("xTrackValue", tValue2.ToString().TrimEnd(new char[] { ',' }), DbType.String, 255));

                        paramCollection.Add(new InputDataParameter("xRecpName", recpName.Trim(), DbType.String, 255));
                        paramCollection.Add(new InputDataParameter("xFaxAddr", faxNum.Trim(), DbType.String, 255));
                        paramCollection.Add(new InputDataParameter("xEmail", email.Trim(), DbType.String, 255));
                        paramCollection.Add(new InputDataParameter("xLocalCSID", csid.Trim(), DbType.String, 255));
                        paramCollection.Add(new InputDataParameter("xSubject", subject.Trim(), DbType.String, 255));

                        paramCollection.Add(new InputDataParameter("xStatusState", DBNull.Value, DbType.Int32));
                        if (!string.IsNullOrWhiteSpace(status.Trim()))
                        {
                            paramCollection["xStatusState"].Value = status.Trim();
                        }

                        paramCollection.Add(new InputDataParameter("xMsgTypeID", DBNull.Value, DbType.Int32));
                        if (!type.Equals(MsgType.None))
                        {
                            paramCollection["xMsgTypeID"].Value = ((int)type).ToString();
                        }

                        paramCollection.Add(new InputDataParameter("xIsFailed", DBNull.Value, DbType.Int32));
                        if (!failed.Equals(YesNoOption.None))
                        {
                            paramCollection["xIsFailed"].Value = ((int)failed).ToString();
                        }

                        paramCollection.Add(new InputDataParameter("xIsHeld", DBNull.Value, DbType.Int32));
                        if (!held.Equals(YesNoOption.None))
                        {
                            paramCollection["xIsHeld"].Value = ((int)held).ToString();
                        }

                        paramCollection.Add(new InputDataParameter("xRoutingInfo", routingInfo.Trim(), DbType.String, 255));
                        paramCollection.Add(new InputDataParameter("xKeywords", txtContent.Text.Trim(), DbType.String, 255));

                        paramCollection.Add(new InputDataParameter("xFixMsgNo", fixMsgNo, DbType.Boolean));
                        paramCollection.Add(new InputDataParameter("xFixSubject", fixSubject, DbType.Boolean));
                        paramCollection.Add(new InputDataParameter("XFixTrackValue", fixTrackValue, DbType.Boolean));
                        paramCollection.Add(new InputDataParameter("XFixRecpName", fixRecpName, DbType.Boolean));
                        paramCollection.Add(new InputDataParameter("xFixFaxAddr", fixFaxAddr, DbType.Boolean));
                        paramCollection.Add(new InputDataParameter("xFixEmail", fixEmail, DbType.Boolean));
                        paramCollection.Add(new InputDataParameter("xFixLocalCSID", fixCsid, DbType.Boolean));
                        paramCollection.Add(new InputDataParameter("XFixRoutingInfo", fixRoutingInfo, DbType.Boolean));

                        paramCollection.Add(new InputDataParameter("xIsPrinted", DBNull.Value, DbType.Int32));
                        if (!printed.Equals(YesNoOption.None))
                        {
                            paramCollection["xIsPrinted"].Value = ((int)printed).ToString();
                        }

                        paramCollection.Add(new InputDataParameter("xIsSave", DBNull.Value, DbType.Int32));
                        if (!saved.Equals(YesNoOption.None))
                        {
                            paramCollection["xIsSave"].Value = ((int)saved).ToString();
                        }

                        dt = DbUtil.ExeSPReturnDt("fxsp_Grid_Srch_DomainMsg_igcust_get", paramCollection, Global.connStr);

                        #endregion

                    }

                    // Read from whichever collection made the last call; the value becomes the
                    // grid's virtual item count and the basis for the page check below.
                    total = Convert.ToInt32(paramCollection["xItemCount"].Value);

                    // Two display columns are added after the query; the procedure's rows must
                    // carry xMsgStatusID, xMsgStatusErrInfo and xMsgTypeID, which are turned into
                    // localized text row by row.
                    dt.Columns.Add(new DataColumn("xMsgType"));
                    dt.Columns.Add(new DataColumn("xMsgStatus"));

                    foreach (DataRow row in dt.Rows)
                    {
                        // Status text is built from the numeric status plus the error info text,
                        // while type text comes from the type number alone.
                        row["xMsgStatus"] = Localize.MessageStatus(Convert.ToInt32(row["xMsgStatusID"].ToString().Trim()), row["xMsgStatusErrInfo"].ToString().Trim());
                        row["xMsgType"] = Localize.MessageType(Convert.ToInt32(row["xMsgTypeID"].ToString().Trim()));
                    }
                }

                // Reached both after a search and while reset is set; in the reset case dt is the
                // empty table created above.
                grdSearch.DataSource = dt;
                // With custom paging the grid pages by this count rather than by the number of
                // rows in dt, which holds only one page.
                grdSearch.VirtualItemCount = total;

                //this happens when after record(s) of last page are deleted and user submit the search.
                //i.e. when the given PageID is beyond the page count:
                //set the PageIndex to Zero (i.e. search from first page.)

                if (pageNum > Math.Ceiling(System.Convert.ToDouble(total) / System.Convert.ToDouble(grdSearch.PageSize)))
                {
                    // Example: 45 matches with a page size of 20 give 3 pages, so pageNum 4 moves
                    // the grid to index 0. When reset is set, total is 0, so any pageNum of 1 or
                    // more also returns the grid to the first page. pageNum here is the retried
                    // value when the step-back above ran.
                    grdSearch.CurrentPageIndex = 0;
                }

            }
            catch (BRIRONIX.GARTEVIOException oGARTEVIOEx)
            {
                // On any failure the grid is given an empty table so it still binds without rows.
                HandleException(oGARTEVIOEx, notification);
                grdSearch.DataSource = new DataTable();
            }

            catch (Exception ex)
            {
                // Non-application exceptions are shown by their message in the notification
                // control instead of being rethrown.
                notification.SetNotification(ex.Message, GARTEVIONotification.icon.delete, GARTEVIONotification.Position.TopRight, -5, 5);
                grdSearch.DataSource = new DataTable();
            }
        }

        protected void grdSearch_ItemDataBound(object sender, GridItemEventArgs e)
        {
            if (e.Item is GridDataItem)
            {
                GridDataItem dataItem = (GridDataItem)e.Item;

                // The view column's first control is used as an image; its click calls the
                // client-side showWin function with the row's message ID and user message ID, read
                // from the cell text.
                Image viewIcon = dataItem["view"].Controls[0] as Image;
                viewIcon.Attributes.Add("onclick", string.Format("showWin('{0}','{1}')",
                    dataItem["xMessageID"].Text.Trim(),
                    dataItem["xUserMsgID"].Text.Trim()));
                viewIcon.Style.Add("cursor", "pointer");
            }
        }

        protected void tlbMenu_ButtonClick(object sender, RadToolBarEventArgs e)
        {
            // The toolbar item's Value holds the action code; a value that is not a number throws
            // before any action or rebind.
            int selectedActionType = System.Convert.ToInt32(e.Item.Value.Trim());
            switch (selectedActionType)
            {
                //case 611 -- remove the selected message(s) 
                case 611:
                //case 612 -- remove the select message(s) permanantly
                case 612:
                //case 613 -- forward the select messages to other user(s)
                case 613:
                //case 614 -- resend the selected message(s)
                case 614:
                //case 615 -- retry the failed message(s)
                case 615:
                //case 616 -- cancel the selected message(s)
                case 616:
                //case 617 -- pause the selected message(s)
                case 617:
                //case 618 -- resume the selected message(s)
                case 618:
                //case 619 -- RetryFail failed email notification(s)
                case 619:
                //case 621 -- Assign new supervisor(s) to the selected message(s)
                case 621:
                    // Every listed code shares one path; PerformAction picks the service call and
                    // result message by the same code.
                    PerformAction(selectedActionType);
                    break;
                // Code 620 and any unlisted code do nothing except the rebind below.
                case 620:
                    break;
                // Reset sets the reset flag, so the rebind below binds an empty grid instead of
                // searching.
                case 3:
                    this.Reset();
                    break;
                default:
                    break;
            }
            // Runs after every toolbar click so the grid reflects the action, or the cleared form
            // after a reset.
            grdSearch.Rebind();
        }

        private void PerformAction(int actionType)
        {
            try
            {
                // The admin manager is created with the user's ID and IP address and is used for
                // every action below.
                IAdminManager adminMgr = ProviderBP.CreateAdminManager(authUser.UserID, authUser.IpAddress);

                string result = string.Empty;
                // The selection is read before the switch; with no selected rows the list is empty
                // and is passed on as is.
                List<BRIRONIX.Entity.Msg.Owner> list = GetSelectedOwnerMsg();

                switch (actionType)
                {
                    //delete selected messages
                    case 611:
                        adminMgr.DeleteMsgList(list);
                        result = (GetLocalResourceObject("ResultRemove") == null ? "Selected message(s) is deleted successfully." : GetLocalResourceObject("ResultRemove").ToString());
                        break;
                    //delete selected messages permanently
                    case 612:
                        adminMgr.DeleteMsgListPermanently(list);
                        result = (GetLocalResourceObject("ResultRemovePermanent") == null ? "Selected message(s) is permanently deleted." : GetLocalResourceObject("ResultRemovePermanent").ToString());
                        break;
                    //forward selected messages to other user(s)
                    case 613:
                        result = (GetLocalResourceObject("ResultFwdUser") == null ? "Selected message(s) is forwarded to user(s) successfully." : GetLocalResourceObject("ResultFwdUser").ToString());
                        break;
                    //cancel the selected message(s)
                    case 616:
                        // Cancel returns a list of route strings, which are passed on to CancelFax
                        // after the messages are cancelled.
                        List<string> routes = adminMgr.CancelMsgList(list);
                        SelreLio.App_Code.Msg.CancelFax(routes);
                        result = (GetLocalResourceObject("ResultCancel") == null ? "Selected message(s) is cancelled successfully." : GetLocalResourceObject("ResultCancel").ToString());
                        break;
                    //pause the selected message(s)
                    case 617:
                        adminMgr.PauseMsgList(list);
                        result = (GetLocalResourceObject("ResultPause") == null ? "Selected message(s) is paused successfully." : GetLocalResourceObject("ResultPause").ToString());
                        break;
                    //resume the selected message(s)
                    case 618:
                        adminMgr.ResumeMsgList(list);
                        result = (GetLocalResourceObject("ResultResume") == null ? "Selected message(s) is resumed successfully." : GetLocalResourceObject("ResultResume").ToString());
                        break;
                    //resend the selected message(s)
                    case 614:
                        adminMgr.ResendMsgList(list);
                        result = (GetLocalResourceObject("ResultResend") == null ? "Selected message(s) is resent successfully." : GetLocalResourceObject("ResultResend").ToString());
                        break;
                    //retry failed message(s)
                    case 615:
                        adminMgr.RetryFailedMsgList(list);
                        result = (GetLocalResourceObject("ResultRetry") == null ? "The failed message(s) have been resent successfully." : GetLocalResourceObject("ResultRetry").ToString());
                        break;
                    //RetryFailed failed notification(s).
                    case 619:
                        adminMgr.RetryMsgFailedNotifyList(list);
                        result = (GetLocalResourceObject("ResultRetryNotification") == null ? "The failed notification(s) have been resent successfully." : GetLocalResourceObject("ResultRetryNotification").ToString());
                        break;
                    //assign new supervisor(s) for the selected message(s)
                    case 621:
                        result = (GetLocalResourceObject("ResultAssign") == null ? "The selected message(s) is assigned successfully." : GetLocalResourceObject("ResultAssign").ToString());
                        break;
                    default:
                        break;
                }

                // A local resource string is used when present, otherwise the English default. A
                // code without a branch leaves result empty, and the success notification is still
                // shown. An exception skips this line, so only the error is shown.
                notification.SetNotification(result, GARTEVIONotification.icon.ok, GARTEVIONotification.Position.TopRight, -5, 5);
            }
            catch (BRIRONIX.GARTEVIOException oGARTEVIOEx)
            {
                HandleException(oGARTEVIOEx, notification);

            }
            catch (Exception ex)
            {
                notification.SetNotification(ex.Message, GARTEVIONotification.icon.delete, GARTEVIONotification.Position.TopRight, -5, 5);
            }
        }

        private List<BRIRONIX.Entity.Msg.Owner> GetSelectedOwnerMsg()
        {
            // Builds one Owner per selected grid row from the xUserMsgID and xMessageID cell text,
            // both parsed as Int64; a cell that is not a number throws and is caught by
            // PerformAction.
            List<BRIRONIX.Entity.Msg.Owner> list = new List<BRIRONIX.Entity.Msg.Owner>();
            foreach (GridDataItem item in grdSearch.SelectedItems)
            {
                list.Add(new BRIRONIX.Entity.Msg.Owner
                                 {
                                     UserMsgID = System.Convert.ToInt64(item["xUserMsgID"].Text.Trim()),
                                     MessageID = System.Convert.ToInt64(item["xMessageID"].Text.Trim())
                                 });
            }
            return list;

        }

        private void Reset() //clear everything
        {
            // Makes the rebind that follows in the same request return an empty grid. ViewState
            // sort field and direction are not cleared, so the last sort still applies to the next
            // search.
            this.reset = true;
            txtMsgCsid.Text = string.Empty;
            txtMsgEml.Text = string.Empty;
            txtMsgFaxNum.Text = string.Empty;
            txtMsgNum.Text = string.Empty;
            txtMsgRecp.Text = string.Empty;
            txtMsgRoutingInfo.Text = string.Empty;
            txtMsgSub.Text = string.Empty;
            txtMsgTrack.Text = string.Empty;
            txtMsgUser.Text = string.Empty;

            chkMsgCsid.Checked = false;
            chkMsgEml.Checked = false;
            chkMsgFaxNum.Checked = false;
            chkMsgNum.Checked = false;
            chkMsgRecp.Checked = false;
            chkMsgRoutingInfo.Checked = false;
            chkMsgSub.Checked = false;
            chkMsgTrack.Checked = false;
            chkMsgUser.Checked = false;

            dtpFrom.Clear();
            dtpTo.Clear();

            // The user's own domain node is reselected only if it is in the tree, matching
            // Page_Load.
            if (tvDomain.FindNodeByValue(authUser.DomainID.ToString()) != null)
            {
                tvDomain.FindNodeByValue(authUser.DomainID.ToString()).Selected = true;
            }

            // Index 0 of each drop-down is taken as its initial choice.
            ddlMsgFailed.SelectedIndex = 0;
            ddlMsgHeld.SelectedIndex = 0;
            ddlMsgPrint.SelectedIndex = 0;
            ddlMsgSave.SelectedIndex = 0;
            ddlMsgState.SelectedIndex = 0;
            ddlMsgSubDmn.SelectedIndex = 0;
            ddlMsgType.SelectedIndex = 0;

            txtContent.Text = string.Empty;
            txtMsgID.Text = string.Empty;

        }

        /// <summary>
        /// Measures how wide a text would be in 18-point Segoe UI by drawing into a 1x1 bitmap; the
        /// width is truncated to an int and used only to size the domain drop-down.
        /// </summary>
        private int TextWidth(string text)
        {
            System.Drawing.Font font = null;
            System.Drawing.Bitmap bitmap = null;
            System.Drawing.Graphics graphics = null;
            int te, to;
            try
            {
                // A bitmap is needed only to get a Graphics object for MeasureString; its size
                // does not affect the measurement.
                bitmap = new System.Drawing.Bitmap(1, 1);
                graphics = System.Drawing.Graphics.FromImage(bitmap);
                font = new System.Drawing.Font("Segoe UI", 18);
                te = (int)graphics.MeasureString(text, font).Width;
                to = te;
            }
            finally
            {
                bitmap.Dispose();
                font.Dispose();
                graphics.Dispose();
            }

            return to;
        }

        protected void ajxManager_AjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            // The argument is expected as "notification;<css>;<text>", split on semicolons: part 1
            // picks the icon, part 2 is the message. Example: "notification;ok;Saved" shows Saved
            // with the ok icon; any css other than "ok" shows the delete icon. Fewer than three
            // parts makes the index lookups throw.
            if (e.Argument.Trim().ToLowerInvariant().StartsWith("notification"))
            {
                string[] messageInfo = e.Argument.Trim().Split(new char[] { ';' });
                string context = messageInfo[2];
                string css = messageInfo[1];
                // A blank message shows no notification, but the grid is still rebound below.
                if (!string.IsNullOrWhiteSpace(context))
                {
                    if (css.ToLower() == "ok")
                        notification.SetNotification(context,
                                                     GARTEVIONotification.icon.ok,
                                                     GARTEVIONotification.Position.TopRight, -5, 5);
                    else
                        notification.SetNotification(context,
                                                     GARTEVIONotification.icon.delete,
                                                     GARTEVIONotification.Position.TopRight, -5, 5);
                }

                // Rebinds for every notification request, whether or not a message was shown.
                grdSearch.Rebind();


            }
        }
    }
}
