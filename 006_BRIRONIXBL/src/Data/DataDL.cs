/*
 * Declares three enums, GetGridType, RetrieveTypes and XmlTypes. Each member has an explicit
 * integer value, counting up from 0 without gaps or repeats.
 */
namespace BRIRONIX.BL.Data
{
    /// <summary>
    /// The numbers are written out by hand, so a member added at the end leaves existing values
    /// unchanged, while inserting or reordering changes the integer behind later names.
    /// </summary>
    public enum GetGridType
    {
        Action = 0,
        AddrBook = 1,
        AddrBookShared = 2,
        Approval = 3,
        DocList = 4,
        DocSharedList = 5,
        ErrLog = 6,
        MsgContact = 7,
        SearchDomainMsg = 8,
        SearchUserMsg = 9,
        SearchUserProfile = 10,
        UserMsgList = 11,
        MessageHistory = 12,
        Custom_Reply = 13,
    }

    /// <summary>
    /// Runs from 0 to 40 with no gaps, one value per name.
    /// </summary>
    public enum RetrieveTypes
    {
        DestinationTypes = 0,
        IBRouteTypes = 1,
        OBRouteTypes = 2,
        RouteServerType = 3,
        Visibility = 4,
        UserRoles = 5,
        UserAddrTypes = 6,
        OBAddrTypes = 7,
        RecvFwdAddrTypes = 8,
        ContactAddrTypes = 9,
        UserAddrBooks = 10,
        IntDomainAddrBooks = 11,
        ContactGroups = 12,
        UserPFolders = 13,
        DocumentTypes = 14,
        DocumentFolders = 15,
        DomainCoverPages = 16,
        UserCoverPages = 17,
        UserServerDocuments = 18,
        NetworkPrinters = 19,
        Priority = 20,
        MsgPriority = 21,
        TrackDictionaries = 22,
        FaxAgents = 23,
        PortGroups = 24,
        Ports = 25,
        UnassignedPorts = 26,
        AssignedPorts = 27,
        UnlicensedPorts = 28,
        Countries = 29,
        TokenGroups = 30,
        TokensByGroupID = 31,
        Templates = 32,
        ExtConnectionTypes = 33,
        SyncIntervals = 34,
        SyncProviderTypes = 35,
        ActionGroups = 36,
        ActionTitles = 37,
        ActionTitlesByGrp = 38,
        LicensedPorts = 39,
        DomainDocFolders = 40,
    }

    /// <summary>
    /// Five members, numbered 0 to 4.
    /// </summary>
    public enum XmlTypes
    {
        DomainList = 0,
        MessageFolders = 1,
        AddressBook = 2,
        DocumentFolders = 3,
        Message = 4,
    }
}
