<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="igCustSearch.aspx.cs" Inherits="SelreLio._debug.igCustSearch" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="SelreLio" Namespace="SelreLio" TagPrefix="fx" %>
<%@ Register Assembly="SelreLio" Namespace="SelreLio.Common.UserControl" TagPrefix="fx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Domain Message Search</title>
</head>
<body>
    <form id="form1" runat="server">
        <telerik:RadAjaxManager ID="ajxManager" runat="server" OnAjaxRequest="ajxManager_AjaxRequest" />
        <fx:GARTEVIONotification ID="notification" runat="server" />
        <telerik:RadToolBar ID="tlbMenu" runat="server" OnButtonClick="tlbMenu_ButtonClick">
            <Items>
                <telerik:RadToolBarButton Text="Search" Value="0" />
                <telerik:RadToolBarButton Text="Reset" Value="3" />
                <telerik:RadToolBarButton Text="Remove" Value="611" />
                <telerik:RadToolBarButton Text="Remove permanently" Value="612" />
                <telerik:RadToolBarButton Text="Forward to user(s)" Value="613" />
                <telerik:RadToolBarButton Text="Resend" Value="614" />
                <telerik:RadToolBarButton Text="Retry failed" Value="615" />
                <telerik:RadToolBarButton Text="Cancel" Value="616" />
                <telerik:RadToolBarButton Text="Pause" Value="617" />
                <telerik:RadToolBarButton Text="Resume" Value="618" />
                <telerik:RadToolBarButton Text="Retry failed notification(s)" Value="619" />
                <telerik:RadToolBarButton Text="Assign supervisor(s)" Value="621" />
            </Items>
        </telerik:RadToolBar>
        <%-- 1: basic search (the user's own domain and sub-domains); 0: the domain fields below apply too. --%>
        <asp:HiddenField ID="hfBasic" runat="server" Value="1" />
        <table>
            <tr><td>Message ID</td><td><asp:TextBox ID="txtMsgID" runat="server" /></td></tr>
            <tr><td>User</td><td><asp:TextBox ID="txtMsgUser" runat="server" /> <asp:CheckBox ID="chkMsgUser" runat="server" Text="Exact" /></td></tr>
            <tr><td>Message number</td><td><asp:TextBox ID="txtMsgNum" runat="server" /> <asp:CheckBox ID="chkMsgNum" runat="server" Text="Exact" /></td></tr>
            <tr><td>Tracking (comma separated)</td><td><asp:TextBox ID="txtMsgTrack" runat="server" /> <asp:CheckBox ID="chkMsgTrack" runat="server" Text="Exact" /></td></tr>
            <tr><td>Fax number</td><td><asp:TextBox ID="txtMsgFaxNum" runat="server" /> <asp:CheckBox ID="chkMsgFaxNum" runat="server" Text="Exact" /></td></tr>
            <tr><td>Subject</td><td><asp:TextBox ID="txtMsgSub" runat="server" /> <asp:CheckBox ID="chkMsgSub" runat="server" Text="Exact" /></td></tr>
            <tr><td>Content</td><td><asp:TextBox ID="txtContent" runat="server" /></td></tr>
            <tr><td>Domain</td><td>
                <telerik:RadComboBox ID="ddlDomain" runat="server">
                    <ItemTemplate><telerik:RadTreeView ID="tvDomain" runat="server" /></ItemTemplate>
                    <Items><telerik:RadComboBoxItem Text="" /></Items>
                </telerik:RadComboBox>
                <telerik:RadComboBox ID="ddlMsgSubDmn" runat="server">
                    <Items>
                        <telerik:RadComboBoxItem Text="Include sub-domains" Value="1" />
                        <telerik:RadComboBoxItem Text="This domain only" Value="0" />
                    </Items>
                </telerik:RadComboBox></td></tr>
            <tr><td>From</td><td><telerik:RadDateTimePicker ID="dtpFrom" runat="server" /></td></tr>
            <tr><td>To</td><td><telerik:RadDateTimePicker ID="dtpTo" runat="server" /></td></tr>
            <tr><td>Recipient</td><td><asp:TextBox ID="txtMsgRecp" runat="server" /> <asp:CheckBox ID="chkMsgRecp" runat="server" Text="Exact" /></td></tr>
            <tr><td>Email</td><td><asp:TextBox ID="txtMsgEml" runat="server" /> <asp:CheckBox ID="chkMsgEml" runat="server" Text="Exact" /></td></tr>
            <tr><td>CSID</td><td><asp:TextBox ID="txtMsgCsid" runat="server" /> <asp:CheckBox ID="chkMsgCsid" runat="server" Text="Exact" /></td></tr>
            <tr><td>Routing info</td><td><asp:TextBox ID="txtMsgRoutingInfo" runat="server" /> <asp:CheckBox ID="chkMsgRoutingInfo" runat="server" Text="Exact" /></td></tr>
            <tr><td>Status</td><td>
                <telerik:RadComboBox ID="ddlMsgState" runat="server">
                    <Items><telerik:RadComboBoxItem Text="All" Value="" /></Items>
                </telerik:RadComboBox></td></tr>
            <tr><td>Type</td><td>
                <telerik:RadComboBox ID="ddlMsgType" runat="server">
                    <Items>
                        <telerik:RadComboBoxItem Text="All" Value="None" />
                        <telerik:RadComboBoxItem Text="Outbound" Value="Outbound" />
                        <telerik:RadComboBoxItem Text="Inbound" Value="Inbound" />
                    </Items>
                </telerik:RadComboBox></td></tr>
            <tr><td>Failed</td><td><telerik:RadComboBox ID="ddlMsgFailed" runat="server"><Items><telerik:RadComboBoxItem Text="All" Value="None" /><telerik:RadComboBoxItem Text="Yes" Value="Yes" /><telerik:RadComboBoxItem Text="No" Value="No" /></Items></telerik:RadComboBox></td></tr>
            <tr><td>Held</td><td><telerik:RadComboBox ID="ddlMsgHeld" runat="server"><Items><telerik:RadComboBoxItem Text="All" Value="None" /><telerik:RadComboBoxItem Text="Yes" Value="Yes" /><telerik:RadComboBoxItem Text="No" Value="No" /></Items></telerik:RadComboBox></td></tr>
            <tr><td>Printed</td><td><telerik:RadComboBox ID="ddlMsgPrint" runat="server"><Items><telerik:RadComboBoxItem Text="All" Value="None" /><telerik:RadComboBoxItem Text="Yes" Value="Yes" /><telerik:RadComboBoxItem Text="No" Value="No" /></Items></telerik:RadComboBox></td></tr>
            <tr><td>Saved</td><td><telerik:RadComboBox ID="ddlMsgSave" runat="server"><Items><telerik:RadComboBoxItem Text="All" Value="None" /><telerik:RadComboBoxItem Text="Yes" Value="Yes" /><telerik:RadComboBoxItem Text="No" Value="No" /></Items></telerik:RadComboBox></td></tr>
        </table>
        <fx:FXGrid ID="grdSearch" runat="server" AllowPaging="true" AllowSorting="true"
            OnNeedDataSource="grdSearch_NeedDataSource" OnItemDataBound="grdSearch_ItemDataBound" OnSortCommand="grdSearch_SortCommand">
            <MasterTableView>
                <Columns>
                    <telerik:GridClientSelectColumn />
                    <telerik:GridImageColumn UniqueName="view" AlternateText="View" ImageUrl="~/Images/view.png" />
                    <telerik:GridBoundColumn DataField="xMessageID" HeaderText="Message ID" />
                    <telerik:GridBoundColumn DataField="xUserMsgID" Display="false" />
                    <telerik:GridBoundColumn DataField="xMsgType" HeaderText="Type" />
                    <telerik:GridBoundColumn DataField="xMsgStatus" HeaderText="Status" />
                </Columns>
                <NoRecordsTemplate>No records to display.</NoRecordsTemplate>
            </MasterTableView>
        </fx:FXGrid>
    </form>
</body>
</html>
