using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SelreLio
{
    /// <summary>
    /// Page title bar with the choice of how many rows a grid page shows.
    /// </summary>
    public class title_gridsize : CompositeControl
    {
        private DropDownList _PageSize;

        /// <summary>The chosen page size; a value not in the list is added to it.</summary>
        public string GridPageSize
        {
            get
            {
                EnsureChildControls();
                return _PageSize.SelectedValue;
            }
            set
            {
                EnsureChildControls();
                if (_PageSize.Items.FindByValue(value) == null)
                {
                    _PageSize.Items.Add(value);
                }
                _PageSize.SelectedValue = value;
            }
        }

        /// <summary>Fills the page size list.</summary>
        public void BindXml()
        {
            EnsureChildControls();
            _PageSize.Items.Clear();
            foreach (string size in new[] { "10", "20", "50", "100" })
            {
                _PageSize.Items.Add(size);
            }
        }

        protected override void CreateChildControls()
        {
            _PageSize = new DropDownList { ID = "ddlPageSize" };
            Controls.Add(_PageSize);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<h1>{0}</h1>Page size: ", System.Web.HttpUtility.HtmlEncode(Page.Title));
            _PageSize.RenderControl(writer);
        }
    }
}
