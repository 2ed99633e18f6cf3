// Stand-in for Telerik.Web.UI's RadGrid (the real assembly cannot be had): the grid members the
// 003 and 009 pages use, rendering a plain HTML table. Rows are rebuilt from view state on postback,
// so cells, template controls and row selection (GridClientSelectColumn) reach the page's handlers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>
    /// Imitates a RadGrid drawn as a plain HTML table. The page supplies data through
    /// NeedDataSource, or sets DataSource and calls DataBind. CreateItems then makes one
    /// GridDataItem per item, and each column first builds its cell and then fills it. Header sort
    /// links and pager links post back to RaisePostBackEvent, which updates SortExpressions or
    /// CurrentPageIndex and calls Rebind. Sort expressions persist in view state as "field|order"
    /// pairs joined by semicolons.
    /// </summary>
    public enum GridSortOrder { None, Ascending, Descending }

    public delegate void GridNeedDataSourceEventHandler(object sender, GridNeedDataSourceEventArgs e);
    public delegate void GridItemEventHandler(object sender, GridItemEventArgs e);
    public delegate void GridSortCommandEventHandler(object sender, GridSortCommandEventArgs e);

    /// <summary>
    /// The real GridNeedDataSourceEventArgs carries a RebindReason, but these arguments hold
    /// nothing, so a handler here cannot tell why it was called.
    /// </summary>
    public class GridNeedDataSourceEventArgs : EventArgs { }

    public class GridItemEventArgs : EventArgs
    {
        public GridItemEventArgs(GridItem item) { Item = item; }
        public GridItem Item { get; private set; }
    }

    public class GridSortCommandEventArgs : EventArgs
    {
        public GridSortCommandEventArgs(string sortExpression, GridSortOrder oldSortOrder, GridSortOrder newSortOrder)
        {
            SortExpression = sortExpression;
            OldSortOrder = oldSortOrder;
            NewSortOrder = newSortOrder;
        }
        public string SortExpression { get; private set; }
        public GridSortOrder OldSortOrder { get; private set; }
        public GridSortOrder NewSortOrder { get; private set; }
        public bool Canceled { get; set; }
    }

    public class GridSortExpression
    {
        public string FieldName { get; set; }
        public GridSortOrder SortOrder { get; set; }
    }

    public class GridSortExpressionCollection : List<GridSortExpression>
    {
        public void AddSortExpression(GridSortExpression expression) { Add(expression); }
    }

    /// <summary>
    /// Base of the column kinds: a cell per row, a header text, sorting by SortExpression.
    /// </summary>
    public abstract class GridColumn
    {
        private string _UniqueName;
        public virtual string UniqueName { get { return _UniqueName ?? String.Empty; } set { _UniqueName = value; } }
        public string HeaderText { get; set; }
        public virtual string SortExpression { get; set; }
        /// <summary>False keeps the cell and its text but hides it.</summary>
        public bool Display { get; set; } = true;
        internal virtual void InitializeCell(TableCell cell, GridDataItem item) { }
        internal virtual void FillCell(TableCell cell, object dataItem) { }
    }

    public class GridBoundColumn : GridColumn
    {
        public string DataField { get; set; }
        public override string UniqueName { get { return String.IsNullOrEmpty(base.UniqueName) ? DataField : base.UniqueName; } set { base.UniqueName = value; } }
        public override string SortExpression { get { return base.SortExpression ?? DataField; } set { base.SortExpression = value; } }

        /// <summary>
        /// An empty value shows as "&amp;nbsp;", as the real grid does.
        /// </summary>
        internal override void FillCell(TableCell cell, object dataItem)
        {
            object value = DataBinder.GetPropertyValue(dataItem, DataField);
            string text = (value == null || value is DBNull) ? String.Empty : value.ToString();
            cell.Text = text.Length == 0 ? "&nbsp;" : WebUtility.HtmlEncode(text);
        }
    }

    [ParseChildren(true)]
    public class GridTemplateColumn : GridColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridDataItem))]
        public ITemplate ItemTemplate { get; set; }
        internal override void InitializeCell(TableCell cell, GridDataItem item)
        {
            if (ItemTemplate != null)
            {
                ItemTemplate.InstantiateIn(cell);
            }
        }
    }

    public class GridImageColumn : GridColumn
    {
        public string ImageUrl { get; set; }
        public string AlternateText { get; set; }
        internal override void InitializeCell(TableCell cell, GridDataItem item)
        {
            cell.Controls.Add(new Image { ImageUrl = ImageUrl, AlternateText = AlternateText });
        }
    }

    /// <summary>
    /// A check box per row; checked rows make up RadGrid.SelectedItems.
    /// </summary>
    public class GridClientSelectColumn : GridColumn
    {
        internal const string CheckBoxID = "ClientSelect";
        internal override void InitializeCell(TableCell cell, GridDataItem item)
        {
            cell.Controls.Add(new CheckBox { ID = CheckBoxID });
        }
    }

    public abstract class GridItem : TableRow, INamingContainer
    {
        internal GridItem(GridTableView owner, int itemIndex)
        {
            OwnerTableView = owner;
            ItemIndex = itemIndex;
        }
        public GridTableView OwnerTableView { get; private set; }
        public int ItemIndex { get; private set; }
    }

    public class GridDataItem : GridItem, IDataItemContainer
    {
        internal GridDataItem(GridTableView owner, int itemIndex) : base(owner, itemIndex) { }
        public object DataItem { get; internal set; }
        int IDataItemContainer.DataItemIndex { get { return ItemIndex; } }
        int IDataItemContainer.DisplayIndex { get { return ItemIndex; } }

        /// <summary>The cell of the column with this UniqueName.</summary>
        public TableCell this[string columnUniqueName]
        {
            get
            {
                int index = OwnerTableView.Columns.FindIndex(c => c.UniqueName == columnUniqueName);
                if (index < 0)
                {
                    throw new ArgumentException("Cannot find a column with UniqueName '" + columnUniqueName + "'");
                }
                return Cells[index];
            }
        }

        public TableCell this[GridColumn column] { get { return Cells[OwnerTableView.Columns.IndexOf(column)]; } }

        /// <summary>
        /// Selected only reads the row's ClientSelect check box and has no setter, so code cannot
        /// select a row here; in the real grid an item's Selected can also be set from code.
        /// </summary>
        public bool Selected
        {
            get
            {
                CheckBox box = FindControl(GridClientSelectColumn.CheckBoxID) as CheckBox;
                return box != null && box.Checked;
            }
        }
    }

    [ParseChildren(true)]
    public class GridTableView
    {
        private readonly RadGrid _Owner;
        internal GridTableView(RadGrid owner) { _Owner = owner; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<GridColumn> Columns { get; } = new List<GridColumn>();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate NoRecordsTemplate { get; set; }

        public GridSortExpressionCollection SortExpressions { get; } = new GridSortExpressionCollection();

        public RadGrid OwnerGrid { get { return _Owner; } }

        /// <summary>
        /// Sends the bound columns of the grid's rows to the browser as a CSV file named after the
        /// grid and ends the response. Cells are written as the grid shows them.
        /// </summary>
        public void ExportToCSV()
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "text/csv";
            response.AddHeader("Content-Disposition", "attachment; filename=" + _Owner.ID + ".csv");
            response.Write(ToCsv());
            response.End();
        }

        internal string ToCsv()
        {
            List<GridBoundColumn> cols = Columns.OfType<GridBoundColumn>().ToList();
            StringBuilder csv = new StringBuilder();
            csv.Append(String.Join(",", cols.Select(c => CsvField(c.HeaderText ?? c.DataField)))).Append("\r\n");
            foreach (GridDataItem item in _Owner.Items)
            {
                csv.Append(String.Join(",", cols.Select(c => CsvField(WebUtility.HtmlDecode(item[c].Text.Replace("&nbsp;", String.Empty))))));
                csv.Append("\r\n");
            }
            return csv.ToString();
        }

        private static string CsvField(string value)
        {
            return "\"" + (value ?? String.Empty).Replace("\"", "\"\"") + "\"";
        }
    }

    /// <summary>
    /// Data grid: NeedDataSource on first load and on Rebind, custom paging through VirtualItemCount,
    /// sorting through header links, ItemDataBound for every bound row.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class RadGrid : WebControl, INamingContainer, IPostBackEventHandler
    {
        private readonly GridTableView _MasterTableView;
        private readonly List<GridDataItem> _Items = new List<GridDataItem>();
        private Table _Table;
        private bool _Bound;

        public RadGrid() : base(HtmlTextWriterTag.Div)
        {
            _MasterTableView = new GridTableView(this);
        }

        public event GridNeedDataSourceEventHandler NeedDataSource;
        public event GridItemEventHandler ItemDataBound;
        public event GridSortCommandEventHandler SortCommand;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridTableView MasterTableView { get { return _MasterTableView; } }

        [Browsable(false)]
        public object DataSource { get; set; }

        public bool AllowPaging { get { return (bool?)ViewState["AllowPaging"] ?? false; } set { ViewState["AllowPaging"] = value; } }
        public bool AllowSorting { get { return (bool?)ViewState["AllowSorting"] ?? false; } set { ViewState["AllowSorting"] = value; } }
        public int PageSize { get { return (int?)ViewState["PageSize"] ?? 10; } set { ViewState["PageSize"] = value; } }
        public int CurrentPageIndex { get { return (int?)ViewState["CurrentPageIndex"] ?? 0; } set { ViewState["CurrentPageIndex"] = value; } }
        public int VirtualItemCount { get { return (int?)ViewState["VirtualItemCount"] ?? 0; } set { ViewState["VirtualItemCount"] = value; } }

        public IList<GridDataItem> Items
        {
            get
            {
                EnsureChildControls();
                return _Items;
            }
        }

        public IList<GridDataItem> SelectedItems { get { return Items.Where(i => i.Selected).ToList(); } }

        /// <summary>Asks the page for data through NeedDataSource and binds it.</summary>
        public void Rebind()
        {
            if (NeedDataSource != null)
            {
                NeedDataSource(this, new GridNeedDataSourceEventArgs());
            }
            DataBind();
        }

        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            object source = DataSource is IListSource ? ((IListSource)DataSource).GetList() : DataSource;
            // Every item of the source becomes a row, with no slicing by CurrentPageIndex and
            // PageSize. The real grid, with paging on and custom paging off, shows only the
            // current page, so the page's NeedDataSource handler must return just that page here.
            int count = CreateItems((source as IEnumerable) ?? new object[0], true);
            ViewState["ItemCount"] = count;
            _Bound = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The first request binds through NeedDataSource unless the page has bound already.
            if (!Page.IsPostBack && !_Bound && NeedDataSource != null)
            {
                Rebind();
            }
        }

        protected override void CreateChildControls()
        {
            CreateItems(new object[(int?)ViewState["ItemCount"] ?? 0], false);
        }

        /// <summary>
        /// Builds the header and one row per data item. With dataBinding false (postback) the rows
        /// are rebuilt empty and their cells and controls take their state from view state.
        /// </summary>
        private int CreateItems(IEnumerable data, bool dataBinding)
        {
            Controls.Clear();
            _Items.Clear();
            _Table = new Table { ID = "t" };
            Controls.Add(_Table);
            TableRow header = new TableRow { ID = "h", TableSection = TableRowSection.TableHeader };
            _Table.Rows.Add(header);
            foreach (GridColumn column in _MasterTableView.Columns)
            {
                TableHeaderCell headerCell = new TableHeaderCell();
                header.Cells.Add(headerCell);
                if (!column.Display)
                {
                    headerCell.Style["display"] = "none";
                }
            }
            int index = 0;
            foreach (object dataItem in data)
            {
                GridDataItem item = new GridDataItem(_MasterTableView, index) { ID = "r" + index };
                _Table.Rows.Add(item);
                foreach (GridColumn column in _MasterTableView.Columns)
                {
                    TableCell cell = new TableCell();
                    item.Cells.Add(cell);
                    column.InitializeCell(cell, item);
                    if (!column.Display)
                    {
                        cell.Style["display"] = "none";
                    }
                }
                if (dataBinding)
                {
                    item.DataItem = dataItem;
                    foreach (GridColumn column in _MasterTableView.Columns)
                    {
                        column.FillCell(item[column], dataItem);
                    }
                    item.DataBind();
                    if (ItemDataBound != null)
                    {
                        ItemDataBound(this, new GridItemEventArgs(item));
                    }
                }
                _Items.Add(item);
                index++;
            }
            if (index == 0 && _MasterTableView.NoRecordsTemplate != null)
            {
                TableRow row = new TableRow { ID = "n" };
                _Table.Rows.Add(row);
                TableCell cell = new TableCell { ColumnSpan = Math.Max(1, _MasterTableView.Columns.Count) };
                row.Cells.Add(cell);
                _MasterTableView.NoRecordsTemplate.InstantiateIn(cell);
            }
            ChildControlsCreated = true;
            return index;
        }

        /// <summary>
        /// "Sort$field" cycles the field through ascending, descending and none; "Page$n" shows page n.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            string[] parts = (eventArgument ?? String.Empty).Split(new[] { '$' }, 2);
            if (parts[0] == "Sort" && parts.Length == 2)
            {
                GridSortExpression current = _MasterTableView.SortExpressions.FirstOrDefault(s => s.FieldName == parts[1]);
                GridSortOrder oldOrder = current == null ? GridSortOrder.None : current.SortOrder;
                GridSortOrder newOrder = oldOrder == GridSortOrder.None ? GridSortOrder.Ascending
                    : (oldOrder == GridSortOrder.Ascending ? GridSortOrder.Descending : GridSortOrder.None);
                GridSortCommandEventArgs args = new GridSortCommandEventArgs(parts[1], oldOrder, newOrder);
                if (SortCommand != null)
                {
                    SortCommand(this, args);
                }
                if (!args.Canceled)
                {
                    _MasterTableView.SortExpressions.Clear();
                    if (newOrder != GridSortOrder.None)
                    {
                        _MasterTableView.SortExpressions.AddSortExpression(new GridSortExpression { FieldName = parts[1], SortOrder = newOrder });
                    }
                    Rebind();
                }
            }
            else if (parts[0] == "Page" && parts.Length == 2)
            {
                CurrentPageIndex = Convert.ToInt32(parts[1]);
                Rebind();
            }
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            _MasterTableView.SortExpressions.Clear();
            foreach (string sort in ((string)ViewState["Sort"] ?? String.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = sort.Split('|');
                _MasterTableView.SortExpressions.Add(new GridSortExpression { FieldName = parts[0], SortOrder = (GridSortOrder)Enum.Parse(typeof(GridSortOrder), parts[1]) });
            }
        }

        protected override object SaveViewState()
        {
            ViewState["Sort"] = String.Join(";", _MasterTableView.SortExpressions.Select(s => s.FieldName + "|" + s.SortOrder));
            return base.SaveViewState();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.GetPostBackEventReference(this, String.Empty);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            EnsureChildControls();
            TableRow header = _Table.Rows[0];
            for (int i = 0; i < _MasterTableView.Columns.Count; i++)
            {
                GridColumn column = _MasterTableView.Columns[i];
                string text = WebUtility.HtmlEncode(column.HeaderText ?? String.Empty);
                if (AllowSorting && !String.IsNullOrEmpty(column.SortExpression))
                {
                    GridSortExpression sort = _MasterTableView.SortExpressions.FirstOrDefault(s => s.FieldName == column.SortExpression);
                    text = String.Format("<a href=\"{0}\">{1}</a>{2}", Page.ClientScript.GetPostBackClientHyperlink(this, "Sort$" + column.SortExpression),
                        text, sort == null ? String.Empty : (sort.SortOrder == GridSortOrder.Ascending ? " &#9650;" : " &#9660;"));
                }
                header.Cells[i].Text = text;
            }
            _Table.RenderControl(writer);
            if (AllowPaging && PageSize > 0)
            {
                int pages = (int)Math.Ceiling(Math.Max(VirtualItemCount, _Items.Count) / (double)PageSize);
                writer.Write("<div class=\"rgPager\">");
                for (int p = 0; p < pages; p++)
                {
                    writer.Write(p == CurrentPageIndex ? "<span>{1}</span> " : "<a href=\"{0}\">{1}</a> ",
                        Page.ClientScript.GetPostBackClientHyperlink(this, "Page$" + p), p + 1);
                }
                writer.Write("</div>");
            }
        }
    }
}
