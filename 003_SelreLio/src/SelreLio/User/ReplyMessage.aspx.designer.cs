namespace SelreLio.User
{
    public partial class ReplyMessage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager scriptmanager;
        protected global::Telerik.Web.UI.RadScriptBlock srcBlock;
        protected global::Telerik.Web.UI.RadToolBar toolbarMenu;
        protected global::Telerik.Web.UI.RadToolBar toolbarHelp;
        protected global::System.Web.UI.WebControls.ValidationSummary vsSave;
        protected global::SelreLio.GARTEVIONotification notification;
        protected global::SelreLio.title_gridsize titlegridsize;
        protected global::System.Web.UI.WebControls.Panel pnlData;
        protected global::System.Web.UI.WebControls.Label lblSubject;
        protected global::Telerik.Web.UI.RadTextBox txtSubject;
        protected global::System.Web.UI.WebControls.Label lblNote;
        protected global::Telerik.Web.UI.RadTextBox txtNote;
        protected global::System.Web.UI.WebControls.Label lblPriority;
        protected global::Telerik.Web.UI.RadComboBox ddlPriority;
        protected global::System.Web.UI.WebControls.Label lblOnHold;
        protected global::Telerik.Web.UI.RadComboBox ddlOnHold;
        protected global::System.Web.UI.WebControls.Label lblScheduleDate;
        protected global::Telerik.Web.UI.RadDateTimePicker dtpDelay;
        protected global::System.Web.UI.WebControls.Label lblCoverPage;
        protected global::Telerik.Web.UI.RadComboBox ddlCoverPage;
        protected global::SelreLio.Common.UserControl.FXGrid grdMsg;
        protected global::System.Web.UI.WebControls.HyperLink hlView;
        protected global::Telerik.Web.UI.RadComboBox ddlSenderNumber;
        protected global::System.Web.UI.WebControls.Label lblNoRecords;
        protected global::System.Web.UI.WebControls.HiddenField hfTop;
        protected global::System.Web.UI.WebControls.HiddenField hfLeft;
        protected global::Telerik.Web.UI.RadAjaxManager AjaxManager;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel AjaxLoadingPanel;
        protected global::System.Web.UI.WebControls.Image imgAjax;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel AjaxLoadingPanel1;
    }
}
