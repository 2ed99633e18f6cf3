/*
 * Lists the messages a user can reply to in a paged, sortable grid and sends an acknowledgement
 * for each selected row, with a cover page, subject, note, priority, delay and hold setting. On
 * the first request Page_Load fills the cover page and priority combos, stores the configured
 * defaults in ViewState and rebinds the grid. Each rebind runs grdMsg_NeedDataSource, which
 * fetches one page from the grid retrieval, and then grdMsg_ItemDataBound, which fills each row's
 * sender number combo from the contact's fax addresses or from the caller ID and CSID. The reply
 * toolbar button reads those combos back for every selected row, calls SendAcknowledgement, then
 * restores the inputs to the stored defaults and rebinds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
namespace SelreLio.User
{
    public partial class ReplyMessage : SessionManagementBase
    {
        /// <summary>
        /// Built again on every Page_Load, postbacks included, because instance fields do not
        /// survive between requests; the reply handler uses it to send acknowledgements.
        /// </summary>
        private BRIRONIX.BP.UserManager usrMgr;
        /// <summary>
        /// Created in Page_Load and created again inside the reply handler and for each data row in
        /// grdMsg_ItemDataBound.
        /// </summary>
        private BRIRONIX.BP.IF.Retr.IObjRetrieval objRetr;
        /// <summary>
        /// Set only by grdMsg_SortCommand and not persisted, so it is non-null only during the
        /// postback that sorts; otherwise NeedDataSource falls back to the grid's own sort
        /// expressions.
        /// </summary>
        private Telerik.Web.UI.GridSortExpression sortExpression;
        /// <summary>
        /// Configured default cover page value, kept in ViewState so the reset after a reply can
        /// restore it without reading config again; empty string when never stored.
        /// </summary>
        private string DefaultCP
        {
            get
            {
                object o = ViewState["DefaultCP"];
                if (o == null)
                {
                    return String.Empty;
                }
                return (string)o;
            }
            set
            {
                ViewState["DefaultCP"] = value; 
            }
        }
        /// <summary>
        /// Configured default priority value, kept in ViewState for the same reset; empty string
        /// when never stored.
        /// </summary>
        private string DefaultPriority
        {
            get
            {
                object o = ViewState["DefaultPriority"];
                if (o == null)
                {
                    return String.Empty;
                }
                return (string)o;
            }
            set
            {
                ViewState["DefaultPriority"] = value;
            }
        }

        /// <summary>
        /// Default address type for reply recipients, stored on first load; falls back to the Fax
        /// member when ViewState holds nothing.
        /// </summary>
        private BRIRONIX.Entity.Sdk.AddressType DefaultFaxFormat
        {
            get
            {
                object o = ViewState["DefaultFaxFormat"];
                if (o == null)
                {
                    return BRIRONIX.Entity.Sdk.AddressType.Fax;
                }
                return (BRIRONIX.Entity.Sdk.AddressType)o;
            }
            set
            {
                ViewState["DefaultFaxFormat"] = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            usrMgr = new BRIRONIX.BP.UserManager(authUser.UserID, authUser.IpAddress);
            objRetr = BRIRONIX.BP.ProviderBP.CreateObjRetrieval(authUser.UserID);
            if (!Page.IsPostBack)
            {
                titlegridsize.BindXml();
                List<BRIRONIX.BL.Data.RetrieveTypes> lstRetrTypes = new List<BRIRONIX.BL.Data.RetrieveTypes>();
                //cover page and priority list
                lstRetrTypes.Add(BRIRONIX.BL.Data.RetrieveTypes.UserCoverPages);
                lstRetrTypes.Add(BRIRONIX.BL.Data.RetrieveTypes.MsgPriority);
                List<System.Collections.IDictionary> lstDataSrc = BRIRONIX.BL.Data.DataRetrieval.GetUserDataSources(authUser.UserID, lstRetrTypes);
                // Stored as a string here; NeedDataSource converts it to an int page size only
                // when it is non-empty.
                titlegridsize.GridPageSize = objRetr.GetConfigValue(authUser.UserID, "USER.DEFAULT.GRID.PAGE.SIZE");
                //COVER PAGE
                ddlCoverPage.DataSource = lstDataSrc[0];
                // The code reads index 0 as cover pages and index 1 as priorities, matching the
                // order the types were added to lstRetrTypes.
                ddlCoverPage.DataBind();
                this.DefaultCP = objRetr.GetConfigValue(authUser.UserID, "USER.DEFAULT.COVER.PAGE");
                // When the configured cover page is not among the bound items, the first item is
                // selected instead.
                if (ddlCoverPage.FindItemByValue(this.DefaultCP) != null)
                {
                    ddlCoverPage.FindItemByValue(this.DefaultCP).Selected = true;
                }
                else
                {
                    ddlCoverPage.SelectedIndex = 0;
                }
                //PRIORITY
                ddlPriority.DataSource = lstDataSrc[1];
                ddlPriority.DataBind();
                this.DefaultPriority = objRetr.GetConfigValue(authUser.UserID, "QUEUE.PRIORITY");
                // Unlike the cover page, a priority default that is not found has no fallback, so
                // the combo keeps whatever selection binding gave it.
                if (ddlPriority.FindItemByValue(this.DefaultPriority) != null)
                {
                    ddlPriority.FindItemByValue(this.DefaultPriority).Selected = true;
                }

                // Enum.Parse accepts a member name or a numeric string and throws if the config
                // value matches neither, so a bad setting fails the first page load.
                this.DefaultFaxFormat = (BRIRONIX.Entity.Sdk.AddressType)Enum.Parse(typeof(BRIRONIX.Entity.Sdk.AddressType), objRetr.GetConfigValue(authUser.UserID, "FAX.SEND.DEFAULT.ADDR.TYPE"));

                // Triggers NeedDataSource and then ItemDataBound for each row of the first page.
                grdMsg.Rebind();
            }
        }

        /// <summary>
        /// Only a button whose value is "reply" in any letter case sends; any other button skips
        /// straight to resetting the inputs and rebinding the grid.
        /// </summary>
        protected void toolbarMenu_ButtonClick(object sender, Telerik.Web.UI.RadToolBarEventArgs e)
        {
            if (e.Item.Value.ToLowerInvariant().Equals("reply"))
            {
                try
                {
                    objRetr = BRIRONIX.BP.ProviderBP.CreateObjRetrieval(authUser.UserID);

                    foreach (Telerik.Web.UI.GridDataItem dtItem in grdMsg.SelectedItems)
                    {
                        Telerik.Web.UI.RadComboBox dropNumber = dtItem.FindControl("ddlSenderNumber") as Telerik.Web.UI.RadComboBox;
                        // A row is skipped without notice when both the chosen item value and the
                        // typed text are blank, for example a row whose combo got no items and
                        // where nothing was typed.
                        if (!String.IsNullOrEmpty(dropNumber.SelectedValue.Trim()) || !String.IsNullOrEmpty(dropNumber.Text.Trim()))
                        {
                            string senderName = dtItem["xSenderName"].Text.Trim();
                            string senderCompany = String.Empty;
                            string senderEmailVal = String.Empty;
                            // A value exists when an item from the list was chosen; otherwise the
                            // typed text is used as the number to reply to.
                            string senderSelectedFaxNumber = dropNumber.SelectedValue.Trim(); //From users contact list
                            //if its empty then its from manually entered fax address
                            if (String.IsNullOrEmpty(senderSelectedFaxNumber)) //To be replied to
                            {
                                senderSelectedFaxNumber = dropNumber.Text.Trim();
                            }

                            bool IsReceiveReceipt = false; bool IsSendReceipt = false;
                            // Starts from the stored default; only a selected item carrying an
                            // AddrType attribute, which ItemDataBound sets on contact fax
                            // addresses, overrides it, so Caller ID and CSID items keep the
                            // default.
                            BRIRONIX.Entity.Sdk.AddressType addrType = this.DefaultFaxFormat; //required because minibrowser is not posting back

                            // The character-set Trim strips leading and trailing '&', 'n', 'b',
                            // 's', 'p' and ';' characters, so a cell rendered as "&nbsp;" becomes
                            // empty and counts as no contact, as does "-1".
                            if (!String.IsNullOrEmpty(dtItem["xContactID"].Text.Trim(new char[] { '&', 'n', 'b', 's', 'p', ';' })) && !dtItem["xContactID"].Text.Trim().Equals("-1"))
                            {
                                //get contact information
                                BRIRONIX.Entity.Dir.Contact c = objRetr.GetContact(Convert.ToInt64(dtItem["xContactID"].Text.Trim()));
                                // With a contact, its company and display name replace the name
                                // shown in the grid, and the email value is taken from the first
                                // address in its list, whatever its type.
                                senderCompany = c.CompName;
                                senderName = c.DisplayName;
                                if (c.AddressList.Count > 0)
                                {
                                    senderEmailVal = c.AddressList[0].CanonicalAddress;
                                    
                                }
                                // Receipt flags come from the contact; without a contact both stay
                                // false.
                                IsReceiveReceipt = c.IsRRFOn;
                                IsSendReceipt = c.IsRRSOn;
                                
                                if (dropNumber.SelectedItem != null && !String.IsNullOrEmpty(dropNumber.SelectedItem.Attributes["AddrType"]))
                                {
                                    addrType = (BRIRONIX.Entity.Sdk.AddressType)Enum.Parse(typeof(BRIRONIX.Entity.Sdk.AddressType),
                                                    dropNumber.SelectedItem.Attributes["AddrType"].Trim());
                                }
                            }

                            // One recipient per selected row, whose display and canonical address
                            // are both the chosen or typed number.
                            List<BRIRONIX.Entity.Msg.OBRecipient> lstRecipient
                                = new List<BRIRONIX.Entity.Msg.OBRecipient>();
                            lstRecipient.Add(new BRIRONIX.Entity.Msg.OBRecipient
                            {
                                CompanyName = senderCompany,
                                Name = senderName,
                                DisplayAddr = senderSelectedFaxNumber,
                                CanonicalAddr = senderSelectedFaxNumber,
                                AddressType = (int)addrType,
                                IsRRFOn = IsReceiveReceipt,
                                IsRRSOn = IsSendReceipt
                            });
                            
                            //attachments
                            List<BRIRONIX.Entity.Msg.OBDocument> lstDocs
                                = new List<BRIRONIX.Entity.Msg.OBDocument>(); 

                            //cover page attachment
                            BRIRONIX.Entity.Doc.Document doc = objRetr.GetDocument(Convert.ToInt64(ddlCoverPage.SelectedValue.Trim()));
                            // The cover page document is loaded by the ID selected in
                            // ddlCoverPage; IsMerge is true only when that document's type ID
                            // equals the CoverPage doc type, and it is the only attachment, at
                            // sequence 1.
                            BRIRONIX.Entity.Msg.OBDocument obDoc = new BRIRONIX.Entity.Msg.OBDocument
                            {
                                DocType = BRIRONIX.Entity.Msg.DocTypes.CoverPage,
                                FileName = doc.DocName,
                                AttachSourcePath =  doc.UploadPath,
                                DocumentID = doc.DocumentID,
                                FileBytes = doc.FileBytes,
                                IsMerge = doc.DocTypeID == (int)BRIRONIX.Entity.Msg.DocTypes.CoverPage,
                                Remove1stPage = false,
                                Sequence = 1, //cover page has got sequence as 1
                                StorageID = doc.StorageID
                            };
                            lstDocs.Add(obDoc);

                            //send acknowledgement
                            usrMgr.SendAcknowledgement(txtSubject.Text.Trim(), txtNote.Text.Trim(), lstRecipient, lstDocs, Convert.ToInt32(ddlPriority.SelectedValue.Trim()), 
                                        !dtpDelay.SelectedDate.HasValue ? String.Empty : dtpDelay.SelectedDate.Value.ToString(), Convert.ToBoolean(ddlOnHold.SelectedValue.Trim()), 
                                        Convert.ToInt64(dtItem["xMessageID"].Text.Trim()), Convert.ToInt64(dtItem["xUserMsgID"].Text.Trim()));
                        }
                    }

                    // Shown once after the loop, whether zero, one or many rows were actually
                    // sent.
                    notification.SetNotification("Acknowledgement is sent.", GARTEVIONotification.icon.ok, GARTEVIONotification.Position.TopRight, 0, 0);
                }
                catch (Exception err)
                {
                    // Any exception stops the loop, so rows handled before it have already been
                    // sent; returning here skips the reset and rebind, leaving the subject, note
                    // and settings in place.
                    notification.SetNotification(err.Message, GARTEVIONotification.icon.warning, GARTEVIONotification.Position.TopRight, -5, -5);
                    return;
                }
            }

            //reset views
            txtNote.Text = String.Empty;
            // Reached after a successful reply or for any other toolbar button.
            txtSubject.Text = String.Empty;
            // An empty or unmatched default cover page both fall back to the first item.
            if (String.IsNullOrEmpty(this.DefaultCP))
            {
                ddlCoverPage.SelectedIndex = 0;
            }
            else if (ddlCoverPage.FindItemByValue(this.DefaultCP) != null)
            {
                ddlCoverPage.FindItemByValue(this.DefaultCP).Selected = true;
            }
            else
            {
                ddlCoverPage.SelectedIndex = 0;
            }
            // The hold combo goes back to its second item.
            ddlOnHold.SelectedIndex = 1;
            dtpDelay.Clear();
            // An empty default priority selects the first item; a default that is set but not
            // found leaves the current selection as it is.
            if (String.IsNullOrEmpty(this.DefaultPriority))
            {
                ddlPriority.SelectedIndex = 0;
            }
            else if (ddlPriority.FindItemByValue(this.DefaultPriority) != null)
            {
                ddlPriority.FindItemByValue(this.DefaultPriority).Selected = true;
            }
            // Rebinding refetches the page so the grid reflects the rows after the reply.
            grdMsg.Rebind();
        }
        /// <summary>
        /// Paging and sorting are done by the retrieval call, not in memory: only one page of rows
        /// is fetched, and VirtualItemCount tells the grid the total.
        /// </summary>
        protected void grdMsg_NeedDataSource(object sender, Telerik.Web.UI.GridNeedDataSourceEventArgs e)
        {

            if (!string.IsNullOrEmpty(titlegridsize.GridPageSize))
                grdMsg.PageSize = Convert.ToInt32(titlegridsize.GridPageSize);

            string pgSiz = grdMsg.PageSize.ToString();
            // CurrentPageIndex is zero-based and the retrieval takes a one-based page, so index 0
            // is sent as page "1".
            string pgNum = (grdMsg.CurrentPageIndex + 1).ToString();
            string sortField = string.Empty;
            string sortOrder = string.Empty;
            // A sort chosen in this postback wins; otherwise the first of the grid's existing sort
            // expressions is used; with neither, both field and order stay empty.
            if (sortExpression != null) //sorting
            {
                sortField = sortExpression.FieldName;
                sortOrder = sortExpression.SortOrder.ToString();
            }
            else if (grdMsg.MasterTableView.SortExpressions.Count > 0) //existing sorting
            {
                sortField = grdMsg.MasterTableView.SortExpressions[0].FieldName;
                sortOrder = grdMsg.MasterTableView.SortExpressions[0].SortOrder.ToString();
            }

            int virtualRowCount = 0;
            BRIRONIX.BP.IF.Retr.IGridRetrieval gridRetr = BRIRONIX.BP.ProviderBP.CreateGridRetrieval(authUser.UserID);
            DataTable dtTmp = gridRetr.GetUserReplyGrid(Convert.ToInt32(pgNum), Convert.ToInt32(pgSiz), sortField, sortOrder, out virtualRowCount);
            // If the requested page comes back empty and is not the first, the previous page is
            // fetched once; for example, after replying to the last row on page 3, page 2 is
            // loaded instead. It steps back only one page.
            if (dtTmp.Rows.Count == 0 && int.Parse(pgNum)>1)
            {
                pgNum = (int.Parse(pgNum) - 1).ToString();
                dtTmp = gridRetr.GetUserReplyGrid(Convert.ToInt32(pgNum), Convert.ToInt32(pgSiz), sortField, sortOrder, out virtualRowCount);
            }
            grdMsg.DataSource = dtTmp;
            grdMsg.VirtualItemCount = virtualRowCount;
            // Resets to the first page when the page number exceeds the page count: with 25 rows
            // and a page size of 10, ceil(2.5) = 3 pages, so page 4 sets the index to 0. With 0
            // rows the count is 0 and any page resets.
            if (int.Parse(pgNum) > Math.Ceiling(Convert.ToDouble(grdMsg.VirtualItemCount) / (double.Parse(pgSiz))))
            {
                grdMsg.CurrentPageIndex = 0;
            }
        }

        /// <summary>
        /// Runs once per grid item; only data rows get the cell cleanup, the sender number list and
        /// the view link.
        /// </summary>
        protected void grdMsg_ItemDataBound(object sender, Telerik.Web.UI.GridItemEventArgs e)
        {
            if (e.Item is Telerik.Web.UI.GridDataItem)
            {
                objRetr = BRIRONIX.BP.ProviderBP.CreateObjRetrieval(authUser.UserID);
                //build the senders number drop list
                var dtItem = e.Item as Telerik.Web.UI.GridDataItem;

                for (int count = 0; count < dtItem.OwnerTableView.Columns.Count; count++)
                {
                    // Every column of the row is visited, so the tooltip equals the cell text for
                    // every cell.
                    var col = dtItem.OwnerTableView.Columns[count];
                    //remove datarowview - strange behaviour
                    if (dtItem[col].Text.Trim().ToUpper(new CultureInfo("en-US")).Equals("SYSTEM.DATA.DATAROWVIEW"))
                    {
                        dtItem[col].Text = String.Empty;
                    }
                    //bind tooltip
                    dtItem[col].ToolTip = dtItem[col].Text.Trim().Replace("<nobr>", String.Empty).Replace("</nobr>", String.Empty).Replace("&nbsp;", String.Empty);
                }

                Telerik.Web.UI.RadComboBox dropNumber = dtItem.FindControl("ddlSenderNumber") as Telerik.Web.UI.RadComboBox;
                if (dropNumber != null)
                {
                    //build fax number list from contact address
                    if (!String.IsNullOrEmpty(dtItem["xContactID"].Text.Trim(new char[] { '&', 'n', 'b', 's', 'p', ';' })) && !dtItem["xContactID"].Text.Equals("-1"))
                    {
                        //get contact information
                        BRIRONIX.Entity.Dir.Contact c = objRetr.GetContact(Convert.ToInt64(dtItem["xContactID"].Text.Trim()));
                        foreach (BRIRONIX.Entity.Dir.ContactAddress addr in c.AddressList)
                        {
                            // Only Fax and RawFax addresses are offered; the text labels which
                            // kind, the value is the canonical address, and the AddrType attribute
                            // is what the reply handler parses back into an AddressType.
                            if (addr.AddressTypeID == (int)BRIRONIX.Entity.Sdk.AddressType.Fax || addr.AddressTypeID == (int)BRIRONIX.Entity.Sdk.AddressType.RawFax)
                            {
                                Telerik.Web.UI.RadComboBoxItem item = new Telerik.Web.UI.RadComboBoxItem(String.Format("{0} ({1})", addr.DisplayAddress, addr.AddressTypeID == (int)BRIRONIX.Entity.Sdk.AddressType.RawFax ? "Raw Fax" : "Fax"), addr.CanonicalAddress);
                                item.Attributes["AddrType"] = addr.AddressTypeID.ToString();
                                item.Attributes["RowIndex"] = dtItem.ItemIndex.ToString();
                                dropNumber.Items.Add(item);
                            }
                        }
                    }

                    //build fax number from miscinfo
                    if (dropNumber.Items.Count == 0)
                    {
                        if (!dtItem["xCallerID"].Text.Trim().ToLowerInvariant().Equals("&nbsp;"))
                        {
                            dropNumber.Items.Add(new Telerik.Web.UI.RadComboBoxItem(String.Format("{0} (Caller ID)", dtItem["xCallerID"].Text.Trim()), dtItem["xCallerID"].Text.Trim()));
                        }
                        if (!dtItem["xRemoteCSID"].Text.Trim().ToLowerInvariant().Equals("&nbsp;"))
                        {
                            dropNumber.Items.Add(new Telerik.Web.UI.RadComboBoxItem(String.Format("{0} (CSID)", dtItem["xRemoteCSID"].Text.Trim()), dtItem["xRemoteCSID"].Text.Trim()));
                        }
                    }

                    //set the default selection for the senders number
                    if (dropNumber.Items.Count > 0)
                        dropNumber.SelectedIndex = 0;
                }

                //view link
                System.Web.UI.WebControls.HyperLink hl = dtItem.FindControl("hlView") as System.Web.UI.WebControls.HyperLink;
                // The link does not navigate; clicking it calls the client-side OpenViewer with
                // the message ID and user message ID from the row.
                if (hl != null)
                {
                    hl.Attributes["href"] = "#";
                    hl.Attributes["onclick"] = String.Format("OpenViewer('{0}', '{1}')", 
                            dtItem["xMessageID"].Text.Trim(), dtItem["xUserMsgID"].Text.Trim());
                }
            }
        }
        /// <summary>
        /// The new sort is kept in the sortExpression field for this request only; the Rebind here
        /// runs NeedDataSource, which reads that field before the grid's stored expressions.
        /// </summary>
        protected void grdMsg_SortCommand(object source, Telerik.Web.UI.GridSortCommandEventArgs e)
        {
            sortExpression = new Telerik.Web.UI.GridSortExpression();
            sortExpression.SortOrder = e.NewSortOrder;
            sortExpression.FieldName = e.SortExpression;
            grdMsg.Rebind();
        }
    }
}
