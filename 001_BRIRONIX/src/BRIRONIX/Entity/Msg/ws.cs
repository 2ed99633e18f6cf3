using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading.Tasks;

namespace BRIRONIX.Entity.Msg {
    using System.Runtime.Serialization;
    
    
    [global::System.Runtime.Serialization.DataContractAttribute(Name="OBDocument", Namespace="http://schemas.datacontract.org/2004/07/BRIRONIX.Entity.Msg")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class OBDocument : object, global::System.Runtime.Serialization.IExtensibleDataObject {
        
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string AttachSourcePathField;
        
        private int[] DeselectedPagesField;
        
        private BRIRONIX.Entity.Msg.DocTypes DocTypeField;
        
        private long DocumentIDField;
        
        private byte[] FileBytesField;
        
        private string FileNameField;
        
        private bool IsMergeField;
        
        private BRIRONIX.Entity.Msg.OriOBMsg OriMessageField;
        
        private bool Remove1stPageField;
        
        private int SequenceField;
        
        private int StorageIDField;
        
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AttachSourcePath {
            get {
                return this.AttachSourcePathField;
            }
            set {
                this.AttachSourcePathField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int[] DeselectedPages {
            get {
                return this.DeselectedPagesField;
            }
            set {
                this.DeselectedPagesField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public BRIRONIX.Entity.Msg.DocTypes DocType {
            get {
                return this.DocTypeField;
            }
            set {
                this.DocTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long DocumentID {
            get {
                return this.DocumentIDField;
            }
            set {
                this.DocumentIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] FileBytes {
            get {
                return this.FileBytesField;
            }
            set {
                this.FileBytesField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get {
                return this.FileNameField;
            }
            set {
                this.FileNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsMerge {
            get {
                return this.IsMergeField;
            }
            set {
                this.IsMergeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public BRIRONIX.Entity.Msg.OriOBMsg OriMessage {
            get {
                return this.OriMessageField;
            }
            set {
                this.OriMessageField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Remove1stPage {
            get {
                return this.Remove1stPageField;
            }
            set {
                this.Remove1stPageField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Sequence {
            get {
                return this.SequenceField;
            }
            set {
                this.SequenceField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StorageID {
            get {
                return this.StorageIDField;
            }
            set {
                this.StorageIDField = value;
            }
        }
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(Name="OriOBMsg", Namespace="http://schemas.datacontract.org/2004/07/BRIRONIX.Entity.Msg")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class OriOBMsg : object, global::System.Runtime.Serialization.IExtensibleDataObject {
        
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string DeselectPagesField;
        
        private long MessageIDField;
        
        private long UserIDField;
        
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DeselectPages {
            get {
                return this.DeselectPagesField;
            }
            set {
                this.DeselectPagesField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long MessageID {
            get {
                return this.MessageIDField;
            }
            set {
                this.MessageIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long UserID {
            get {
                return this.UserIDField;
            }
            set {
                this.UserIDField = value;
            }
        }
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(Name="OBRecipient", Namespace="http://schemas.datacontract.org/2004/07/BRIRONIX.Entity.Msg")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class OBRecipient : object, global::System.Runtime.Serialization.IExtensibleDataObject {
        
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int AddrBookIDField;
        
        private long AddressIDField;
        
        private int AddressTypeField;
        
        private string CanonicalAddrField;
        
        private string CompanyNameField;
        
        private long ContactIDField;
        
        private int ContactTypeIDField;
        
        private string DisplayAddrField;
        
        private string ExtAddrBookIDField;
        
        private int ExtAddrBookSeqField;
        
        private bool IncludeRawDocField;
        
        private bool IsRRFOnField;
        
        private bool IsRRSOnField;
        
        private string NameField;
        
        private BRIRONIX.Entity.Msg.OBNotify[] NotifyListField;
        
        private BRIRONIX.Entity.Msg.RecvType RecvTypeField;
        
        private int SeqField;
        
        private BRIRONIX.Entity.Msg.TrackRec[] TrackRecListField;
        
        private long TransactIDField;
        
        private long UserIDField;
        
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int AddrBookID {
            get {
                return this.AddrBookIDField;
            }
            set {
                this.AddrBookIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long AddressID {
            get {
                return this.AddressIDField;
            }
            set {
                this.AddressIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int AddressType {
            get {
                return this.AddressTypeField;
            }
            set {
                this.AddressTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CanonicalAddr {
            get {
                return this.CanonicalAddrField;
            }
            set {
                this.CanonicalAddrField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyName {
            get {
                return this.CompanyNameField;
            }
            set {
                this.CompanyNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ContactID {
            get {
                return this.ContactIDField;
            }
            set {
                this.ContactIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ContactTypeID {
            get {
                return this.ContactTypeIDField;
            }
            set {
                this.ContactTypeIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayAddr {
            get {
                return this.DisplayAddrField;
            }
            set {
                this.DisplayAddrField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ExtAddrBookID {
            get {
                return this.ExtAddrBookIDField;
            }
            set {
                this.ExtAddrBookIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ExtAddrBookSeq {
            get {
                return this.ExtAddrBookSeqField;
            }
            set {
                this.ExtAddrBookSeqField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IncludeRawDoc {
            get {
                return this.IncludeRawDocField;
            }
            set {
                this.IncludeRawDocField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRRFOn {
            get {
                return this.IsRRFOnField;
            }
            set {
                this.IsRRFOnField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRRSOn {
            get {
                return this.IsRRSOnField;
            }
            set {
                this.IsRRSOnField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public BRIRONIX.Entity.Msg.OBNotify[] NotifyList {
            get {
                return this.NotifyListField;
            }
            set {
                this.NotifyListField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public BRIRONIX.Entity.Msg.RecvType RecvType {
            get {
                return this.RecvTypeField;
            }
            set {
                this.RecvTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Seq {
            get {
                return this.SeqField;
            }
            set {
                this.SeqField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public BRIRONIX.Entity.Msg.TrackRec[] TrackRecList {
            get {
                return this.TrackRecListField;
            }
            set {
                this.TrackRecListField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long TransactID {
            get {
                return this.TransactIDField;
            }
            set {
                this.TransactIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long UserID {
            get {
                return this.UserIDField;
            }
            set {
                this.UserIDField = value;
            }
        }
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(Name="OBNotify", Namespace="http://schemas.datacontract.org/2004/07/BRIRONIX.Entity.Msg")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class OBNotify : object, global::System.Runtime.Serialization.IExtensibleDataObject {
        
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int AddressTypeIDField;
        
        private string CanonicalAddressField;
        
        private string DisplayAddressField;
        
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int AddressTypeID {
            get {
                return this.AddressTypeIDField;
            }
            set {
                this.AddressTypeIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CanonicalAddress {
            get {
                return this.CanonicalAddressField;
            }
            set {
                this.CanonicalAddressField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayAddress {
            get {
                return this.DisplayAddressField;
            }
            set {
                this.DisplayAddressField = value;
            }
        }
    }
}

namespace BRIRONIX.Entity.Cfg {
    using System.Runtime.Serialization;
    
    
    [global::System.Runtime.Serialization.DataContractAttribute(Name="TrackCfg", Namespace="http://schemas.datacontract.org/2004/07/BRIRONIX.Entity.Cfg")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BRIRONIX.Entity.Msg.TrackRec))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class TrackCfg : object, global::System.Runtime.Serialization.IExtensibleDataObject {
        
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.DateTime CrDateField;
        
        private string CustomFormatField;
        
        private int DataFormatField;
        
        private string DisplayLabelField;
        
        private long DomainIDField;
        
        private System.DateTime EditDateField;
        
        private bool IsActiveField;
        
        private bool IsRequiredField;
        
        private int MaxLenSetField;
        
        private int MinLenSetField;
        
        private int SeqField;
        
        private int SetDictIDField;
        
        private long TrackCfgIDField;
        
        private int ValueMaxLenField;
        
        private int ValueMinLenField;
        
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CrDate {
            get {
                return this.CrDateField;
            }
            set {
                this.CrDateField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomFormat {
            get {
                return this.CustomFormatField;
            }
            set {
                this.CustomFormatField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DataFormat {
            get {
                return this.DataFormatField;
            }
            set {
                this.DataFormatField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayLabel {
            get {
                return this.DisplayLabelField;
            }
            set {
                this.DisplayLabelField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long DomainID {
            get {
                return this.DomainIDField;
            }
            set {
                this.DomainIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EditDate {
            get {
                return this.EditDateField;
            }
            set {
                this.EditDateField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsActive {
            get {
                return this.IsActiveField;
            }
            set {
                this.IsActiveField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRequired {
            get {
                return this.IsRequiredField;
            }
            set {
                this.IsRequiredField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxLenSet {
            get {
                return this.MaxLenSetField;
            }
            set {
                this.MaxLenSetField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MinLenSet {
            get {
                return this.MinLenSetField;
            }
            set {
                this.MinLenSetField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Seq {
            get {
                return this.SeqField;
            }
            set {
                this.SeqField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int SetDictID {
            get {
                return this.SetDictIDField;
            }
            set {
                this.SetDictIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long TrackCfgID {
            get {
                return this.TrackCfgIDField;
            }
            set {
                this.TrackCfgIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ValueMaxLen {
            get {
                return this.ValueMaxLenField;
            }
            set {
                this.ValueMaxLenField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ValueMinLen {
            get {
                return this.ValueMinLenField;
            }
            set {
                this.ValueMinLenField = value;
            }
        }
    }
}

namespace BRIRONIX.Entity.Msg {
    using System.Runtime.Serialization;
    
    
    [global::System.Runtime.Serialization.DataContractAttribute(Name="TrackRec", Namespace="http://schemas.datacontract.org/2004/07/BRIRONIX.Entity.Msg")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class TrackRec : BRIRONIX.Entity.Cfg.TrackCfg {
        
        private int DictValueIDField;
        
        private long MessageIDField;
        
        private long TrackRecIDField;
        
        private string TrackValueField;
        
        private long UserIDField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DictValueID {
            get {
                return this.DictValueIDField;
            }
            set {
                this.DictValueIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long MessageID {
            get {
                return this.MessageIDField;
            }
            set {
                this.MessageIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long TrackRecID {
            get {
                return this.TrackRecIDField;
            }
            set {
                this.TrackRecIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TrackValue {
            get {
                return this.TrackValueField;
            }
            set {
                this.TrackValueField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long UserID {
            get {
                return this.UserIDField;
            }
            set {
                this.UserIDField = value;
            }
        }
    }
}
