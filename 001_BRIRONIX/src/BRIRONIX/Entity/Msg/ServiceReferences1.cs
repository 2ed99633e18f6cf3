namespace BRIRONIX.Entity.Msg {
    using System.Runtime.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocTypes", Namespace="http://schemas.datacontract.org/2004/07/BRIRONIX.Entity.Msg")]
    public enum DocTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="1")]
        _1 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="2")]
        _2 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="3")]
        _3 = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RecvType", Namespace="http://schemas.datacontract.org/2004/07/BRIRONIX.Entity.Msg")]
    public enum RecvType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        To = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CC = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BCC = 2,
    }
}
