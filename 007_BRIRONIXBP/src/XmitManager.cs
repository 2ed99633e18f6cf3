/*
 * Enums for storage areas, domain configuration groups and token sets. TokenSet numbers its
 * members explicitly from 0 to 10, so reordering them keeps the values.
 */
namespace BRIRONIX.BP
{
	internal enum StorageType {
		DOCUMENTS,
		OUTBOUND,
		INBOUND,
		RENDER_XML,
		ATTACHMENT,
		RENDER_TEMP
	}

	public enum DomainConfigType { 
		ServerSetting, 
		DomainPermission,
		DomainSetting,
		UserPermission,
		FaxSetting,
		SMTPRelay,
		DomainCustomRule
	}

    internal enum TokenSet
    {
        CONFIG = 0,
        MESSAGE = 1,
        RECIPIENT = 2,
        SENDER = 3,
        SENDER_COMPANY = 4,
        USER = 5,
        UTIL = 6,
        XMIT = 7,
        XSACT = 8,
        XSACT_INTR = 9,
        CUSTOM_GRP1 = 10
    }
}
