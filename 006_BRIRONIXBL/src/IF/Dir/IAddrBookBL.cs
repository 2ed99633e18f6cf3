/*
 * Declares create, update and delete for address books, contacts, contact groups, contact
 * addresses and group membership entries. User and domain address books share the AddrBook type
 * but have separate create and update methods. Both kinds are deleted through the same int-keyed
 * call.
 */
using BRIRONIX.Entity.Dir;

namespace BRIRONIX.BL.IF.Dir {
    /// <summary>
    /// This interface defines all functions supporting address book manipulations.
    /// </summary>
    public interface IAddrBookBL {
        #region AddrBook
        int CreateUserAddrBook(AddrBook obj);
        int CreateDomainAddrBook(AddrBook obj);
        void UpdateUserAddrBook(AddrBook obj);
        void UpdateDomainAddrBook(AddrBook obj);
        void DeleteAddrBook(int addrBookID);
        #endregion //AddrBook

        #region Contact
        long CreateContact(Contact obj);
        void UpdateContact(Contact obj);
        void DeleteContact(long contactID);

        /// <summary>
        /// Contact groups reuse the Contact type and return long IDs, like plain contacts.
        /// </summary>
        long CreateContactGrp(Contact obj );
        void UpdateContactGrp(Contact obj); 
        void DeleteContactGrp(long contactID); 
        #endregion //Contact

        #region ContactAddress
        long CreateAddress(ContactAddress obj );
        void UpdateAddress(ContactAddress obj); 
        void DeleteAddress(long addressID);
        #endregion //ContactAddress

        #region ContactGrpList
        /// <summary>
        /// A membership entry names a specific address of the contact as well as the contact. It
        /// returns nothing, while deletion needs an int grpListID.
        /// </summary>
        void CreateGroupList(long contactGrpID, long contactID, long addressID);
        void DeleteGroupList(int grpListID);
        #endregion //ContactGrpList
   }
}
