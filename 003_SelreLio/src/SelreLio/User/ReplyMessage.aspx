<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReplyMessage.aspx.cs" Inherits="SelreLio.User.ReplyMessage" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="SelreLio" Namespace="SelreLio" TagPrefix="fx" %>
<%@ Register Assembly="SelreLio" Namespace="SelreLio.Common.UserControl" TagPrefix="fx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Reply to Received Faxes</title>
</head>
<body>
    <form id="form1" runat="server">
        <telerik:RadScriptManager ID="scriptmanager" runat="server" />
        <telerik:RadScriptBlock ID="srcBlock" runat="server" />
        <telerik:RadAjaxManager ID="AjaxManager" runat="server" />
        <telerik:RadAjaxLoadingPanel ID="AjaxLoadingPanel" runat="server">
            <asp:Image ID="imgAjax" runat="server" AlternateText="Loading..." />
        </telerik:RadAjaxLoadingPanel>
        <telerik:RadAjaxLoadingPanel ID="AjaxLoadingPanel1" runat="server" />
        <fx:title_gridsize ID="titlegridsize" runat="server" />
        <telerik:RadToolBar ID="toolbarMenu" runat="server" OnButtonClick="toolbarMenu_ButtonClick">
            <Items>
                <telerik:RadToolBarButton Text="Reply" Value="reply" />
            </Items>
        </telerik:RadToolBar>
        <telerik:RadToolBar ID="toolbarHelp" runat="server" />
        <asp:ValidationSummary ID="vsSave" runat="server" />
        <fx:GARTEVIONotification ID="notification" runat="server" />
        <asp:Panel ID="pnlData" runat="server">
            <asp:Label ID="lblSubject" runat="server" Text="Subject" AssociatedControlID="txtSubject" />
            <telerik:RadTextBox ID="txtSubject" runat="server" />
            <asp:Label ID="lblNote" runat="server" Text="Note" AssociatedControlID="txtNote" />
            <telerik:RadTextBox ID="txtNote" runat="server" TextMode="MultiLine" />
            <asp:Label ID="lblPriority" runat="server" Text="Priority" />
            <telerik:RadComboBox ID="ddlPriority" runat="server" DataTextField="Value" DataValueField="Key" />
            <asp:Label ID="lblOnHold" runat="server" Text="On hold" />
            <telerik:RadComboBox ID="ddlOnHold" runat="server">
                <Items>
                    <telerik:RadComboBoxItem Text="Yes" Value="True" />
                    <telerik:RadComboBoxItem Text="No" Value="False" Selected="true" />
                </Items>
            </telerik:RadComboBox>
            <asp:Label ID="lblScheduleDate" runat="server" Text="Send at" />
            <telerik:RadDateTimePicker ID="dtpDelay" runat="server" />
            <asp:Label ID="lblCoverPage" runat="server" Text="Cover page" />
            <telerik:RadComboBox ID="ddlCoverPage" runat="server" DataTextField="Value" DataValueField="Key" />
        </asp:Panel>
        <fx:FXGrid ID="grdMsg" runat="server" AllowPaging="true" AllowSorting="true"
            OnNeedDataSource="grdMsg_NeedDataSource" OnItemDataBound="grdMsg_ItemDataBound" OnSortCommand="grdMsg_SortCommand">
            <MasterTableView>
                <Columns>
                    <telerik:GridClientSelectColumn />
                    <telerik:GridBoundColumn DataField="xSenderName" HeaderText="Sender" />
                    <telerik:GridBoundColumn DataField="xCallerID" HeaderText="Caller ID" />
                    <telerik:GridBoundColumn DataField="xRemoteCSID" HeaderText="CSID" />
                    <telerik:GridTemplateColumn HeaderText="Reply to">
                        <ItemTemplate><telerik:RadComboBox ID="ddlSenderNumber" runat="server" AllowCustomText="true" /></ItemTemplate>
                    </telerik:GridTemplateColumn>
                    <telerik:GridTemplateColumn>
                        <ItemTemplate><asp:HyperLink ID="hlView" runat="server" Text="View" /></ItemTemplate>
                    </telerik:GridTemplateColumn>
                    <telerik:GridBoundColumn DataField="xContactID" Display="false" />
                    <telerik:GridBoundColumn DataField="xMessageID" Display="false" />
                    <telerik:GridBoundColumn DataField="xUserMsgID" Display="false" />
                </Columns>
                <NoRecordsTemplate><asp:Label ID="lblNoRecords" runat="server" Text="No received faxes to reply to." /></NoRecordsTemplate>
            </MasterTableView>
        </fx:FXGrid>
        <asp:HiddenField ID="hfTop" runat="server" />
        <asp:HiddenField ID="hfLeft" runat="server" />
    </form>
</body>
</html>
