<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DomainFaxUsage.aspx.cs" Inherits="BRIRONIX.CustomReports.DomainFaxUsage" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Domain Fax Usage</title>
</head>
<body>
    <form id="form1" runat="server">
        <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
        <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server" />
        <telerik:RadAjaxManager ID="ajxManager" runat="server" />
        <telerik:RadAjaxLoadingPanel ID="alp" runat="server" />
        <telerik:RadNotification ID="SuccessNotify" runat="server" />
        <telerik:RadNotification ID="ErrorNotify" runat="server" />
        <asp:Label ID="lblStartDate" runat="server" Text="Start date" AssociatedControlID="dpStartDate" />
        <telerik:RadDateTimePicker ID="dpStartDate" runat="server" />
        <asp:Label ID="lblEndDate" runat="server" Text="End date" AssociatedControlID="dpEndDate" />
        <telerik:RadDateTimePicker ID="dpEndDate" runat="server" />
        <telerik:RadButton ID="btnGenerate" runat="server" Text="Generate" OnClick="btnGenerate_Click" />
        <telerik:RadButton ID="btnExport" runat="server" Text="Export to CSV" OnClick="btnExport_Click" />
        <telerik:RadGrid ID="grdDomainUsage" runat="server">
            <MasterTableView>
                <Columns>
                    <telerik:GridBoundColumn DataField="xDomainName" HeaderText="Domain" />
                    <telerik:GridBoundColumn DataField="xDomainDesc" HeaderText="Description" />
                    <telerik:GridBoundColumn DataField="xTotalPageSent" HeaderText="Pages Sent" />
                    <telerik:GridBoundColumn DataField="xTotalPageReceived" HeaderText="Pages Received" />
                    <telerik:GridBoundColumn DataField="xTotalUsage" HeaderText="Total Usage" />
                </Columns>
                <NoRecordsTemplate>No records to display.</NoRecordsTemplate>
            </MasterTableView>
        </telerik:RadGrid>
    </form>
</body>
</html>
