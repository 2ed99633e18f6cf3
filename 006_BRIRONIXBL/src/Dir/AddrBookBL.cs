/*
 * Turns address-book, contact, contact-group, address and group-list changes into stored-procedure
 * calls against the connection string held by the base class. Each method packs entity fields into
 * a DataParameterCollection of typed inputs and outputs, runs the procedure with DbUtil.ExecuteSP,
 * then reads the outputs back from the same collection. All methods except the two group-list ones
 * copy an integer result code into the inherited _ResultID field. A finally block then writes an
 * action-trail entry only when that code is positive. Every failure is logged under an error group
 * and severity chosen per method, then rethrown to the caller.
 */
using System;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Log;
using BRIRONIX.Entity.Dir;
using System.Data;
using BRIRONIX.BL.IF.Dir;

namespace BRIRONIX.BL.Dir
{
    using Log = BRIRONIX.Log;

    /// <summary>
    /// An instance carries the acting user's ID, IP address and connection string. _ResultID is
    /// shared by all its methods, and each method overwrites it only after its own procedure
    /// returns.
    /// </summary>
    public class AddrBookBL : BaseBL, IAddrBookBL
    {
        /// <summary>
        /// Passes the user ID, IP address and connection string straight to the base constructor;
        /// the methods below read them back as _UserID, _IPAddr and _ConnStr.
        /// </summary>
        public AddrBookBL(Int64 userID, String ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        {
        }

        /// <summary>
        /// Creates a personal address book for obj.UserID and returns its new ID, also writing that
        /// ID into obj.AddrBookID so the caller's object carries the stored key.
        /// </summary>
        public Int32 CreateUserAddrBook(AddrBook obj)
        {
            try
            {
                // Name and description are sent as strings sized 100; the two output parameters
                // start as null and are read back after ExecuteSP returns: the new book ID and the
                // result code.
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_cr.pUserID, obj.UserID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_cr.pAddrBookName, obj.AddrBookName, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_cr.pAddrBookDesc, obj.Desc, DbType.String, 100),
                    new OutputDataParameter(SP_fxsp_Contact_AddrBook_cr.pNewAddrBookID, null, DbType.Int32),
                    new OutputDataParameter(SP_fxsp_Contact_AddrBook_cr.pResultID, null, DbType.Int32));

                // Output values are read from this same collection afterwards, so col must stay
                // the instance passed here for the reads below to see them.
                DbUtil.ExecuteSP(SP_fxsp_Contact_AddrBook_cr.SP_Name, col, this._ConnStr);

                // The result code is stored before the new ID is converted, so if that conversion
                // throws, the finally block already sees this call's code.
                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_AddrBook_cr.pResultID].Value);
                // A DBNull output becomes an empty string through ToString, so a missing new ID
                // leaves obj.AddrBookID at whatever the caller passed in rather than failing the
                // conversion.
                if (!String.IsNullOrWhiteSpace(col[SP_fxsp_Contact_AddrBook_cr.pNewAddrBookID].Value.ToString()))
                    obj.AddrBookID = Convert.ToInt32(
                        col[SP_fxsp_Contact_AddrBook_cr.pNewAddrBookID].Value);

                // Returns the property, not the raw output, so when no ID came back the caller
                // gets back the value it sent.
                return obj.AddrBookID;
            }
            catch (System.Exception ex)
            {
                // In this file creates log failures at Low, updates at High and most deletes at
                // Critical; only the group-list methods and the group delete differ.
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.AddrBook, ErrorLevel.Low);
                throw ex;
            }
            finally
            {
                // The trail check runs on success and failure alike but fires only for a positive
                // result code. Its owner argument is empty when the book belongs to the acting
                // user and otherwise holds the owner's ID. For example, acting user 7 creating for
                // user 12 logs "12", while user 7 creating for itself logs an empty string.
                if(this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, ((obj.UserID == this._UserID) ? String.Empty : obj.UserID.ToString()), obj.AddrBookID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Creates an address book tied to obj.DomainID and returns and stores the new ID the same
        /// way CreateUserAddrBook does. Unlike the user version, it also sends visibility, an
        /// external-source flag, a connection type, a connection string and a query expression.
        /// </summary>
        public Int32 CreateDomainAddrBook(AddrBook obj)
        {
            try
            {

                // Connection string and query expression get the widest sizes in this file, 1000
                // and 3000 characters; obj.ConnectionType is sent as Int32.
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_cr.pDomainID, obj.DomainID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_cr.pUserID, obj.UserID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_cr.pAddrBookName, obj.AddrBookName, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_cr.pAddrBookDesc, obj.Desc, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_cr.pVisibilityID, obj.VisibilityID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_cr.pIsAddrBookExt, obj.IsAddrBookExt, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_cr.pAddrBookConnTypeID, obj.ConnectionType, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_cr.pAddrBookConnStr, obj.ConnectionString, DbType.String, 1000),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_cr.pQueryExpr, obj.QueryExpression, DbType.String, 3000),
                    new OutputDataParameter(SP_fxsp_Contact_AddrBook_Dm_cr.pNewAddrBookID, null, DbType.Int32),
                    new OutputDataParameter(SP_fxsp_Contact_AddrBook_Dm_cr.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_AddrBook_Dm_cr.SP_Name, col, this._ConnStr);

                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_AddrBook_Dm_cr.pResultID].Value);
                // Same blank check as the user version: a DBNull new ID keeps obj.AddrBookID
                // unchanged, and the method returns it as it was.
                if (!String.IsNullOrWhiteSpace(col[SP_fxsp_Contact_AddrBook_Dm_cr.pNewAddrBookID].Value.ToString()))
                    obj.AddrBookID = Convert.ToInt32(
                        col[SP_fxsp_Contact_AddrBook_Dm_cr.pNewAddrBookID].Value);

                return obj.AddrBookID;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.AddrBook, ErrorLevel.Low);
                throw ex;
            }
            finally
            {
                // The owner argument is chosen from obj.UserID even though the book is also keyed
                // by DomainID, so a domain book created on another user's behalf logs that user's
                // ID.
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, ((obj.UserID == this._UserID) ? String.Empty : obj.UserID.ToString()), obj.AddrBookID.ToString(), this._IPAddr);
            }
        }
        
        /// <summary>
        /// Renames or redescribes an existing personal book identified by obj.AddrBookID. Nothing
        /// is returned; the result code is kept in _ResultID, and failures reach the caller only as
        /// exceptions.
        /// </summary>
        public void UpdateUserAddrBook(AddrBook obj)
        {
            try
            {
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_upd.pAddrBookID, obj.AddrBookID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_upd.pUserID, obj.UserID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_upd.pAddrBookName, obj.AddrBookName, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_upd.pAddrBookDesc, obj.Desc, DbType.String, 100),
                    new OutputDataParameter(SP_fxsp_Contact_AddrBook_upd.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_AddrBook_upd.SP_Name, col, this._ConnStr);

                // Only the result code is read back; an update produces no new ID to copy into
                // obj.
                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_AddrBook_upd.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.AddrBook, ErrorLevel.High);
                throw ex;
            }
            finally
            {
                // No ID is created here, so the trail records obj.AddrBookID exactly as the caller
                // supplied it.
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, obj.UserID == this._UserID ? String.Empty : obj.UserID.ToString(), obj.AddrBookID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Updates a domain book keyed by obj.AddrBookID together with obj.DomainID. Every domain
        /// field, including the connection settings, is resent, so whatever obj holds for each
        /// field goes out; no field is skipped.
        /// </summary>
        public void UpdateDomainAddrBook(AddrBook obj)
        {
            try
            {
                // Parameter set mirrors CreateDomainAddrBook minus UserID and the new-ID output,
                // with AddrBookID added as the key.
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_upd.pAddrBookID, obj.AddrBookID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_upd.pDomainID, obj.DomainID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_upd.pAddrBookName, obj.AddrBookName, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_upd.pAddrBookDesc, obj.Desc, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_upd.pVisibilityID, obj.VisibilityID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_upd.pIsAddrBookExt, obj.IsAddrBookExt, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_upd.pAddrBookConnTypeID, obj.ConnectionType, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_upd.pAddrBookConnStr, obj.ConnectionString, DbType.String, 1000),
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_Dm_upd.pQueryExpr, obj.QueryExpression, DbType.String, 3000),
                    new OutputDataParameter(SP_fxsp_Contact_AddrBook_Dm_upd.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_AddrBook_Dm_upd.SP_Name, col, this._ConnStr);

                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_AddrBook_Dm_upd.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.AddrBook, ErrorLevel.High);
                throw ex;
            }
            finally
            {
                // obj.UserID is not among the parameters sent, but the trail still compares it
                // with the acting user to pick the owner argument.
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, obj.UserID == this._UserID ? String.Empty : obj.UserID.ToString(), obj.AddrBookID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Removes an address book by ID alone; the trail's owner argument is always empty because
        /// no owner is available here.
        /// </summary>
        public void DeleteAddrBook(Int32 addrBookID)
        {
            try
            {
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_AddrBook_rmv.pAddrBookID, addrBookID, DbType.Int32),
                    new OutputDataParameter(SP_fxsp_Contact_AddrBook_rmv.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_AddrBook_rmv.SP_Name, col, this._ConnStr);

                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_AddrBook_rmv.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                // Logged at Critical, as are the contact and address deletes below.
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.AddrBook, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, String.Empty, addrBookID.ToString(), this._IPAddr);
            }
        }
        
        /// <summary>
        /// Creates a contact in book obj.AddrBookID for obj.UserID and returns the new 64-bit
        /// contact ID, which is also stored into obj.ContactID.
        /// </summary>
        public Int64 CreateContact(Contact obj)
        {
            try
            {

                // Name fields are sent as strings of 50, company name 200, sync object ID 255 and
                // description 100. AddrBookID goes out as Int64 here, while the address-book
                // procedures above take it as Int32.
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_cr.pUserID, obj.UserID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_cr.pAddrBookID, obj.AddrBookID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_cr.pIsSelfContact, obj.IsSelfContact, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Contact_cr.pDisplayName, obj.DisplayName, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Contact_cr.pFirstName, obj.FirstName, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Contact_cr.pMiddleName, obj.MiddleName, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Contact_cr.pLastName, obj.LastName, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Contact_cr.pCompName, obj.CompName, DbType.String, 200),
                    new InputDataParameter(SP_fxsp_Contact_cr.pIsContactGrpViewOnly, obj.IsContactGrpViewOnly, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Contact_cr.pVisibilityID, obj.VisibilityID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Contact_cr.pPreferAddressTypeID, obj.PreferAddressTypeID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Contact_cr.pSyncObjectID, obj.SyncObjectID, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Contact_cr.pIsRRFOn, obj.IsRRFOn, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Contact_cr.pIsRRSOn, obj.IsRRSOn, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Contact_cr.pDesc, obj.Desc, DbType.String, 100),
                    new OutputDataParameter(SP_fxsp_Contact_cr.pNewContactID, null, DbType.Int64),
                    new OutputDataParameter(SP_fxsp_Contact_cr.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_cr.SP_Name, col, this._ConnStr);

                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_cr.pResultID].Value);
                // The result code is read first, then the new contact ID is converted with ToInt64
                // only when its text is not blank, so a DBNull output leaves obj.ContactID as
                // passed in.
                if(!String.IsNullOrWhiteSpace(col[SP_fxsp_Contact_cr.pNewContactID].Value.ToString()))
                    obj.ContactID = Convert.ToInt64(
                        col[SP_fxsp_Contact_cr.pNewContactID].Value);

                // CreateAddress and CreateGroupList both take a contact ID, so this returned value
                // is what links a new address or group entry to this contact.
                return obj.ContactID;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.Contact, ErrorLevel.Low);
                throw ex;
            }
            finally
            {
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, this._UserID == obj.UserID ? String.Empty : obj.UserID.ToString(), obj.ContactID.ToString(), this._IPAddr);
            }
            
        }

        /// <summary>
        /// Updates a contact keyed by obj.ContactID. SyncObjectID, UserID and IsSelfContact are not
        /// sent, so they cannot be changed through this method.
        /// </summary>
        public void UpdateContact(Contact obj)
        {
            try
            {
                // Field sizes match CreateContact (names 50, company 200, description 100), and
                // AddrBookID is included, so the contact's book is rewritten from obj on every
                // update.
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_upd.pContactID, obj.ContactID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_upd.pDisplayName, obj.DisplayName, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Contact_upd.pFirstName, obj.FirstName, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Contact_upd.pMiddleName, obj.MiddleName, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Contact_upd.pLastName, obj.LastName, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Contact_upd.pCompName, obj.CompName, DbType.String, 200),
                    new InputDataParameter(SP_fxsp_Contact_upd.pIsContactGrpViewOnly, obj.IsContactGrpViewOnly, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Contact_upd.pVisibilityID, obj.VisibilityID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Contact_upd.pPreferAddressTypeID, obj.PreferAddressTypeID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Contact_upd.pIsRRFOn, obj.IsRRFOn, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Contact_upd.pIsRRSOn, obj.IsRRSOn, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Contact_upd.pDesc, obj.Desc, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Contact_upd.pAddrBookID, obj.AddrBookID, DbType.Int64),
                    new OutputDataParameter(SP_fxsp_Contact_upd.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_upd.SP_Name, col, this._ConnStr);

                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_upd.pResultID].Value); 
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.Contact, ErrorLevel.High);
                throw ex;
            }
            finally
            {

                // The owner test reads obj.UserID, which this update does not send, so the value
                // the caller leaves there decides whether the owner argument is empty.
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, this._UserID == obj.UserID ? String.Empty : obj.UserID.ToString(), obj.ContactID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Deletes a contact by ID, logging failures at Critical. On a positive result it writes a
        /// trail entry whose owner field is empty.
        /// </summary>
        public void DeleteContact(Int64 contactID)
        {
            try
            {
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_rmv.pContactID, contactID, DbType.Int64),
                    new OutputDataParameter(SP_fxsp_Contact_rmv.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_rmv.SP_Name, col, this._ConnStr);

                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_rmv.pResultID].Value); 
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.Contact, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, String.Empty, contactID.ToString(), this._IPAddr);
            }
        }
        
        /// <summary>
        /// Creates a contact group through the Contact entity: obj.DisplayName becomes the group
        /// name and the returned group ID lands in obj.ContactID, so groups and contacts share that
        /// ID property.
        /// </summary>
        public Int64 CreateContactGrp(Contact obj)
        {
            try
            {
                // Only book, owner, name, visibility, sync ID and description are sent; the
                // person-name fields, company name and flags on obj are ignored for groups.
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_Group_cr.pAddrBookID, obj.AddrBookID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_Group_cr.pUserID, obj.UserID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_Group_cr.pContactGrpName, obj.DisplayName, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Contact_Group_cr.pVisibilityID, obj.VisibilityID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Contact_Group_cr.pSyncObjectID, obj.SyncObjectID, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Contact_Group_cr.pDesc, obj.Desc, DbType.String, 100),
                    new OutputDataParameter(SP_fxsp_Contact_Group_cr.pGroupContactID, null, DbType.Int64),
                    new OutputDataParameter(SP_fxsp_Contact_Group_cr.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_Group_cr.SP_Name, col, this._ConnStr);

                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_Group_cr.pResultID].Value);
                // A blank group-ID output leaves obj.ContactID unchanged, and that unchanged value
                // is what gets returned.
                if (!String.IsNullOrWhiteSpace(col[SP_fxsp_Contact_Group_cr.pGroupContactID].Value.ToString()))
                    obj.ContactID = Convert.ToInt64(
                        col[SP_fxsp_Contact_Group_cr.pGroupContactID].Value);

                // The returned group ID is the value CreateGroupList expects as contactGrpID.
                return obj.ContactID;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.ContactGroup, ErrorLevel.Low);
                throw ex;
            }
            finally
            {
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, this._UserID == obj.UserID ? String.Empty : obj.UserID.ToString(), obj.ContactID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Updates a group keyed by obj.ContactID, sending its book, display name, visibility and
        /// description. Unlike CreateContactGrp, it does not send UserID or SyncObjectID.
        /// </summary>
        public void UpdateContactGrp(Contact obj)
        {
            try
            {
                // The group key goes out under the group-contact-ID parameter, filled from
                // obj.ContactID, matching where CreateContactGrp stored it.
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_Group_upd.pGroupContactID, obj.ContactID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_Group_upd.pAddrBookID, obj.AddrBookID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_Group_upd.pDisplayName, obj.DisplayName, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Contact_Group_upd.pVisibilityID, obj.VisibilityID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Contact_Group_upd.pDesc, obj.Desc, DbType.String, 100),
                    new OutputDataParameter(SP_fxsp_Contact_Group_upd.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_Group_upd.SP_Name, col, this._ConnStr);

                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_Group_upd.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.ContactGroup, ErrorLevel.High);
                throw ex;
            }
            finally
            {
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, this._UserID == obj.UserID ? String.Empty : obj.UserID.ToString(), obj.ContactID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Deletes a group by its ID. Failures log at High rather than Critical as for contact and
        /// address deletes, and a positive result writes a trail entry with an empty owner.
        /// </summary>
        public void DeleteContactGrp(Int64 contactID)
        {
            try
            {
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_Group_rmv.pGroupContactID, contactID, DbType.Int64),
                    new OutputDataParameter(SP_fxsp_Contact_Group_rmv.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_Group_rmv.SP_Name, col, this._ConnStr);

                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_Group_rmv.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.ContactGroup, ErrorLevel.High);
                throw ex;
            }
            finally
            {
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, String.Empty, contactID.ToString(), this._IPAddr);
            }
        }
        
        /// <summary>
        /// Adds an address to contact obj.ContactID and returns its new 64-bit ID, also stored into
        /// obj.AddressID. The contact ID comes from an earlier CreateContact or from the caller.
        /// </summary>
        public Int64 CreateAddress(ContactAddress obj)
        {
            try
            {

                // obj.NOR feeds the inbound-notify parameter and obj.NOS the outbound one. Display
                // and canonical forms are both sent, each sized 255, along with IsSync.
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_Address_cr.pContactID, obj.ContactID, DbType.Int64),
                     new InputDataParameter(SP_fxsp_Contact_Address_cr.pAddressTypeID, obj.AddressTypeID, DbType.Int32),
                     new InputDataParameter(SP_fxsp_Contact_Address_cr.pIsPrimary, obj.IsPrimary, DbType.Boolean),
                     new InputDataParameter(SP_fxsp_Contact_Address_cr.pUseInInboundNotify, obj.NOR, DbType.Boolean),
                     new InputDataParameter(SP_fxsp_Contact_Address_cr.pUseInOutboundNotify, obj.NOS, DbType.Boolean),
                     new InputDataParameter(SP_fxsp_Contact_Address_cr.pDisplayAddress, obj.DisplayAddress, DbType.String, 255),
                     new InputDataParameter(SP_fxsp_Contact_Address_cr.pCanonicalAddress, obj.CanonicalAddress, DbType.String, 255),
                     new InputDataParameter(SP_fxsp_Contact_Address_cr.pIsSync, obj.IsSync, DbType.Boolean),
                     new OutputDataParameter(SP_fxsp_Contact_Address_cr.pAddressID, null, DbType.Int64),
                     new OutputDataParameter(SP_fxsp_Contact_Address_cr.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_Address_cr.SP_Name, col, this._ConnStr);

                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_Address_cr.pResultID].Value);
                // As in the other create methods, a DBNull address-ID output keeps the caller's
                // obj.AddressID.
                if (!String.IsNullOrWhiteSpace(col[SP_fxsp_Contact_Address_cr.pAddressID].Value.ToString()))
                    obj.AddressID = Convert.ToInt64(
                        col[SP_fxsp_Contact_Address_cr.pAddressID].Value);

                return obj.AddressID;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.ContactAddress, ErrorLevel.Low);
                throw ex;
            }
            finally
            {
                // Address trail entries always pass an empty owner, since no user ID is compared
                // with the acting user here.
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, String.Empty, obj.AddressID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Updates an address keyed by obj.AddressID. ContactID and IsSync are not sent, so this
        /// call can neither move an address to another contact nor change its sync flag.
        /// </summary>
        public void UpdateAddress(ContactAddress obj)
        {
            try
            {
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_Address_upd.pAddressID, obj.AddressID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_Address_upd.pIsPrimary, obj.IsPrimary, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Contact_Address_upd.pUseInInboundNotify, obj.NOR, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Contact_Address_upd.pUseInOutboundNotify, obj.NOS, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Contact_Address_upd.pDisplayAddress, obj.DisplayAddress, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Contact_Address_upd.pCanonicalAddress, obj.CanonicalAddress, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Contact_Address_upd.pAddressTypeID, obj.AddressTypeID, DbType.Int32),
                    new OutputDataParameter(SP_fxsp_Contact_Address_upd.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_Address_upd.SP_Name, col, this._ConnStr);

                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_Address_upd.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.ContactAddress, ErrorLevel.High);
                throw ex;
            }
            finally
            {
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, String.Empty, obj.AddressID.ToString(), this._IPAddr);
            }
        }

        /// <summary>
        /// Deletes an address by ID, with Critical severity on failure and an ownerless trail entry
        /// on a positive result.
        /// </summary>
        public void DeleteAddress(Int64 addressID)
        {
            try
            {
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_Address_del.pAddressID, addressID, DbType.Int64),
                    new OutputDataParameter(SP_fxsp_Contact_Address_del.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_Address_del.SP_Name, col, this._ConnStr);

                this._ResultID = Convert.ToInt32(col[SP_fxsp_Contact_Address_del.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.ContactAddress, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (this._ResultID > 0)
                    LoggerManager.LogActionTrail(this._ConnStr, this._ResultID, this._UserID, String.Empty, addressID.ToString(), this._IPAddr);
            }
        }
        /// <summary>
        /// Links a contact's address into a group. Unlike the methods above, it declares no output
        /// parameters, never touches _ResultID and writes no action trail, so only exceptions
        /// report failure.
        /// </summary>
        public void CreateGroupList(Int64 contactGrpID, Int64 contactID, Int64 addressID)
        {
            try
            {

                // All three IDs go out as Int64: the group ID returned by CreateContactGrp, the
                // contact ID from CreateContact and the address ID from CreateAddress.
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_GroupList_cr.pGroupContactID, contactGrpID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_GroupList_cr.pContactID, contactID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Contact_GroupList_cr.pAddressID, addressID, DbType.Int64));

                DbUtil.ExecuteSP(SP_fxsp_Contact_GroupList_cr.SP_Name, col, this._ConnStr);

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.ContactGroup, ErrorLevel.Low);
                throw ex;
            }
        }

        /// <summary>
        /// Removes one group-list entry by its 32-bit ID. Like CreateGroupList, it has no result
        /// code and no trail, and failures log at Low under the contact-group error group.
        /// </summary>
        public void DeleteGroupList(Int32 grpListID)
        {
            try
            {
                DataParameterCollection col = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Contact_GroupList_rmv.pGroupListID, grpListID, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Contact_GroupList_rmv.SP_Name, col, this._ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, Log.ErrorGroup.ContactGroup, ErrorLevel.Low);
                throw ex;
            }
        }
    }
}
