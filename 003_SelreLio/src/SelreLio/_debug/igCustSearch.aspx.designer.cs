namespace SelreLio._debug
{
    public partial class igCustSearch
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadAjaxManager ajxManager;
        protected global::SelreLio.GARTEVIONotification notification;
        protected global::Telerik.Web.UI.RadToolBar tlbMenu;
        protected global::System.Web.UI.WebControls.HiddenField hfBasic;
        protected global::System.Web.UI.WebControls.TextBox txtMsgID;
        protected global::System.Web.UI.WebControls.TextBox txtMsgUser;
        protected global::System.Web.UI.WebControls.CheckBox chkMsgUser;
        protected global::System.Web.UI.WebControls.TextBox txtMsgNum;
        protected global::System.Web.UI.WebControls.CheckBox chkMsgNum;
        protected global::System.Web.UI.WebControls.TextBox txtMsgTrack;
        protected global::System.Web.UI.WebControls.CheckBox chkMsgTrack;
        protected global::System.Web.UI.WebControls.TextBox txtMsgFaxNum;
        protected global::System.Web.UI.WebControls.CheckBox chkMsgFaxNum;
        protected global::System.Web.UI.WebControls.TextBox txtMsgSub;
        protected global::System.Web.UI.WebControls.CheckBox chkMsgSub;
        protected global::System.Web.UI.WebControls.TextBox txtContent;
        protected global::Telerik.Web.UI.RadComboBox ddlDomain;
        protected global::Telerik.Web.UI.RadComboBox ddlMsgSubDmn;
        protected global::Telerik.Web.UI.RadDateTimePicker dtpFrom;
        protected global::Telerik.Web.UI.RadDateTimePicker dtpTo;
        protected global::System.Web.UI.WebControls.TextBox txtMsgRecp;
        protected global::System.Web.UI.WebControls.CheckBox chkMsgRecp;
        protected global::System.Web.UI.WebControls.TextBox txtMsgEml;
        protected global::System.Web.UI.WebControls.CheckBox chkMsgEml;
        protected global::System.Web.UI.WebControls.TextBox txtMsgCsid;
        protected global::System.Web.UI.WebControls.CheckBox chkMsgCsid;
        protected global::System.Web.UI.WebControls.TextBox txtMsgRoutingInfo;
        protected global::System.Web.UI.WebControls.CheckBox chkMsgRoutingInfo;
        protected global::Telerik.Web.UI.RadComboBox ddlMsgState;
        protected global::Telerik.Web.UI.RadComboBox ddlMsgType;
        protected global::Telerik.Web.UI.RadComboBox ddlMsgFailed;
        protected global::Telerik.Web.UI.RadComboBox ddlMsgHeld;
        protected global::Telerik.Web.UI.RadComboBox ddlMsgPrint;
        protected global::Telerik.Web.UI.RadComboBox ddlMsgSave;
        protected global::SelreLio.Common.UserControl.FXGrid grdSearch;
    }
}
