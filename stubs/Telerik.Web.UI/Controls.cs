// Stand-in for Telerik.Web.UI's input, navigation and AJAX controls (the real assembly cannot be
// had): the members the 003 and 009 pages use, rendering plain HTML form fields and postback links.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace Telerik.Web.UI
{
    /// <summary>
    /// RadScriptManager renders nothing and registers no scripts in this stub. The Telerik control
    /// derives from ASP.NET's ScriptManager and loads the AJAX script libraries.
    /// </summary>
    public class RadScriptManager : Control { }
    public class RadCodeBlock : Control { }
    public class RadScriptBlock : Control { }
    public class RadTextBox : TextBox { }
    public class RadButton : Button { }

    /// <summary>Hidden container shown by the real control's client script during requests.</summary>
    public class RadAjaxLoadingPanel : Panel
    {
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // Nothing in this stub removes display:none, so the panel's content never appears.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            base.AddAttributesToRender(writer);
        }
    }

    /// <summary>Shows its text in the response in which Show was called.</summary>
    public class RadNotification : WebControl
    {
        private bool _Shown;
        public RadNotification() : base(HtmlTextWriterTag.Div) { }
        public string Text { get; set; }
        public void Show(string text)
        {
            Text = text;
            _Shown = true;
        }
        protected override void Render(HtmlTextWriter writer)
        {
            if (_Shown)
            {
                base.Render(writer);
            }
        }
        protected override void RenderContents(HtmlTextWriter writer) { writer.WriteEncodedText(Text ?? String.Empty); }
    }

    public class AjaxRequestEventArgs : EventArgs
    {
        public AjaxRequestEventArgs(string argument) { Argument = argument; }
        public string Argument { get; private set; }
    }

    public delegate void AjaxRequestDelegate(object sender, AjaxRequestEventArgs e);

    /// <summary>A postback to the manager with an argument raises AjaxRequest.</summary>
    public class RadAjaxManager : Control, IPostBackEventHandler
    {
        public event AjaxRequestDelegate AjaxRequest;
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Asking for a postback reference makes the page emit __doPostBack. A client call to
            // __doPostBack with this control's UniqueID and an argument then reaches
            // RaisePostBackEvent as a full postback, whereas Telerik's ajaxRequest updates parts
            // of the page without one.
            Page.ClientScript.GetPostBackEventReference(this, String.Empty);
        }
        public void RaisePostBackEvent(string eventArgument)
        {
            if (AjaxRequest != null)
            {
                AjaxRequest(this, new AjaxRequestEventArgs(eventArgument ?? String.Empty));
            }
        }
    }

    public class RadToolBarItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }

    public class RadToolBarButton : RadToolBarItem { }

    public class RadToolBarEventArgs : EventArgs
    {
        public RadToolBarEventArgs(RadToolBarItem item) { Item = item; }
        public RadToolBarItem Item { get; private set; }
    }

    public delegate void RadToolBarEventHandler(object sender, RadToolBarEventArgs e);

    /// <summary>A row of buttons; each posts back its index and raises ButtonClick.</summary>
    [ParseChildren(true), PersistChildren(false)]
    public class RadToolBar : WebControl, IPostBackEventHandler
    {
        public RadToolBar() : base(HtmlTextWriterTag.Div) { }
        public event RadToolBarEventHandler ButtonClick;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Collection<RadToolBarItem> Items { get; } = new Collection<RadToolBarItem>();

        public void RaisePostBackEvent(string eventArgument)
        {
            if (ButtonClick != null)
            {
                ButtonClick(this, new RadToolBarEventArgs(Items[Convert.ToInt32(eventArgument)]));
            }
        }
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.GetPostBackEventReference(this, String.Empty);
        }
        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                writer.Write("<a class=\"rtbButton\" href=\"{0}\">{1}</a> ", Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString()),
                    HttpUtility.HtmlEncode(Items[i].Text));
            }
        }
    }

    /// <summary>An item of RadComboBox; with the combo's ItemTemplate it holds that template's controls.</summary>
    public class RadComboBoxItem : Control, INamingContainer
    {
        private bool _Selected;
        private readonly System.Web.UI.AttributeCollection _Attributes = new System.Web.UI.AttributeCollection(new StateBag(true));
        public RadComboBoxItem() { }
        public RadComboBoxItem(string text) : this(text, text) { }
        public RadComboBoxItem(string text, string value)
        {
            Text = text;
            Value = value;
        }
        internal RadComboBox Owner { get; set; }
        public string Text { get; set; }
        public string Value { get; set; }
        public System.Web.UI.AttributeCollection Attributes { get { return _Attributes; } }

        /// <summary>Selecting an item clears the selection of the others.</summary>
        public bool Selected
        {
            get { return _Selected; }
            set
            {
                if (value && Owner != null)
                {
                    Owner.ClearSelection();
                }
                _Selected = value;
            }
        }
    }

    public class RadComboBoxItemCollection : Collection<RadComboBoxItem>
    {
        private readonly RadComboBox _Owner;
        internal RadComboBoxItemCollection(RadComboBox owner) { _Owner = owner; }
        protected override void InsertItem(int index, RadComboBoxItem item)
        {
            item.Owner = _Owner;
            base.InsertItem(index, item);
        }
    }

    /// <summary>
    /// Drop-down list whose items (text, value, attributes) are kept in view state. AllowCustomText
    /// adds a text field: text typed there becomes Text and clears the selection.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class RadComboBox : WebControl, IPostBackDataHandler, INamingContainer
    {
        private readonly RadComboBoxItemCollection _Items;
        public RadComboBox() : base(HtmlTextWriterTag.Div) { _Items = new RadComboBoxItemCollection(this); }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadComboBoxItemCollection Items { get { return _Items; } }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(RadComboBoxItem))]
        public ITemplate ItemTemplate { get; set; }

        public object DataSource { get; set; }
        public string DataTextField { get; set; }
        public string DataValueField { get; set; }
        public bool AllowCustomText { get; set; }
        public Unit DropDownWidth { get; set; }

        public string Text
        {
            get { return (string)ViewState["Text"] ?? (SelectedItem == null ? String.Empty : SelectedItem.Text); }
            set { ViewState["Text"] = value; }
        }

        public RadComboBoxItem SelectedItem { get { return _Items.FirstOrDefault(i => i.Selected); } }
        public string SelectedValue { get { return SelectedItem == null ? String.Empty : SelectedItem.Value; } }

        public int SelectedIndex
        {
            get { return SelectedItem == null ? -1 : _Items.IndexOf(SelectedItem); }
            set
            {
                ClearSelection();
                if (value >= 0)
                {
                    _Items[value].Selected = true;
                }
            }
        }

        public RadComboBoxItem FindItemByValue(string value) { return _Items.FirstOrDefault(i => i.Value == value); }

        internal void ClearSelection()
        {
            foreach (RadComboBoxItem item in _Items)
            {
                item.Selected = false;
            }
        }

        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            IEnumerable data = DataSource as IEnumerable;
            if (data == null)
            {
                return;
            }
            _Items.Clear();
            foreach (object dataItem in data)
            {
                _Items.Add(new RadComboBoxItem(
                    Convert.ToString(String.IsNullOrEmpty(DataTextField) ? dataItem : DataBinder.GetPropertyValue(dataItem, DataTextField)),
                    Convert.ToString(String.IsNullOrEmpty(DataValueField) ? dataItem : DataBinder.GetPropertyValue(dataItem, DataValueField))));
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Templated items hold controls (a tree view, for one) that must exist before Load.
            if (ItemTemplate != null)
            {
                foreach (RadComboBoxItem item in _Items)
                {
                    ItemTemplate.InstantiateIn(item);
                    Controls.Add(item);
                }
            }
        }

        protected override object SaveViewState()
        {
            object[] items = _Items.Select(i => (object)new object[] { i.Text, i.Value, i.Selected,
                i.Attributes.Keys.Cast<string>().SelectMany(k => new[] { k, i.Attributes[k] }).ToArray() }).ToArray();
            return new object[] { base.SaveViewState(), items };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] state = (object[])savedState;
            base.LoadViewState(state[0]);
            object[] items = (object[])state[1];
            if (items.Length != _Items.Count)
            {
                _Items.Clear();
                foreach (object unused in items)
                {
                    _Items.Add(new RadComboBoxItem());
                }
            }
            for (int i = 0; i < items.Length; i++)
            {
                object[] item = (object[])items[i];
                _Items[i].Text = (string)item[0];
                _Items[i].Value = (string)item[1];
                _Items[i].Selected = (bool)item[2];
                string[] attributes = (string[])item[3];
                for (int a = 0; a < attributes.Length; a += 2)
                {
                    _Items[i].Attributes[attributes[a]] = attributes[a + 1];
                }
            }
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string custom = postCollection[UniqueID + "$text"];
            string value = postCollection[UniqueID];
            if (!String.IsNullOrEmpty(custom))
            {
                ClearSelection();
                Text = custom;
            }
            else if (value != null && FindItemByValue(value) != null)
            {
                FindItemByValue(value).Selected = true;
                Text = null;
            }
            // Returning false means no change event is raised, and this stub has none. Telerik's
            // combo raises SelectedIndexChanged and TextChanged on postback.
            return false;
        }

        public void RaisePostDataChangedEvent() { }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (ItemTemplate == null)
            {
                // With an ItemTemplate the combo renders only its templated children and does not
                // register for post data, so neither text nor selection is read back from the
                // form. Telerik's combo posts its text and selected value in both cases.
                Page.RegisterRequiresPostBack(this);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (ItemTemplate != null)
            {
                RenderChildren(writer);
                return;
            }
            writer.Write("<select name=\"{0}\">", UniqueID);
            foreach (RadComboBoxItem item in _Items)
            {
                writer.Write("<option value=\"{0}\"{1}>{2}</option>", HttpUtility.HtmlAttributeEncode(item.Value),
                    item.Selected ? " selected=\"selected\"" : String.Empty, HttpUtility.HtmlEncode(item.Text));
            }
            writer.Write("</select>");
            if (AllowCustomText)
            {
                writer.Write(" <input type=\"text\" name=\"{0}$text\" value=\"{1}\" />", UniqueID,
                    SelectedItem == null ? HttpUtility.HtmlAttributeEncode(Text) : String.Empty);
            }
        }
    }

    public class RadTreeNode
    {
        private readonly RadTreeView _Tree;
        internal RadTreeNode(RadTreeView tree) { _Tree = tree; }
        public string Text { get; set; }
        public string Value { get; set; }
        public RadTreeNode[] Nodes { get; internal set; }
        public bool Selected
        {
            // Selection is kept as one value on the tree, so all nodes sharing a Value are
            // selected together. A node without a Value attribute has the empty string, so every
            // such node shares one selection too. In Telerik each node keeps its own Selected
            // state.
            get { return _Tree.SelectedValue == Value; }
            set
            {
                if (value)
                {
                    _Tree.SelectedValue = Value;
                }
                else if (Selected)
                {
                    _Tree.SelectedValue = null;
                }
            }
        }
    }

    /// <summary>
    /// Tree loaded from the &lt;Tree&gt;&lt;Node Text Value Selected&gt; XML; one node is selected
    /// through a radio button per node.
    /// </summary>
    public class RadTreeView : WebControl, IPostBackDataHandler
    {
        private RadTreeNode[] _Nodes = new RadTreeNode[0];
        public RadTreeView() : base(HtmlTextWriterTag.Div) { }

        internal string SelectedValue { get { return (string)ViewState["SelectedValue"]; } set { ViewState["SelectedValue"] = value; } }

        public RadTreeNode SelectedNode { get { return SelectedValue == null ? null : FindNodeByValue(SelectedValue); } }

        public void LoadXml(string xml)
        {
            ViewState["Xml"] = xml;
            SelectedValue = null;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            _Nodes = ReadNodes(doc.DocumentElement);
        }

        private RadTreeNode[] ReadNodes(XmlElement parent)
        {
            return parent.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Node").Select(e =>
            {
                RadTreeNode node = new RadTreeNode(this) { Text = e.GetAttribute("Text"), Value = e.GetAttribute("Value") };
                if (String.Equals(e.GetAttribute("Selected"), "true", StringComparison.OrdinalIgnoreCase))
                {
                    node.Selected = true;
                }
                node.Nodes = ReadNodes(e);
                return node;
            }).ToArray();
        }

        public RadTreeNode FindNodeByValue(string value) { return Find(_Nodes, value); }

        private static RadTreeNode Find(RadTreeNode[] nodes, string value)
        {
            foreach (RadTreeNode node in nodes)
            {
                RadTreeNode found = node.Value == value ? node : Find(node.Nodes, value);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            string selected = SelectedValue;
            if (ViewState["Xml"] != null)
            {
                LoadXml((string)ViewState["Xml"]);
            }
            SelectedValue = selected;
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (postCollection[UniqueID] != null)
            {
                SelectedValue = postCollection[UniqueID];
            }
            return false;
        }

        public void RaisePostDataChangedEvent() { }

        protected override void RenderContents(HtmlTextWriter writer) { RenderNodes(writer, _Nodes); }

        private void RenderNodes(HtmlTextWriter writer, RadTreeNode[] nodes)
        {
            if (nodes.Length == 0)
            {
                return;
            }
            writer.Write("<ul>");
            foreach (RadTreeNode node in nodes)
            {
                // One radio group per tree lets the form post one selected node. Telerik's tree
                // renders expandable nodes and, with MultipleSelect, can hold several selected
                // nodes.
                writer.Write("<li><label><input type=\"radio\" name=\"{0}\" value=\"{1}\"{2} /> {3}</label>", UniqueID,
                    HttpUtility.HtmlAttributeEncode(node.Value), node.Selected ? " checked=\"checked\"" : String.Empty, HttpUtility.HtmlEncode(node.Text));
                RenderNodes(writer, node.Nodes);
                writer.Write("</li>");
            }
            writer.Write("</ul>");
        }
    }

    public class DateInput
    {
        private readonly StateBag _State;
        internal DateInput(StateBag state) { _State = state; }
        public string DisplayDateFormat { get { return (string)_State["DisplayDateFormat"] ?? "G"; } set { _State["DisplayDateFormat"] = value; } }
    }

    /// <summary>
    /// Date and time in a text field, shown in DateInput.DisplayDateFormat and read back in that
    /// format or any the current culture parses.
    /// </summary>
    public class RadDateTimePicker : WebControl, IPostBackDataHandler
    {
        public RadDateTimePicker() : base(HtmlTextWriterTag.Input) { DateInput = new DateInput(ViewState); }
        public DateInput DateInput { get; private set; }
        public DateTime? SelectedDate { get { return (DateTime?)ViewState["SelectedDate"]; } set { ViewState["SelectedDate"] = value; } }
        public bool IsEmpty { get { return !SelectedDate.HasValue; } }
        public void Clear() { SelectedDate = null; }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string text = (postCollection[UniqueID] ?? String.Empty).Trim();
            DateTime date;
            if (DateTime.TryParseExact(text, DateInput.DisplayDateFormat, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                SelectedDate = date;
            }
            else
            {
                SelectedDate = null;
            }
            return false;
        }

        public void RaisePostDataChangedEvent() { }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // The picker renders a plain text input with no calendar or time pop-up, both of which
            // Telerik's picker provides.
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, SelectedDate.HasValue ? SelectedDate.Value.ToString(DateInput.DisplayDateFormat) : String.Empty);
            writer.AddAttribute("placeholder", DateInput.DisplayDateFormat);
            base.AddAttributesToRender(writer);
        }
    }
}
