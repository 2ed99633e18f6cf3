/*
 * Reads address books, contacts, contact groups and contact addresses from the database for the
 * business layer. Each method binds its arguments to positional parameters (pParam, then pParam1,
 * pParam2). It then either runs one predefined statement from Sql_Addr_Book through DbUtil, or
 * hands named string filters to Retrieval.GetGridTable for paged grids. The result comes back as a
 * DataTable or as mapped entity objects. The only shared state is the connection string given to
 * the constructor, which every query and every error log uses. A failure is logged under an error
 * group for its kind of data and then rethrown, so callers see the exception rather than an empty
 * result.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;

using BRIRONIX.BL.IF.Data;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.Query;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Log;

namespace BRIRONIX.BL.Data
{
    /// <summary>
    /// Several pairs of methods run the same statement but return different shapes: a typed list
    /// for code that works with objects, and a DataTable for code that works with rows. Changing
    /// one of those shared statements changes both results.
    /// </summary>
    public class ABRetrieval: IABRetrieval
    {
        /// <summary>
        /// Set once in the constructor and passed to every DbUtil, Retrieval and LoggerManager
        /// call, so queries and error logs use the same connection.
        /// </summary>
        DbConnectionString _ConnStr;

        public ABRetrieval(DbConnectionString connStr)
        {
            _ConnStr = connStr;
        }

        /// <summary>
        /// Looks up one address book by its int ID. The result is whatever DbUtil maps from the
        /// query; no fallback object is created here.
        /// </summary>
        public AddrBook GetDomainAddrBookByID(int addrBookID)
        {
            AddrBook addrBook = null;

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                // This ID is bound as Int32 to match the int argument, while user, domain, contact
                // and group IDs elsewhere in this class are bound as Int64.
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, addrBookID, DbType.Int32));

                addrBook = DbUtil.RetrieveObject<AddrBook>(Sql_Addr_Book.Sql_Get_DomainAddrBook_ByID, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                // The error is logged before it is rethrown, so it is recorded even if the caller
                // later swallows it. Address-book queries log under Group_AddrBook.
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_AddrBook);
                throw Ex;
            }

            return addrBook;
        }
        /// <summary>
        /// Returns a user's domain address-book list as a DataTable. The empty table created first
        /// is replaced by the query result, and it is never returned on failure because the catch
        /// rethrows.
        /// </summary>
        public DataTable GetDomainAddrBookDtByUser(Int64 userID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_Get_DomainAddrBookList_ByUser, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_AddrBook);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Same shape as the user-based list, but filtered by domain ID through a different
        /// statement.
        /// </summary>
        public DataTable GetDomainAddrBookDt(Int64 domainID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_Get_DomainAddrBookList_ByDomain, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_AddrBook);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Uses the user address-book statement rather than the domain ones, though it binds the
        /// same single Int64 user ID.
        /// </summary>
        public DataTable GetUserAddrBookDt(Int64 userID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_Get_AddrBookList_ByUser, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_AddrBook);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Unlike the other single-object lookups, this never returns null on success. When the
        /// query yields no self contact, a new Contact carrying only the user ID is returned so the
        /// caller still has an object to work with.
        /// </summary>
        public Contact GetSelfContactByUser(Int64 userID)
        {
            Contact contact = null;

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
                contact = DbUtil.RetrieveObject<Contact>(Sql_Addr_Book.Sql_Get_SelfContact_ByUser, dpc, _ConnStr);

                // Example: for user 42 with no stored self contact, the result is a Contact whose
                // UserID is 42 and whose other members hold their defaults.
                if (contact == null)
                {
                    contact = new Contact
                    {
                        UserID = userID
                    };
                }
            }
            catch (Exception Ex)
            {
                // Contact lookups log under Group_Contact rather than Group_AddrBook.
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Contact);
                throw Ex;
            }

            return contact;
        }

        /// <summary>
        /// Returns the mapped contact for the ID with no fallback, so the caller gets whatever
        /// DbUtil yields when no row matches.
        /// </summary>
        public Contact GetContactByID(Int64 contactID)
        {
            Contact contact = null;

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, contactID, DbType.Int64));

                contact = DbUtil.RetrieveObject<Contact>(Sql_Addr_Book.Sql_Get_Contact_ByID, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Contact);
                throw Ex;
            }

            return contact;
        }

        /// <summary>
        /// Finds a contact group by name within one user's address book. The three values must line
        /// up with positions pParam, pParam1 and pParam2 in the statement.
        /// </summary>
        public Contact GetContactGrpByName(Int64 userID, int addrBookID, string groupName)
        {
            Contact contact = null;

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam1, addrBookID, DbType.Int32));
                // The group name is bound as a string parameter with a declared size of 100.
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam2, groupName, DbType.String, 100));

                contact = DbUtil.RetrieveObject<Contact>(Sql_Addr_Book.Sql_Get_ContactGrp_ByName, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                // Errors here log under Group_GroupName, separate from the other contact errors.
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_GroupName);
                throw Ex;
            }

            return contact;
        }

        /// <summary>
        /// Builds a paged, sorted grid of the AddrBookShared type. Filters travel as strings in a
        /// NameValueCollection under the keys xUserID and xSearchField, which the grid definition
        /// must recognise. Page number, page size and ordering pass straight through.
        /// </summary>
        public DataTable GetSharedContactGrid(long userID, string searchField,
                  int pageNum, int pageSize, string orderByField, string orderByType,
                  out int itemCount)
        {
            DataTable dt = new DataTable();
            // itemCount starts at 0 and is then overwritten through GetGridTable's out argument
            // with the count it reports.
            itemCount = 0;

            try
            {
                NameValueCollection nvc = new NameValueCollection();

                nvc.Add("xUserID", userID.ToString());
                nvc.Add("xSearchField", searchField);

                dt = Retrieval.GetGridTable(GetGridType.AddrBookShared, ErrorGroup.Group_Contact,
                    pageNum, pageSize, orderByField, orderByType, nvc, out itemCount, null, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Contact);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Same grid pattern for a single address book. It is keyed by xAddrBookID instead of
        /// xUserID and uses the AddrBook grid type.
        /// </summary>
        public DataTable GetContactGrid(int addrBookID, string searchField,
                  int pageNum, int pageSize, string orderByField, string orderByType,
                  out int itemCount)
        {
            DataTable dt = new DataTable();
            itemCount = 0;

            try
            {
                NameValueCollection nvc = new NameValueCollection();

                nvc.Add("xAddrBookID", addrBookID.ToString());
                nvc.Add("xSearchField", searchField);

                dt = Retrieval.GetGridTable(GetGridType.AddrBook, ErrorGroup.Group_Contact,
                    pageNum, pageSize, orderByField, orderByType, nvc, out itemCount, null, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Contact);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Grid for the MsgContact type, combining user, address book, search text and address-type
        /// ID under four keys. The numeric values are converted with ToString, so the grid receives
        /// their text form.
        /// </summary>
        public DataTable GetMsgContactDt(long userID, int addrBookID, string searchField, int specifyAddrTypeID,
            int pageNum, int pageSize, string orderByField, string orderByType, out int itemCount)
        {
            DataTable dt = new DataTable();
            itemCount = 0;

            try
            {
                NameValueCollection nvc = new NameValueCollection();

                nvc.Add("xUserID", userID.ToString());
                nvc.Add("xAddrBookID", addrBookID.ToString());
                nvc.Add("xSearchField", searchField);
                nvc.Add("xSpecifyAddrTypeID", specifyAddrTypeID.ToString());

                dt = Retrieval.GetGridTable(GetGridType.MsgContact, ErrorGroup.Group_Contact,
                    pageNum, pageSize, orderByField, orderByType, nvc, out itemCount, null, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Contact);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Returns the contacts of an address book through the ByIntAddrBook statement.
        /// GetContactDtByAddrBook takes the same int ID but uses a different statement.
        /// </summary>
        public DataTable GetIntAddrBookContactDtByID(int addrBookID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, addrBookID, DbType.Int32));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_Get_ContactList_ByIntAddrBook, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Contact);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Returns group members as ContactAddress objects. GetContactGrpDtByID runs the same
        /// statement and returns the rows as a DataTable instead.
        /// </summary>
        public List<ContactAddress> GetContactGrpListByID(Int64 grpID)
        {
            List<ContactAddress> ls = new List<ContactAddress>();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, grpID, DbType.Int64));

                ls = DbUtil.RetrieveObjectList<ContactAddress>(Sql_Addr_Book.Sql_Get_ContactGrpList_ByID, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Contact);
                throw Ex;
            }

            return ls;
        }

        /// <summary>
        /// DataTable form of the group list above, with no mapping to entities.
        /// </summary>
        public DataTable GetContactGrpDtByID(Int64 grpID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, grpID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_Get_ContactGrpList_ByID, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Contact);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Contacts of one address book as rows, bound with an Int32 ID.
        /// </summary>
        public DataTable GetContactDtByAddrBook(int addrBookID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, addrBookID, DbType.Int32));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_Get_ContactList_ByAddrBook, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Contact);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Loads a contact's addresses and numbers them by position. The Sequence values come from
        /// the order in which the query returns rows.
        /// </summary>
        public List<ContactAddress> GetAddrListByContact(Int64 contactID)
        {
            List<ContactAddress> addr = new List<ContactAddress>();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, contactID, DbType.Int64));

                addr = DbUtil.RetrieveObjectList<ContactAddress>(Sql_Addr_Book.Sql_Get_AddrList_ByContact, dpc, _ConnStr);

                // The count check only skips an empty list, for which the loop would do nothing
                // anyway.
                if (addr.Count > 0)
                {
                    // Example: three addresses returned in order get Sequence 1, 2 and 3, so the
                    // first one is always 1.
                    int counter = 1;
                    foreach (ContactAddress ca in addr)
                    {
                        ca.Sequence = counter;
                        counter++;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Address queries log under Group_Address.
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return addr;
        }

        /// <summary>
        /// Returns UserAddress objects, a different entity from the ContactAddress used by the
        /// contact-based lists.
        /// </summary>
        public List<UserAddress> GetAddrListByUser(Int64 userID)
        {
            List<UserAddress> addr = new List<UserAddress>();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                addr = DbUtil.RetrieveObjectList<UserAddress>(Sql_Addr_Book.Sql_Get_AddrList_ByUser, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return addr;
        }

        /// <summary>
        /// Runs the same statement as GetAddrListByContact but returns a DataTable, so these rows
        /// get no Sequence numbering.
        /// </summary>
        public DataTable GetAddrDtByContact(Int64 contactID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, contactID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_Get_AddrList_ByContact, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Fax addresses for an address book, bound by Int32 ID.
        /// </summary>
        public DataTable GetFaxAddrDtByAddrBook(int addrBookID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, addrBookID, DbType.Int32));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_Get_FaxAddrList_ByAddrBook, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Takes a long group ID and returns that group's addresses through the ByGrpID statement.
        /// This is separate from the statement behind the group member lists.
        /// </summary>
        public DataTable GetContactGrpAddrDtByID(long grpID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, grpID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_Get_AddrList_ByGrpID, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Shared-contact addresses for a user with no address-type filter. The overload below adds
        /// that filter.
        /// </summary>
        public DataTable GetSharedContactAddrDtByUser(Int64 userID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_Get_SharedContact_AddrList_ByUser, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return dt;
        }
        /// <summary>
        /// This overload binds the address type as pParam1 (Int32) and switches to the filtered
        /// statement. The user stays in pParam.
        /// </summary>
        public DataTable GetSharedContactAddrDtByUser(Int64 userID, int addrType)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
                dpc.Add(new InputDataParameter(Sql_Parameter.pParam1, addrType, DbType.Int32));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_GetSharedContact_AddrList_ByUserFilterAddrType, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Fax addresses of shared contacts, fetched through their own statement rather than the
        /// addrType overload.
        /// </summary>
        public DataTable GetSharedContactFaxAddrDtByUser(Int64 userID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_Get_SharedContact_FaxAddrList_ByUser, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// The ContactAddress created first is replaced by RetrieveObject's result on success. It
        /// therefore does not serve as a default when the query finds no notification address.
        /// </summary>
        public ContactAddress GetPrimaryEmailNotifyByUser(Int64 userID)
        {
            ContactAddress ca = new ContactAddress();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                ca = DbUtil.RetrieveObject<ContactAddress>(Sql_Addr_Book.Sql_Get_EmailNotify_ByUser, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return ca;
        }

        /// <summary>
        /// GetSelfAddrDtByUser runs the same statement and returns it as a DataTable.
        /// </summary>
        public List<ContactAddress> GetSelfAddrListByUser(Int64 userID)
        {
            List<ContactAddress> addr = new List<ContactAddress>();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                addr = DbUtil.RetrieveObjectList<ContactAddress>(Sql_Addr_Book.Sql_Get_SelfAddrList_ByUser, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return addr;
        }

        /// <summary>
        /// Row form of the self address list, with no entity mapping.
        /// </summary>
        public DataTable GetSelfAddrDtByUser(Int64 userID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_Addr_Book.Sql_Get_SelfAddrList_ByUser, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return dt;
        }

        /// <summary>
        /// Single address by Int64 ID. As in GetPrimaryEmailNotifyByUser, the initial instance is
        /// replaced by the query result.
        /// </summary>
        public ContactAddress GetAddressByID(Int64 addrID)
        {
            ContactAddress addr = new ContactAddress();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, addrID, DbType.Int64));

                addr = DbUtil.RetrieveObject<ContactAddress>(Sql_Addr_Book.Sql_Get_Address_ByID, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return addr;
        }        

        /// <summary>
        /// Group members for messages. This uses a different statement from GetContactGrpListByID,
        /// though both return ContactAddress lists keyed by group ID and log failures differently
        /// (Group_Address here, Group_Contact there).
        /// </summary>
        public List<ContactAddress> GetMsgContactGrpByID(Int64 grpID)
        {
            List<ContactAddress> addr = new List<ContactAddress>();

            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                dpc.Add(new InputDataParameter(Sql_Parameter.pParam, grpID, DbType.Int64));

                addr = DbUtil.RetrieveObjectList<ContactAddress>(Sql_Addr_Book.Sql_Get_MsgContactGrpList_ByID, dpc, _ConnStr);
            }
            catch (Exception Ex)
            {
                LoggerManager.LogError(_ConnStr, Ex, ErrorGroup.Group_Address);
                throw Ex;
            }

            return addr;
        }

    }
}
