/*
 * Holds parameterized T-SQL text for reading address books, contacts, contact groups and contact
 * addresses. Each property is a getter that returns a constant string, so callers fetch the text,
 * bind @xParam (and @xParam1 or @xParam2 where the text uses them) and run it themselves. The
 * properties share no state and need no call order. Most queries read with NOLOCK, so they do not
 * wait on writers and may return uncommitted rows. Result column names and aliases are fixed here,
 * and callers that read columns by name rely on them.
 */
namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_Addr_Book
    {
        /// <summary>
        /// 2014/12/01 - get MSG Address book
        /// </summary>
        public static string Sql_Get_DomainAddrBookList_ByDomain
        {
            get
            {
                // Lists the domain-wide books of one domain, where @xParam is the domain ID,
                // sorted by name. The CASE labels a book 'Internal' when xIsAddrBookExt is 0 and
                // otherwise builds 'External - ' plus the connection type name. The raw
                // xVisibilityID and xAddrBookConnTypeID are returned beside the display text, so
                // callers can use the IDs instead of parsing the labels.
                return @"SELECT xAddrBookID
                  ,xAddrBookName
                  ,xCrDate
                  ,xAddrBookDesc
                  ,dbo.fxfn_Visibility_TypeName_get(xVisibilityID) xVisibility
									,xVisibilityID
									,xIsAddrBookExt
                  ,CASE WHEN xIsAddrBookExt = 0 THEN 'Internal' ELSE 'External - ' + dbo.fxfn_ExtConnName_get(xAddrBookConnTypeID) END xIsExternal
                  ,xAddrBookConnTypeID 
                  ,xDomainID  
                  FROM dbo.fxtb_Contact_AddrBooks WITH (NOLOCK) 
                  WHERE xDomainID = @xParam AND xIsDomainAddrBook = 1 
                  ORDER BY xAddrBookName;";
            }
        }

        //2014/12/01 - get MSG Address book
        public static string Sql_Get_DomainAddrBook_ByID
        {
            get
            {
                // Reads one domain-wide book by its ID, including the decrypted connection string.
                // A book with xIsDomainAddrBook = 0 returns no row even if the ID exists. ISNULL
                // turns a NULL decrypt result into an empty string, so callers can treat the
                // column as a non-null string.
                return @"SELECT xAddrBookID 
                      ,xDomainID 
                      ,xAddrBookName 
                      ,xAddrBookDesc
                      ,xVisibilityID 
                      ,xIsAddrBookExt 
                      ,xAddrBookConnTypeID 
                      ,ISNULL(dbo.fxfn_Decrypt(xAddrBookConnString),'') AS 'xAddrBookConnString' 
                      ,xQueryExpr 
          FROM dbo.fxtb_Contact_AddrBooks WITH (NOLOCK) 
          WHERE xAddrBookID = @xParam AND xIsDomainAddrBook = 1;";
            }
        }


        //2014/12/01 - get MSG Address book
        public static string Sql_Get_ContactList_ByAddrBook
        {
            get
            {
                // Returns the entries of one book by book ID, skipping group-view-only rows and
                // self contacts. They are sorted by xContactID rather than by name.
                return @"SELECT xDisplayName, xContactID FROM dbo.fxtb_Contacts WITH(NOLOCK) 
									WHERE xAddrBookID = @xParam AND xIsContactGrpViewOnly = 0 
										AND xIsSelfContact = 0 
									ORDER BY xContactID;";
            }
        }

        //2014/12/01 - get MSG Address book
        public static string Sql_Get_ContactList_ByIntAddrBook
        {
            get
            {
                //2014-11-26 - add xContactTypeID to identify SC group or sc contact
                return @"SELECT c.xContactID 
											,c.xDisplayName
											,CASE WHEN c.xContactTypeID = 1 THEN N'Contact' 
														WHEN c.xContactTypeID = 2 THEN N'Group' 
											END xContactType 
											,c.xLastName 
											,c.xFirstName
											,c.xCompName 
											,a.xDisplayAddress xPreferAddr 
											,c.xContactTypeID
								FROM dbo.fxtb_Contacts c WITH (NOLOCK) 
											LEFT JOIN dbo.fxtb_Contact_Addresses a WITH (NOLOCK) ON (c.xContactID = a.xContactID AND a.xIsPrimary = 1 AND c.xPreferAddressTypeID = a.xAddressTypeID)
								WHERE c.xAddrBookID = @xParam AND c.xIsContactGrpViewOnly = 0 
								ORDER BY c.xDisplayName;";
            }
        }

        //2014/12/01 - get MSG Address book
        public static string Sql_Get_AddrBookList_ByUser
        {
            get
            {
                // Lists a user's personal books, where @xParam is the user ID and
                // xIsDomainAddrBook = 0. Every row carries the literal strings '9999' as xParentID
                // and 'false' as xIsAdded. These are fixed string values, not read from any table.
                return @"SELECT a.xAddrBookName AS xName,a.xAddrBookID AS xID, '9999' AS xParentID, 'false' AS xIsAdded 
                  FROM dbo.fxtb_Contact_AddrBooks a WITH (NOLOCK) 
                  WHERE a.xUserID = @xParam 
		                  AND a.xIsDomainAddrBook = 0 
                  ORDER BY a.xAddrBookName;";
            }
        }       

        //2014/12/01 - get MSG Address book
        public static string Sql_Get_DomainAddrBookList_ByUser
        {
            get
            {
                // Builds the domain-wide books visible to a user from three UNIONed sets. The
                // first set is books of the user's own domain with visibility other than 4. The
                // second is books of parent domains linked to the user's domain through
                // fxtb_Domains_Joints with visibility 2, skipping self-links. The third is
                // visibility-3 books of any other domain. UNION drops duplicate rows. The WHERE
                // tests on ab columns discard RIGHT JOIN rows that have no book. The name gets its
                // domain appended, e.g. 'Sales' in domain 'east' becomes 'Sales (east)'.
                return @"SELECT a.xAddrBookID,a.xAddrBookName + N' (' + dbo.fxfn_Domain_DomainName_get(a.xDomainID) + N')' xAddrBookName
									,a.xIsAddrBookExt
									,a.xAddrBookConnTypeID
									,a.xQueryExpr 
									FROM ( 
									SELECT ab.xAddrBookID,ab.xAddrBookName,ab.xDomainID,ab.xIsAddrBookExt,ab.xAddrBookConnTypeID,ab.xQueryExpr 
									FROM dbo.fxtb_Contact_AddrBooks ab WITH (NOLOCK) 
									WHERE ab.xDomainID = dbo.fxfn_DomainID_get(@xParam) AND ab.xIsDomainAddrBook = 1 AND ab.xVisibilityID NOT IN (4) 
									UNION 
									SELECT ab.xAddrBookID,ab.xAddrBookName,ab.xDomainID,ab.xIsAddrBookExt,ab.xAddrBookConnTypeID,ab.xQueryExpr 
									FROM dbo.fxtb_Contact_AddrBooks ab WITH (NOLOCK) 
									RIGHT JOIN dbo.fxtb_Domains_Joints dj WITH (NOLOCK) ON (ab.xDomainID = dj.xJntParentDomainID) 
									WHERE dj.xJntChildDomainID = dbo.fxfn_DomainID_get(@xParam) 
									AND dj.xJntChildDomainID <> dj.xJntParentDomainID 
									AND ab.xIsDomainAddrBook = 1 
									AND ab.xVisibilityID IN (2) 
									UNION 
									SELECT ab.xAddrBookID,ab.xAddrBookName,ab.xDomainID,ab.xIsAddrBookExt,ab.xAddrBookConnTypeID,ab.xQueryExpr 
									FROM dbo.fxtb_Contact_AddrBooks ab WITH (NOLOCK) 
									WHERE ab.xIsDomainAddrBook = 1 AND ab.xVisibilityID IN (3) AND ab.xDomainID <> dbo.fxfn_DomainID_get(@xParam) 
									) a 
									ORDER BY a.xAddrBookName;";
            }
        }

        //2014/12/01 - get internal addr book
        public static string Sql_Get_IntAddrBookList_ByDomain
        {
            get
            {
                // Returns only the internal domain-wide books of one domain (xIsAddrBookExt = 0),
                // where @xParam is the domain ID, with just name and ID.
                return @"SELECT xAddrBookName , xAddrBookID 
									FROM dbo.fxtb_Contact_AddrBooks WITH (NOLOCK) 
									WHERE xDomainID = @xParam AND xIsDomainAddrBook = 1 AND xIsAddrBookExt = 0 
									ORDER BY xAddrBookName; ";
            }
        }

        //2014/12/01 - get MSG Address book
        public static string Sql_Get_Contact_ByID
        {
            get
            {
                //2014-10-03 - add field 'xDesc'
                //2014-11-05 - ignore xExtRefID, and add field 'xVisibilityID'
                //2014-11-14 - add field 'xSyncObjectID'
                return @"SELECT xAddrBookID
												,xUserID
												,xContactID
												,xCrDate AS xContactCrDate
												,xIsSelfContact
												,xDisplayName
												,xFirstName
												,xMiddleName
												,xLastName
												,xCompName
												,xContactTypeID
												,xIsContactGrpViewOnly
												,xSyncObjectID
												,xDesc
												,xIsRRFOn
												,xIsRRSOn
												,xPreferAddressTypeID
												,xVisibilityID
												,CASE WHEN xIsRRFOn != 0 OR xIsRRSOn != 0 
															THEN dbo.fxfn_Recp_NotifyAddr_get(xContactID) ELSE '' END AS 'xNotifyAddr'
									FROM dbo.fxtb_Contacts WITH (NOLOCK) 
									WHERE xContactID = @xParam;";
            }
        }

        //2014/12/01 - get MSG Address book
        public static string Sql_Get_ContactGrpList_ByAddrBook
        {
            get
            {
                // Lists type-2 contacts of one book, which the internal-book list labels 'Group',
                // sorted by name. Unlike most queries here, it has no NOLOCK hint and no dbo
                // prefix, so it reads under the session's default isolation level.
                return @"SELECT xDisplayName, xContactID
                  FROM fxtb_Contacts
                  WHERE (xContactTypeID = 2) AND (xAddrBookID = @xParam)
                  ORDER BY xDisplayName;";
            }
        }

        //2014/12/01 - get MSG Address book
        public static string Sql_Get_SelfContact_ByUser
        {
            get
            {
                //2014-10-03 - add field 'xDesc'
                //2014-11-05 - ignore xExtRefID, and add field 'xVisibilityID'
                //2014-11-14 - add field 'xSyncObjectID'
                return @"SELECT xAddrBookID
												,xUserID
												,xDomainID 
												,xContactID
												,xCrDate AS xContactCrDate
												,xIsSelfContact
												,xDisplayName
												,xFirstName
												,xMiddleName
												,xLastName
												,xCompName
												,xContactTypeID
												,xIsContactGrpViewOnly
												,xSyncObjectID
												,xDesc
												,xIsRRFOn
												,xIsRRSOn
												,xPreferAddressTypeID
												,xVisibilityID
									FROM dbo.fxtb_Contacts WITH (NOLOCK) 
									WHERE xUserID = @xParam AND xIsSelfContact = 1;";
            }
        }

        //2014/12/01 - get Msg Address book
        public static string Sql_Get_AddrList_ByContact
        {
            get
            {
                // Returns every address row of one contact, with no filter on type or primary flag
                // and no ordering.
                return @"SELECT xAddressID
												,xIsPrimary
												,xAddressTypeID
												,xDisplayAddress
												,xCanonicalAddress
												,xUseInInboundNotify
												,xUseInOutboundNotify
									FROM dbo.fxtb_Contact_Addresses WITH (NOLOCK) 
									WHERE xContactID = @xParam; ";
            }
        }

        //2014/12/01 - get Msg Address book
        public static string Sql_Get_AddrList_ByUser
        {
            get
            {
                // Collects the addresses of all self contacts of a user through IN, so several
                // self contacts simply add rows. xAddrTypeDef is the type name produced by the
                // function from xAddressTypeID.
                return @"SELECT xAddressID
												,xIsPrimary
												,xAddressTypeID
												,xDisplayAddress
												,xCanonicalAddress
												,xUseInInboundNotify
												,xUseInOutboundNotify
												,dbo.fxfn_Address_TypeName_get(xAddressTypeID) xAddrTypeDef
									FROM dbo.fxtb_Contact_Addresses WITH (NOLOCK) 
									WHERE xContactID IN (SELECT xContactID FROM dbo.fxtb_Contacts WITH (NOLOCK) 
																				WHERE xUserID = @xParam AND xIsSelfContact = 1); ";
            }
        }

        //2014/12/01 - get Msg Address book
        public static string Sql_Get_SelfAddrList_ByUser
        {
            get
            {
                // Like the query above but matched with '=' against a scalar subquery. SQL Server
                // raises an error if the user has more than one self contact, and returns no rows
                // if there is none. It also returns xIsSync.
                return @"SELECT xAddressID, xIsPrimary, xAddressTypeID, xDisplayAddress, xCanonicalAddress, 
											xUseInInboundNotify, xUseInOutboundNotify, xIsSync
										FROM fxtb_Contact_Addresses WITH (NOLOCK)
										WHERE (xContactID =
																		(SELECT xContactID
																			FROM fxtb_Contacts WITH (NOLOCK)
																			WHERE (xUserID = @xParam) AND (xIsSelfContact = 1)));";
            }
        }

        //2014/12/01 - get MSG Address book
        public static string Sql_Get_ContactGrpList_ByID
        {
            get
            {
                // Reads the entries of one group from the group-entries view by group contact ID,
                // in xGroupListID order, with no address type filter.
                return @"SELECT xGroupListID, xGroupContactID, xContactID, xAddressID
											, xDisplayName, xCompanyName, xIsRRFOn, xIsRRSOn
											, xAddressTypeID, xDisplayAddress, xCanonicalAddress, xNotifyAddr  
								FROM dbo.fxvw_Contacts_Group_Entrys WHERE xGroupContactID = @xParam 
								ORDER BY xGroupListID;";
            }
        }

        //2014/12/01 - get address list from MSG address book
        public static string Sql_Get_FaxAddrList_ByAddrBook
        {
            get
            {
                // Lists fax-usable entries of one book: single contacts (type 1) with address type
                // 2 or 9 and visibility 1, 2 or 3. A contact with both address types appears once
                // per address. The rows are ordered by type, then name, then address type. The
                // notify column is aliased xNotifyAddr and uses the same RRF/RRS rule as the by-ID
                // contact query.
                return @"SELECT a.xSelectableContact, a.xDisplayName, a.xCompName As xCompanyName, a.xContactTypeID, 
                  a.xIsRRFOn, a.xIsRRSOn, a.xAddressTypeID, a.xDisplayAddress, a.xCanonicalAddress, a.xAddressID,
                  CASE WHEN a.xIsRRFOn != 0 OR a.xIsRRSOn != 0 THEN dbo.fxfn_Recp_NotifyAddr_get(a.xContactID)
                  ELSE '' END AS 'xNotifyAddr',a.xContactID 
                FROM dbo.fxvw_Contacts_List a WITH (NOLOCK) 
                WHERE a.xAddrBookID = @xParam   
                AND a.xIsContactGrpViewOnly = 0 
                AND a.xAddressTypeID IN (2, 9) 
                AND a.xVisibilityID IN (1,2,3) 
                AND a.xContactTypeID = 1
                ORDER BY a.xContactTypeID,a.xDisplayName,a.xAddressTypeID;";
            }
        }

        //2014/12/01 - get sc address list from MSG address book
        public static string Sql_Get_AddrList_ByGrpID
        {
            get
            {
                // Returns the entries of one group together with both owner user IDs and the name
                // parts. It has no ordering, so row order is left to the server.
                return @"SELECT xDisplayName, xContactID, xGroupContactID, xGroupOwnerUserID, xContactOwnerUserID, xAddressID,  xFirstName, xMiddleName, xLastName, 
                    xCompanyName, xDisplayAddress, xCanonicalAddress, xAddressTypeID, xIsRRFOn, xIsRRSOn, 
                    xNotifyAddr
                  FROM  dbo.fxvw_Contacts_Group_Entrys WITH(NOLOCK)
                  WHERE xGroupContactID = @xParam;";
            }
        }
        
        //2014/12/01 - get share contact from MSG address book
        public static string Sql_Get_SharedContact_AddrList_ByUser
        {
            get
            {
                // Shared-contact rule, with @xParam as the user ID: rows from other users that are
                // either visibility 2 within the user's own domain, or visibility 3 in any domain.
                // Self contacts, group-view-only rows and address types 7, 8 and 10 are excluded.
                // Here the notify column is aliased xNotifyAddress, not xNotifyAddr.
                return @"SELECT a.xSelectableContact, a.xDisplayName, a.xCompName AS xCompanyName, a.xContactTypeID, 
                  a.xIsRRFOn, a.xIsRRSOn, a.xAddressTypeID, a.xDisplayAddress, a.xCanonicalAddress, a.xAddressID,
                  CASE WHEN a.xIsRRFOn != 0 OR a.xIsRRSOn != 0 THEN dbo.fxfn_Recp_NotifyAddr_get(a.xContactID)
                  ELSE '' END AS 'xNotifyAddress',a.xContactID
                FROM dbo.fxvw_Contacts_List a WITH (NOLOCK) 
                WHERE ((a.xDomainID = dbo.fxfn_DomainID_get(@xParam) AND a.xUserID <> @xParam AND a.xVisibilityID = 2) OR (a.xUserID <> @xParam AND a.xVisibilityID = 3))
                AND a.xIsSelfContact <> 1 
                AND a.xIsContactGrpViewOnly = 0 
                AND a.xAddressTypeID NOT IN (7,8,10) 
                ORDER BY a.xContactTypeID,a.xDisplayName,a.xAddressTypeID;";
            }
        }

        //2014/12/01 - get SChared Contact Filter By AddrType
        public static string Sql_GetSharedContact_AddrList_ByUserFilterAddrType 
        {
            get
            {
                // Same sharing rule as the shared-contact list above, but the address type must
                // equal @xParam1. Because one parameter sits inside IN, a call filters on a single
                // value; a comma-separated string is not split into a list.
                return @"SELECT a.xSelectableContact, a.xDisplayName, a.xCompName AS xCompanyName, a.xContactTypeID, 
										a.xIsRRFOn, a.xIsRRSOn, a.xAddressTypeID, a.xDisplayAddress, a.xCanonicalAddress, a.xAddressID,
										CASE WHEN a.xIsRRFOn != 0 OR a.xIsRRSOn != 0 THEN dbo.fxfn_Recp_NotifyAddr_get(a.xContactID)
										ELSE '' END AS 'xNotifyAddress',a.xContactID
									FROM dbo.fxvw_Contacts_List a WITH (NOLOCK) 
									WHERE ((a.xDomainID = dbo.fxfn_DomainID_get(@xParam) AND a.xUserID <> @xParam AND a.xVisibilityID = 2) OR (a.xUserID <> @xParam AND a.xVisibilityID = 3))
												AND a.xIsSelfContact <> 1 
												AND a.xIsContactGrpViewOnly = 0 
												AND a.xAddressTypeID IN (@xParam1) 
									ORDER BY a.xContactTypeID,a.xDisplayName,a.xAddressTypeID;";
            }
        }

        //2014/12/01 - get share contact fax address list from MSG address book
        public static string Sql_Get_SharedContact_FaxAddrList_ByUser
        {
            // This query names its notify column xNotifyAddr, while the other two shared-contact
            // queries use xNotifyAddress, so code reading these results must use the right alias.
            get
            {
                // Same sharing rule, limited to single contacts (type 1) with address
                // types 2 or 9. This is the same type filter as in the per-book fax list.
                return @"SELECT a.xSelectableContact, a.xDisplayName, a.xCompName As xCompanyName, a.xContactTypeID, 
                  a.xIsRRFOn, a.xIsRRSOn, a.xAddressTypeID, a.xDisplayAddress, a.xCanonicalAddress, a.xAddressID,
                  CASE WHEN a.xIsRRFOn != 0 OR a.xIsRRSOn != 0 THEN dbo.fxfn_Recp_NotifyAddr_get(a.xContactID)
                  ELSE '' END AS 'xNotifyAddr',a.xContactID
                FROM dbo.fxvw_Contacts_List a WITH (NOLOCK) 
                WHERE ((a.xDomainID = dbo.fxfn_DomainID_get(@xParam) AND a.xUserID <> @xParam AND a.xVisibilityID = 2) OR (a.xUserID <> @xParam AND a.xVisibilityID = 3))
                AND a.xIsSelfContact <> 1 
                AND a.xIsContactGrpViewOnly = 0 
                AND a.xAddressTypeID IN (2, 9) 
                AND a.xContactTypeID = 1
                ORDER BY a.xContactTypeID,a.xDisplayName,a.xAddressTypeID;";
            }
        }

        //2014/12/01 - get Email Notify address list from Msg address book
        public static string Sql_Get_EmailNotify_ByUser
        {
            get
            {
                // Returns the user's primary type-1 addresses on their self contact, joined with
                // the comma syntax and matched on xContactID in the WHERE. No rows come back if
                // the user has no self contact or no such primary address.
                return @"SELECT a.xCanonicalAddress, a.xDisplayAddress, c.xDisplayName , a.xAddressTypeID
                  FROM dbo.fxtb_Contacts c WITH (NOLOCK) 
		                  ,dbo.fxtb_Contact_Addresses a WITH (NOLOCK) 
                  WHERE c.xUserID = @xParam 
		                  AND c.xIsSelfContact = 1 
		                  AND c.xContactID = a.xContactID 
		                  AND a.xAddressTypeID = 1 
		                  AND a.xIsPrimary = 1;";
            }
        }

        //2014/12/01 - get Contact Group
        public static string Sql_Get_ContactGrp_ByName
        {
            get
            {
                //2014-11-4 - ignore xExtRefID
                return @"SELECT xContactID, xDesc, xVisibilityID, xUserID, xAddrBookID, xContactTypeID  
									FROM dbo.fxtb_Contacts WITH (NOLOCK) 
									WHERE xUserID = @xParam AND xContactTypeID = 2 AND xAddrBookID = @xParam1 
									AND xDisplayName = @xParam2;";
            }
        }

        //2014/12/01 - Get Msg Address
        public static string Sql_Get_Address_ByID
        {
            get
            {
                // SELECT * returns whatever columns the address table has, so readers of this
                // result follow the table's schema rather than a fixed list.
                return @"SELECT * FROM dbo.fxtb_Contact_Addresses WITH (NOLOCK) WHERE xAddressID = @xParam;";
            }
        }

        //2014/12/01 - get MSG Address book
        public static string Sql_Get_MsgContactGrpList_ByID
        {
            get
            {
                // Same columns and order as the group-entry query by ID, but keeps only address
                // types 1 to 6, 9 and 11. Entries of other types, such as 7, 8 or 10, are left
                // out.
                return @"SELECT xGroupListID, xGroupContactID, xContactID, xAddressID
											, xDisplayName, xCompanyName, xIsRRFOn, xIsRRSOn
											, xAddressTypeID, xDisplayAddress, xCanonicalAddress, xNotifyAddr  
								FROM dbo.fxvw_Contacts_Group_Entrys WHERE xGroupContactID = @xParam
								AND xAddressTypeID IN (1,2,3,4,5,6,9,11)
								ORDER BY xGroupListID;";
            }
        }


    }
}
