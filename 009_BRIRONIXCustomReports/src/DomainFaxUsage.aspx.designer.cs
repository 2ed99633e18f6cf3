namespace BRIRONIX.CustomReports
{
    public partial class DomainFaxUsage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadCodeBlock RadCodeBlock1;
        protected global::System.Web.UI.WebControls.Label lblStartDate;
        protected global::Telerik.Web.UI.RadDateTimePicker dpStartDate;
        protected global::System.Web.UI.WebControls.Label lblEndDate;
        protected global::Telerik.Web.UI.RadDateTimePicker dpEndDate;
        protected global::Telerik.Web.UI.RadButton btnGenerate;
        protected global::Telerik.Web.UI.RadButton btnExport;
        protected global::Telerik.Web.UI.RadGrid grdDomainUsage;
        protected global::Telerik.Web.UI.RadNotification SuccessNotify;
        protected global::Telerik.Web.UI.RadNotification ErrorNotify;
        protected global::Telerik.Web.UI.RadAjaxManager ajxManager;
        protected global::Telerik.Web.UI.RadAjaxLoadingPanel alp;
    }
}
