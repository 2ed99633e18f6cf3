namespace SelreLio.Common.UserControl
{
    /// <summary>
    /// The product's data grid.
    /// </summary>
    public class FXGrid : Telerik.Web.UI.RadGrid
    {
    }
}
