/*
 * Read operations over address books, contacts, contact groups and addresses, keyed by user,
 * address book, contact or group identifier. Several lookups exist in two forms, a typed list and
 * a DataTable, such as a group's contacts or a contact's addresses. Grid methods take a page
 * number, page size, sort field and sort direction, and return the total number of matching items
 * through the out parameter itemCount alongside the page.
 */
using System.Collections.Generic;
using Dapper;
using System.Data;

using BRIRONIX.Entity;
using BRIRONIX.Entity.Dir;
using BRIRONIX.DL;

namespace BRIRONIX.BL.IF.Data
{
    public interface IABRetrieval
    {
        AddrBook GetDomainAddrBookByID(int addrBookID);
        DataTable GetDomainAddrBookDtByUser(long userID);
        DataTable GetDomainAddrBookDt(long domainID);
        DataTable GetUserAddrBookDt(long userID);

        Contact GetSelfContactByUser(long userID);
        Contact GetContactByID(long contactID);
        Contact GetContactGrpByName(long userID, int addrBookID, string groupName);
        /// <summary>
        /// Keyed by user rather than by address book, unlike GetContactGrid below, which has
        /// otherwise the same paging and sorting parameters.
        /// </summary>
        DataTable GetSharedContactGrid(long userID, string searchField, int pageNum, int pageSize,
            string orderByField, string orderByType, out int itemCount);
        DataTable GetContactGrid(int addrBookID, string searchField, int pageNum, int pageSize,
            string orderByField, string orderByType, out int itemCount);
        /// <summary>
        /// Filters by user and address book together, plus an int specifyAddrTypeID, before the
        /// usual paging arguments.
        /// </summary>
        DataTable GetMsgContactDt(long userID, int addrBookID, string searchField, int specifyAddrTypeID, int pageNum, int pageSize,
            string orderByField, string orderByType, out int itemCount); 
        DataTable GetIntAddrBookContactDtByID(int addrBookID);
        /// <summary>
        /// Returns the same group as GetContactGrpDtByID, but as typed ContactAddress items instead
        /// of a DataTable.
        /// </summary>
        List<ContactAddress> GetContactGrpListByID(long grpID);
        DataTable GetContactGrpDtByID(long grpID);
        DataTable GetContactDtByAddrBook(int addrBookID);
        List<ContactAddress> GetAddrListByContact(long contactID);
        List<UserAddress> GetAddrListByUser(long userID);
        DataTable GetAddrDtByContact(long contactID);

        DataTable GetFaxAddrDtByAddrBook(int addrBookID);
        DataTable GetContactGrpAddrDtByID(long grpID);

        DataTable GetSharedContactAddrDtByUser(long userID);
        /// <summary>
        /// This overload adds an int address-type filter to the one above.
        /// </summary>
        DataTable GetSharedContactAddrDtByUser(long userID, int addrType);
        DataTable GetSharedContactFaxAddrDtByUser(long userID);
        ContactAddress GetPrimaryEmailNotifyByUser(long userID);

        /// <summary>
        /// The self-address lookups return the user's own addresses, as a list or as a DataTable.
        /// </summary>
        List<ContactAddress> GetSelfAddrListByUser(long userID);
        DataTable GetSelfAddrDtByUser(long userID);

        ContactAddress GetAddressByID(long addrID);

        List<ContactAddress> GetMsgContactGrpByID(long grpID);
    }
}
