//------------------------------------------------------------------------------
// Web service proxy for the Exchange 2007 web services (EWS), in the form wsdl.exe gives:
// a SoapHttpClientProtocol and XmlSerializer classes for the EWS messages and types
// namespaces. Only the operations and members Exch2007WS uses are declared (GetFolder,
// FindFolder, FindItem); elements a reply holds beyond these are skipped on reading.
//------------------------------------------------------------------------------

namespace BRIRONIX.EA.ExtSource.Exch2007WS
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Every XmlType, XmlRoot and XmlElement below names one of these two namespaces. Messages
    /// holds the request and response wrappers and is also the prefix of each SOAPAction; Types
    /// holds the shared data types. An element written in the wrong namespace is not matched by the
    /// server or by the reader.
    /// </summary>
    internal static class EwsNamespace
    {
        public const string Messages = "http://schemas.microsoft.com/exchange/services/2006/messages";
        public const string Types = "http://schemas.microsoft.com/exchange/services/2006/types";
    }

    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "ExchangeServiceBinding", Namespace = EwsNamespace.Messages)]
    public partial class ExchangeServiceBinding : SoapHttpClientProtocol
    {
        /// <summary>
        /// The SoapHeader attribute on each of the three operations names this field, so whatever
        /// is set here goes out as the RequestServerVersion header of every call on this instance.
        /// </summary>
        public RequestServerVersion RequestServerVersionValue;

        /// <summary>
        /// No Url is set here, so the caller must supply Url and credentials before the first call.
        /// </summary>
        public ExchangeServiceBinding()
        {
        }

        /// <summary>
        /// With bare, literal style, Invoke writes the argument itself as the FindFolder body
        /// element and reads the FindFolderResponse body back as results[0]. The C# parameter name
        /// therefore never reaches the wire.
        /// </summary>
        [SoapHeader("RequestServerVersionValue")]
        [SoapDocumentMethod(EwsNamespace.Messages + "/FindFolder", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("FindFolderResponse", Namespace = EwsNamespace.Messages)]
        public FindFolderResponseType FindFolder([XmlElement("FindFolder", Namespace = EwsNamespace.Messages)] FindFolderType FindFolder1)
        {
            object[] results = this.Invoke("FindFolder", new object[] { FindFolder1 });
            return ((FindFolderResponseType)(results[0]));
        }

        /// <summary>
        /// Same pattern as FindFolder, with FindItem and FindItemResponse as the body elements.
        /// </summary>
        [SoapHeader("RequestServerVersionValue")]
        [SoapDocumentMethod(EwsNamespace.Messages + "/FindItem", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("FindItemResponse", Namespace = EwsNamespace.Messages)]
        public FindItemResponseType FindItem([XmlElement("FindItem", Namespace = EwsNamespace.Messages)] FindItemType FindItem1)
        {
            object[] results = this.Invoke("FindItem", new object[] { FindItem1 });
            return ((FindItemResponseType)(results[0]));
        }

        [SoapHeader("RequestServerVersionValue")]
        [SoapDocumentMethod(EwsNamespace.Messages + "/GetFolder", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetFolderResponse", Namespace = EwsNamespace.Messages)]
        public GetFolderResponseType GetFolder([XmlElement("GetFolder", Namespace = EwsNamespace.Messages)] GetFolderType GetFolder1)
        {
            object[] results = this.Invoke("GetFolder", new object[] { GetFolder1 });
            return ((GetFolderResponseType)(results[0]));
        }
    }

    #region SOAP header

    [XmlType(Namespace = EwsNamespace.Types)]
    [XmlRoot(Namespace = EwsNamespace.Types, IsNullable = false)]
    public partial class RequestServerVersion : SoapHeader
    {
        /// <summary>
        /// A value-type attribute with no Specified field is always written, so leaving it unset
        /// sends Exchange2007, the first member.
        /// </summary>
        [XmlAttribute()]
        public ExchangeVersionType Version;
    }

    /// <summary>
    /// Enum members without XmlEnum are written and read by their exact names, so renaming a member
    /// changes the wire text; this holds for every enum below.
    /// </summary>
    [XmlType(Namespace = EwsNamespace.Types)]
    public enum ExchangeVersionType
    {
        Exchange2007,
        Exchange2007_SP1,
    }

    #endregion

    #region Requests

    [XmlInclude(typeof(GetFolderType))]
    [XmlInclude(typeof(FindItemType))]
    [XmlInclude(typeof(FindFolderType))]
    [XmlType(Namespace = EwsNamespace.Messages)]
    public abstract partial class BaseRequestType
    {
    }

    [XmlType(Namespace = EwsNamespace.Messages)]
    public partial class GetFolderType : BaseRequestType
    {
        /// <summary>
        /// BaseShape decides how many folder properties the reply carries.
        /// </summary>
        public FolderResponseShapeType FolderShape;

        /// <summary>
        /// The runtime type of each entry picks its element name, DistinguishedFolderId or
        /// FolderId, in the Types namespace; an instance of any other BaseFolderIdType subclass
        /// cannot be serialized.
        /// </summary>
        [XmlArrayItem("DistinguishedFolderId", typeof(DistinguishedFolderIdType), Namespace = EwsNamespace.Types, IsNullable = false)]
        [XmlArrayItem("FolderId", typeof(FolderIdType), Namespace = EwsNamespace.Types, IsNullable = false)]
        public BaseFolderIdType[] FolderIds;
    }

    [XmlType(Namespace = EwsNamespace.Messages)]
    public partial class FindFolderType : BaseRequestType
    {
        public FolderResponseShapeType FolderShape;

        /// <summary>
        /// Optional: a null restriction is left out of the request.
        /// </summary>
        public RestrictionType Restriction;

        [XmlArrayItem("DistinguishedFolderId", typeof(DistinguishedFolderIdType), Namespace = EwsNamespace.Types, IsNullable = false)]
        [XmlArrayItem("FolderId", typeof(FolderIdType), Namespace = EwsNamespace.Types, IsNullable = false)]
        public BaseFolderIdType[] ParentFolderIds;

        /// <summary>
        /// Always written, so an unset value sends Shallow and only direct children are searched;
        /// Deep searches the whole subtree.
        /// </summary>
        [XmlAttribute()]
        public FolderQueryTraversalType Traversal;
    }

    [XmlType(Namespace = EwsNamespace.Messages)]
    public partial class FindItemType : BaseRequestType
    {
        public ItemResponseShapeType ItemShape;

        /// <summary>
        /// Each entry becomes one FieldOrder element; a null array sends no SortOrder element.
        /// </summary>
        [XmlArrayItem("FieldOrder", Namespace = EwsNamespace.Types, IsNullable = false)]
        public FieldOrderType[] SortOrder;

        [XmlArrayItem("DistinguishedFolderId", typeof(DistinguishedFolderIdType), Namespace = EwsNamespace.Types, IsNullable = false)]
        [XmlArrayItem("FolderId", typeof(FolderIdType), Namespace = EwsNamespace.Types, IsNullable = false)]
        public BaseFolderIdType[] ParentFolderIds;

        /// <summary>
        /// Always written, Shallow when unset; this enum has no Deep member.
        /// </summary>
        [XmlAttribute()]
        public ItemQueryTraversalType Traversal;
    }

    #endregion

    #region Responses

    [XmlInclude(typeof(GetFolderResponseType))]
    [XmlInclude(typeof(FindItemResponseType))]
    [XmlInclude(typeof(FindFolderResponseType))]
    [XmlType(Namespace = EwsNamespace.Messages)]
    public partial class BaseResponseMessageType
    {
        public ArrayOfResponseMessagesType ResponseMessages;
    }

    [XmlType(Namespace = EwsNamespace.Messages)]
    public partial class GetFolderResponseType : BaseResponseMessageType
    {
    }

    [XmlType(Namespace = EwsNamespace.Messages)]
    public partial class FindFolderResponseType : BaseResponseMessageType
    {
    }

    [XmlType(Namespace = EwsNamespace.Messages)]
    public partial class FindItemResponseType : BaseResponseMessageType
    {
    }

    [XmlType(Namespace = EwsNamespace.Messages)]
    public partial class ArrayOfResponseMessagesType
    {
        /// <summary>
        /// On reading, the element name picks the class: a GetFolderResponseMessage becomes
        /// FolderInfoResponseMessageType. Callers cast each entry to the type that matches the
        /// operation they called.
        /// </summary>
        [XmlElement("FindFolderResponseMessage", typeof(FindFolderResponseMessageType))]
        [XmlElement("FindItemResponseMessage", typeof(FindItemResponseMessageType))]
        [XmlElement("GetFolderResponseMessage", typeof(FolderInfoResponseMessageType))]
        public ResponseMessageType[] Items;
    }

    [XmlInclude(typeof(FolderInfoResponseMessageType))]
    [XmlInclude(typeof(FindItemResponseMessageType))]
    [XmlInclude(typeof(FindFolderResponseMessageType))]
    [XmlType(Namespace = EwsNamespace.Messages)]
    public partial class ResponseMessageType
    {
        public string MessageText;

        /// <summary>
        /// If the attribute is absent on reading, the field keeps its default, Success, the first
        /// member of ResponseClassType.
        /// </summary>
        [XmlAttribute()]
        public ResponseClassType ResponseClass;
    }

    [XmlType(Namespace = EwsNamespace.Messages)]
    public partial class FolderInfoResponseMessageType : ResponseMessageType
    {
        /// <summary>
        /// These items name the Types namespace explicitly because this class sits in Messages.
        /// Folders under any other element name are skipped, so the array can hold fewer folders
        /// than the reply does.
        /// </summary>
        [XmlArrayItem("ContactsFolder", typeof(ContactsFolderType), Namespace = EwsNamespace.Types, IsNullable = false)]
        [XmlArrayItem("Folder", typeof(FolderType), Namespace = EwsNamespace.Types, IsNullable = false)]
        public BaseFolderType[] Folders;
    }

    [XmlType(Namespace = EwsNamespace.Messages)]
    public partial class FindFolderResponseMessageType : ResponseMessageType
    {
        public FindFolderParentType RootFolder;
    }

    [XmlType(Namespace = EwsNamespace.Messages)]
    public partial class FindItemResponseMessageType : ResponseMessageType
    {
        /// <summary>
        /// The found items sit in RootFolder.Item, which is null when the reply has no Items
        /// element.
        /// </summary>
        public FindItemParentType RootFolder;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public enum ResponseClassType
    {
        Success,
        Warning,
        Error,
    }

    #endregion

    #region Folder ids and shapes

    [XmlInclude(typeof(DistinguishedFolderIdType))]
    [XmlInclude(typeof(FolderIdType))]
    [XmlType(Namespace = EwsNamespace.Types)]
    public abstract partial class BaseFolderIdType
    {
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class FolderIdType : BaseFolderIdType
    {
        [XmlAttribute()]
        public string Id;

        [XmlAttribute()]
        public string ChangeKey;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class DistinguishedFolderIdType : BaseFolderIdType
    {
        /// <summary>
        /// The attribute text is the member name, which is why DistinguishedFolderIdNameType's
        /// members are lowercase: contacts is written as "contacts".
        /// </summary>
        [XmlAttribute()]
        public DistinguishedFolderIdNameType Id;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public enum DistinguishedFolderIdNameType
    {
        contacts,
        publicfoldersroot,
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class FolderResponseShapeType
    {
        /// <summary>
        /// Always written, so an unset shape asks for IdOnly, the first member.
        /// </summary>
        public DefaultShapeNamesType BaseShape;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class ItemResponseShapeType
    {
        /// <summary>
        /// An unset shape also asks for IdOnly here, and then ContactItemType fields other than
        /// ItemId come back null.
        /// </summary>
        public DefaultShapeNamesType BaseShape;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public enum DefaultShapeNamesType
    {
        IdOnly,
        Default,
        AllProperties,
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public enum FolderQueryTraversalType
    {
        Shallow,
        Deep,
        SoftDeleted,
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public enum ItemQueryTraversalType
    {
        Shallow,
        SoftDeleted,
        Associated,
    }

    #endregion

    #region Paths, sort order and restrictions

    [XmlInclude(typeof(PathToUnindexedFieldType))]
    [XmlType(Namespace = EwsNamespace.Types)]
    public abstract partial class BasePathToElementType
    {
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class PathToUnindexedFieldType : BasePathToElementType
    {
        [XmlAttribute()]
        public UnindexedFieldURIType FieldURI;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public enum UnindexedFieldURIType
    {
        /// <summary>
        /// XmlEnum supplies the prefixed wire text that a C# name cannot hold: folderDisplayName is
        /// written as "folder:DisplayName".
        /// </summary>
        [XmlEnum("folder:FolderClass")]
        folderFolderClass,

        [XmlEnum("folder:DisplayName")]
        folderDisplayName,

        [XmlEnum("contacts:DisplayName")]
        contactsDisplayName,
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class FieldOrderType
    {
        /// <summary>
        /// The field to sort by, written as a FieldURI element; only PathToUnindexedFieldType is
        /// mapped.
        /// </summary>
        [XmlElement("FieldURI", typeof(PathToUnindexedFieldType))]
        public BasePathToElementType Item;

        /// <summary>
        /// Always written, Ascending when unset.
        /// </summary>
        [XmlAttribute()]
        public SortDirectionType Order;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public enum SortDirectionType
    {
        Ascending,
        Descending,
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class RestrictionType
    {
        /// <summary>
        /// The runtime type picks the element: AndType writes And and IsEqualToType writes
        /// IsEqualTo. For example, an AndType whose Items hold two IsEqualToType entries matches
        /// only when both comparisons hold.
        /// </summary>
        [XmlElement("And", typeof(AndType))]
        [XmlElement("IsEqualTo", typeof(IsEqualToType))]
        public SearchExpressionType Item;
    }

    [XmlInclude(typeof(AndType))]
    [XmlInclude(typeof(IsEqualToType))]
    [XmlType(Namespace = EwsNamespace.Types)]
    public abstract partial class SearchExpressionType
    {
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public abstract partial class TwoOperandExpressionType : SearchExpressionType
    {
        /// <summary>
        /// Left operand: the field being compared.
        /// </summary>
        [XmlElement("FieldURI", typeof(PathToUnindexedFieldType))]
        public BasePathToElementType Item;

        /// <summary>
        /// Right operand: its Item is a ConstantValueType for a literal or a
        /// PathToUnindexedFieldType for another field.
        /// </summary>
        public FieldURIOrConstantType FieldURIOrConstant;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class IsEqualToType : TwoOperandExpressionType
    {
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public abstract partial class MultipleOperandBooleanExpressionType : SearchExpressionType
    {
        /// <summary>
        /// Operands of the And; entries may themselves be AndType, so expressions nest.
        /// </summary>
        [XmlElement("And", typeof(AndType))]
        [XmlElement("IsEqualTo", typeof(IsEqualToType))]
        public SearchExpressionType[] Items;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class AndType : MultipleOperandBooleanExpressionType
    {
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class FieldURIOrConstantType
    {
        /// <summary>
        /// An object of any other type makes serialization throw, since only these two element
        /// mappings exist.
        /// </summary>
        [XmlElement("Constant", typeof(ConstantValueType))]
        [XmlElement("FieldURI", typeof(PathToUnindexedFieldType))]
        public object Item;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class ConstantValueType
    {
        [XmlAttribute()]
        public string Value;
    }

    #endregion

    #region Folders

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class FindFolderParentType
    {
        /// <summary>
        /// No Namespace is given on these items, so they take this class's Types namespace.
        /// </summary>
        [XmlArrayItem("ContactsFolder", typeof(ContactsFolderType), IsNullable = false)]
        [XmlArrayItem("Folder", typeof(FolderType), IsNullable = false)]
        public BaseFolderType[] Folders;
    }

    [XmlInclude(typeof(ContactsFolderType))]
    [XmlInclude(typeof(FolderType))]
    [XmlType(Namespace = EwsNamespace.Types)]
    public abstract partial class BaseFolderType
    {
        public FolderIdType FolderId;

        public string DisplayName;

        /// <summary>
        /// Read this only when ChildFolderCountSpecified is true. On reading, that flag is set only
        /// when the element was present, so a 0 with the flag false means no count was sent; on
        /// writing, the element is left out unless the flag is true.
        /// </summary>
        public int ChildFolderCount;

        [XmlIgnore()]
        public bool ChildFolderCountSpecified;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class FolderType : BaseFolderType
    {
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class ContactsFolderType : BaseFolderType
    {
    }

    #endregion

    #region Items

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class FindItemParentType
    {
        /// <summary>
        /// Declared as object but mapped only to ArrayOfRealItemsType, so any non-null value casts
        /// to it.
        /// </summary>
        [XmlElement("Items", typeof(ArrayOfRealItemsType))]
        public object Item;

        /// <summary>
        /// Meaningful only when TotalItemsInViewSpecified is true, which reading sets only when the
        /// attribute is present.
        /// </summary>
        [XmlAttribute()]
        public int TotalItemsInView;

        [XmlIgnore()]
        public bool TotalItemsInViewSpecified;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class ArrayOfRealItemsType
    {
        /// <summary>
        /// The element name picks the class. All three classes derive from ItemType, so callers
        /// test the runtime type to tell contacts from distribution lists.
        /// </summary>
        [XmlElement("Contact", typeof(ContactItemType))]
        [XmlElement("DistributionList", typeof(DistributionListType))]
        [XmlElement("Item", typeof(ItemType))]
        public ItemType[] Items;
    }

    [XmlInclude(typeof(ContactItemType))]
    [XmlInclude(typeof(DistributionListType))]
    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class ItemType
    {
        public ItemIdType ItemId;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class ItemIdType
    {
        /// <summary>
        /// Id and ChangeKey are strings the server issues; they are passed back unchanged in later
        /// requests.
        /// </summary>
        [XmlAttribute()]
        public string Id;

        [XmlAttribute()]
        public string ChangeKey;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class DistributionListType : ItemType
    {
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class ContactItemType : ItemType
    {
        /// <summary>
        /// Each of these fields stays null when the reply omits its element.
        /// </summary>
        public string DisplayName;

        public string GivenName;

        public string CompanyName;

        /// <summary>
        /// Each Entry element becomes one entry, with Key taken from its attribute and Value from
        /// its text.
        /// </summary>
        [XmlArrayItem("Entry", IsNullable = false)]
        public EmailAddressDictionaryEntryType[] EmailAddresses;

        [XmlArrayItem("Entry", IsNullable = false)]
        public PhoneNumberDictionaryEntryType[] PhoneNumbers;

        public string Surname;
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class EmailAddressDictionaryEntryType
    {
        [XmlAttribute()]
        public EmailAddressKeyType Key;

        [XmlText()]
        public string Value;
    }

    /// <summary>
    /// On reading, a Key value not listed here makes deserialization throw, and then the whole call
    /// fails.
    /// </summary>
    [XmlType(Namespace = EwsNamespace.Types)]
    public enum EmailAddressKeyType
    {
        EmailAddress1,
        EmailAddress2,
        EmailAddress3,
    }

    [XmlType(Namespace = EwsNamespace.Types)]
    public partial class PhoneNumberDictionaryEntryType
    {
        [XmlAttribute()]
        public PhoneNumberKeyType Key;

        [XmlText()]
        public string Value;
    }

    /// <summary>
    /// The same holds for phone keys: any key outside these members makes the reply unreadable.
    /// BusinessFax, HomeFax and OtherFax are the fax entries.
    /// </summary>
    [XmlType(Namespace = EwsNamespace.Types)]
    public enum PhoneNumberKeyType
    {
        AssistantPhone,
        BusinessFax,
        BusinessPhone,
        BusinessPhone2,
        Callback,
        CarPhone,
        CompanyMainPhone,
        HomeFax,
        HomePhone,
        HomePhone2,
        Isdn,
        MobilePhone,
        OtherFax,
        OtherTelephone,
        Pager,
        PrimaryPhone,
        RadioPhone,
        Telex,
        TtyTddPhone,
    }

    #endregion
}
