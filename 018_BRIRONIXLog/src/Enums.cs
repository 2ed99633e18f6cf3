namespace BRIRONIX.Log
{
    /// <summary>
    /// This enum is used as an argument in the Error Logger.
    /// </summary>
    public enum ErrorGroup
    {
        LOG,
        USER,
        CONTACT,
        CONTACT_GROUP,
        CONTACT_GROUP_ENTRY,
        DOCUMENT,
        MESSAGE,
        DOMAIN,
        NETWORK,
        CONFIG,
        BLACKLIST,
        BLACKLIST_ENTRY,
        EMAILMAP,
        PRINTER,
        EXTERNAL_PROFILE,
        TRACK,
        TRACK_DICTIONARY,
        TRACK_DICTIONARY_ENTRY,
        ADDRESS_BOOK,
        DELEGATION,
        FAX_AGENT,
        FAX_CHANNEL,
        INBOUND_ROUTE,
        OUTBOUND_ROUTE,
        APPROVAL,
        BARCODE,
        TRANSACT,
        TRANSMIT,
        OWNER,
        RENDER,
        RENDER_JOB,
        USER_GROUP,
        USER_GROUP_ENTRY,
        CONTACT_ADDRESS,
        FOLDER,
        STORAGE,
        GRID,
        TEMPLATE,
        PURGE,
        DIALING_RULE,
        FAX_CHANNEL_GROUP,
        MESSAGE_COMPONENT,
        NOTIFY,
        NOTIFY_SHADOW,
        TRACK_REC,
        MESSAGE_DOC,
        PRESET_AGENT,
        OUTBOUND_ROUTE_ATTEMPT,
        DATA_RETRIEVAL,
        LICENSE,
        IMAGE,
        SYS_SEQ,
        TOKEN_DATE_TIME,
        TOKEN,
        RECEIVE_MSG,
        SEND_MSG,
        NOTIFICATION,
        EMAIL,
        SYS_LICENSE,
        MESSAGE_HISTORY,
        VERSION,
        FAX_AGENT_GROUP,
        DISPATCHER_SVC,
        RENDERING_SVC,
        MESSAGE_OCR
    }

    /// <summary>
    /// Passed as the error level argument to the error logger and stored by name in a column
    /// limited to 25 characters, so member names must stay within that length.
    /// </summary>
    public enum ErrorLevel
    {
        /// <summary>
        /// Values mostly name the operation under way when the error occurred, such as create,
        /// update, import or authenticate.
        /// </summary>
        CREATE,
        DELETE,
        UPDATE,
        RETRIEVE,
        WORKFLOW,
        EXECUTE,
        IMPORT,
        SYNC,
        NOTIFY,
        UPLOAD,
        TEST,
        SUBSCRIBE,
        UNSUBSCRIBE,
        SIMULATE,
        EXPORT,
        AUTHENTICATE,
        LOGOFF,
        WEB
    }
}
