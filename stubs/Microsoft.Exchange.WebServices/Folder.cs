// Stand-in for the EWS Managed API's folders, views and search filters: the members 013 ExchWS
// calls. Bind and Load send GetFolder, FindFolders sends FindFolder and FindItems sends FindItem.
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Xml;

namespace Microsoft.Exchange.WebServices.Data
{
    public class FolderId
    {
        public FolderId(string uniqueId)
        {
            UniqueId = uniqueId;
        }

        public string UniqueId { get; private set; }
    }

    public class FolderView
    {
        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }

        public int PageSize { get; private set; }
    }

    public class ItemView
    {
        public ItemView(int pageSize)
        {
            PageSize = pageSize;
        }

        public int PageSize { get; private set; }

        public int Offset { get; set; }
    }

    /// <summary>
    /// A property a search filter compares, by its EWS field URI.
    /// </summary>
    public class PropertyDefinition
    {
        internal PropertyDefinition(string fieldUri)
        {
            FieldUri = fieldUri;
        }

        internal string FieldUri { get; private set; }
    }

    public static class FolderSchema
    {
        public static readonly PropertyDefinition Id = new PropertyDefinition("folder:FolderId");
        public static readonly PropertyDefinition DisplayName = new PropertyDefinition("folder:DisplayName");
    }

    public static class ItemSchema
    {
        public static readonly PropertyDefinition ItemClass = new PropertyDefinition("item:ItemClass");
    }

    public abstract class SearchFilter
    {
        internal abstract string ToXml();

        public class IsEqualTo : SearchFilter
        {
            private readonly PropertyDefinition _Property;
            private readonly object _Value;

            public IsEqualTo(PropertyDefinition propertyDefinition, object value)
            {
                _Property = propertyDefinition;
                _Value = value;
            }

            internal override string ToXml()
            {
                return string.Format("<t:IsEqualTo><t:FieldURI FieldURI=\"{0}\" /><t:FieldURIOrConstant><t:Constant Value=\"{1}\" /></t:FieldURIOrConstant></t:IsEqualTo>",
                    _Property.FieldUri, ExchangeService.Escape(Convert.ToString(_Value)));
            }
        }
    }

    public class FindFoldersResults
    {
        internal FindFoldersResults()
        {
            Folders = new Collection<Folder>();
        }

        public Collection<Folder> Folders { get; private set; }
    }

    public class FindItemsResults<TItem> where TItem : Item
    {
        internal FindItemsResults()
        {
            Items = new Collection<TItem>();
        }

        public Collection<TItem> Items { get; private set; }

        public bool MoreAvailable { get; internal set; }

        public int? NextPageOffset { get; internal set; }
    }

    public class Folder
    {
        private readonly ExchangeService _Service;

        internal Folder(ExchangeService service)
        {
            _Service = service;
        }

        public FolderId Id { get; private set; }

        public string DisplayName { get; private set; }

        public int ChildFolderCount { get; private set; }

        public int TotalCount { get; private set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            return GetFolder(service, string.Format("<t:DistinguishedFolderId Id=\"{0}\" />", name == WellKnownFolderName.Contacts ? "contacts" : "publicfoldersroot"));
        }

        public static Folder Bind(ExchangeService service, FolderId id)
        {
            return GetFolder(service, FolderIdXml(id));
        }

        /// <summary>
        /// Reads the folder's properties again from the server.
        /// </summary>
        public void Load()
        {
            Folder f = GetFolder(_Service, FolderIdXml(Id));
            DisplayName = f.DisplayName;
            ChildFolderCount = f.ChildFolderCount;
            TotalCount = f.TotalCount;
        }

        public FindFoldersResults FindFolders(FolderView view)
        {
            return FindFolders(null, view);
        }

        /// <summary>
        /// The direct subfolders, up to the view's page size, that match the filter.
        /// </summary>
        public FindFoldersResults FindFolders(SearchFilter searchFilter, FolderView view)
        {
            // Offset is always 0 and the reply's paging attributes are not read, so only the first
            // page comes back. The EWS Managed API's FolderView has an Offset, and its
            // FindFoldersResults reports TotalCount, MoreAvailable and NextPageOffset.
            XmlElement message = _Service.Send(string.Format(
                "<m:FindFolder Traversal=\"Shallow\"><m:FolderShape><t:BaseShape>AllProperties</t:BaseShape></m:FolderShape>" +
                "<m:IndexedPageFolderView MaxEntriesReturned=\"{0}\" Offset=\"0\" BasePoint=\"Beginning\" />{1}" +
                "<m:ParentFolderIds>{2}</m:ParentFolderIds></m:FindFolder>",
                view.PageSize, Restriction(searchFilter), FolderIdXml(Id)));
            FindFoldersResults results = new FindFoldersResults();
            foreach (XmlElement e in message.SelectNodes("m:RootFolder/t:Folders/*", ExchangeService.NamespaceManager(message.OwnerDocument)))
            {
                results.Folders.Add(ReadFolder(_Service, e));
            }
            return results;
        }

        /// <summary>
        /// The items directly in this folder, from the view's offset and up to its page size, that
        /// match the filter.
        /// </summary>
        public FindItemsResults<Item> FindItems(SearchFilter searchFilter, ItemView view)
        {
            XmlElement message = _Service.Send(string.Format(
                "<m:FindItem Traversal=\"Shallow\"><m:ItemShape><t:BaseShape>AllProperties</t:BaseShape></m:ItemShape>" +
                "<m:IndexedPageItemView MaxEntriesReturned=\"{0}\" Offset=\"{3}\" BasePoint=\"Beginning\" />{1}" +
                "<m:ParentFolderIds>{2}</m:ParentFolderIds></m:FindItem>",
                view.PageSize, Restriction(searchFilter), FolderIdXml(Id), view.Offset));
            FindItemsResults<Item> results = new FindItemsResults<Item>();
            // The server says whether the page reached the last item, and where the next page starts.
            XmlElement root = (XmlElement)message.SelectSingleNode("m:RootFolder", ExchangeService.NamespaceManager(message.OwnerDocument));
            int next;
            results.MoreAvailable = root != null && root.GetAttribute("IncludesLastItemInRange") == "false";
            if (results.MoreAvailable && int.TryParse(root.GetAttribute("IndexedPagingOffset"), out next))
            {
                results.NextPageOffset = next;
            }
            foreach (XmlElement e in message.SelectNodes("m:RootFolder/t:Items/*", ExchangeService.NamespaceManager(message.OwnerDocument)))
            {
                results.Items.Add(Item.Read(e));
            }
            return results;
        }

        private static Folder GetFolder(ExchangeService service, string folderIdXml)
        {
            XmlElement message = service.Send(string.Format(
                "<m:GetFolder><m:FolderShape><t:BaseShape>AllProperties</t:BaseShape></m:FolderShape><m:FolderIds>{0}</m:FolderIds></m:GetFolder>",
                folderIdXml));
            XmlElement e = (XmlElement)message.SelectSingleNode("m:Folders/*", ExchangeService.NamespaceManager(message.OwnerDocument));
            if (e == null)
            {
                throw new Exception("The folder was not returned by the server.");
            }
            return ReadFolder(service, e);
        }

        private static Folder ReadFolder(ExchangeService service, XmlElement e)
        {
            // Only ContactsFolder gets its own class in this stub. The EWS Managed API also
            // returns CalendarFolder, TasksFolder and SearchFolder for those elements, which
            // become a plain Folder here.
            Folder f = e.LocalName == "ContactsFolder" ? new ContactsFolder(service) : new Folder(service);
            XmlNamespaceManager ns = ExchangeService.NamespaceManager(e.OwnerDocument);
            XmlElement id = (XmlElement)e.SelectSingleNode("t:FolderId", ns);
            f.Id = new FolderId(id == null ? string.Empty : id.GetAttribute("Id"));
            f.DisplayName = Text(e, "t:DisplayName");
            int count;
            f.ChildFolderCount = int.TryParse(Text(e, "t:ChildFolderCount"), out count) ? count : 0;
            f.TotalCount = int.TryParse(Text(e, "t:TotalCount"), out count) ? count : 0;
            return f;
        }

        internal static string Text(XmlElement e, string path)
        {
            XmlNode n = e.SelectSingleNode(path, ExchangeService.NamespaceManager(e.OwnerDocument));
            return n == null ? null : n.InnerText;
        }

        private static string FolderIdXml(FolderId id)
        {
            return string.Format("<t:FolderId Id=\"{0}\" />", ExchangeService.Escape(id.UniqueId));
        }

        private static string Restriction(SearchFilter searchFilter)
        {
            return searchFilter == null ? string.Empty : string.Format("<m:Restriction>{0}</m:Restriction>", searchFilter.ToXml());
        }
    }

    public class ContactsFolder : Folder
    {
        internal ContactsFolder(ExchangeService service) : base(service)
        {
        }
    }
}
