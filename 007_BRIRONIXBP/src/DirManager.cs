/*
 * Provides the user-facing actions for a directory and messaging system: saving user settings,
 * testing and reading external or Exchange address books, creating, moving, importing and deleting
 * contacts and contact groups, storing uploaded documents under a quota, running bulk message
 * actions, and managing delegation profiles. Each public method gets a provider from ProviderBL,
 * calls it, and converts failures to GARTEVIOException, usually logging a GARTEVIOException before
 * rethrowing it and wrapping any other exception with a method-specific error code. The user,
 * culture and delegation fields are set up once per instance and then passed into every provider,
 * MsgAction and MsgManager the class creates. Contact import is the longest path: a temp file is
 * read into a DataTable, each row becomes a contact with parsed addresses, and rows are then
 * gathered into per-row or import-wide groups through SaveContactGrp.
 */
namespace BRIRONIX.BP
{
  /// <summary>
  /// Directory management, including contact, address, user configuration, delegation, document folder, message folder, and document management.
  /// </summary>

  using BRIRONIX.Entity.Doc;
  using BRIRONIX.Entity.Dir;
  using BRIRONIX.Log;
  using BRIRONIX.BL.UT.Doc;
  using BRIRONIX.BL.UT;
  using BRIRONIX.Entity.Msg;
  using BRIRONIX.Entity.Cfg;
  using BRIRONIX.Entity.Uti;
  using System.Collections.Generic;
  using System;
  using BRIRONIX.BP.Helper;
  using System.Data;
  using BRIRONIX.BL.UT.Val;
  using BRIRONIX.BL.UT.Parser;
  using System.Collections.Specialized;
  using BRIRONIX.EA.Exch._2003;
  using BRIRONIX.EA.Exch._2007;
  using BRIRONIX.EA.ExtSource;
  using BRIRONIX.EA.ExtSource.Exch._2010;
  using BRIRONIX.EA.ES;
  using BRIRONIX.DL.DC;
  /// <summary>
  /// Abstract base for managers that act on behalf of one user; _UserID, _IPAddress and _ConnStr
  /// are used here but not declared, so they come from BaseManager through the base constructors
  /// below.
  /// </summary>
  public abstract class DirManager : BaseManager, BRIRONIX.BP.IDirManager
  {
    /// <summary>
    /// Loaded by the two parameterised constructors; the parameterless constructor leaves it null,
    /// and SaveDocument, CheckFileExceedQuota and SendAFNotify all read from it.
    /// </summary>
    protected User _User;
    /// <summary>
    /// Not assigned anywhere in this class, so it stays 0 unless a derived class sets it; it is
    /// handed to every MsgAction that is built here.
    /// </summary>
    protected long _DelegatorID;
    /// <summary>
    /// Like _DelegatorID, only read in this class; it is passed to each MsgAction so message
    /// actions know whether they run under delegation.
    /// </summary>
    protected bool _IsDelegated;
    /// <summary>
    /// Default of 1 only survives with the parameterless constructor; the others overwrite it with
    /// the loaded user's RoleID.
    /// </summary>
    protected int _RoleID = 1;
    /// <summary>
    /// Default culture used only when no user is loaded; otherwise it is replaced by the user's
    /// CULTURE.LANGUAGE setting and passed to the BL providers.
    /// </summary>
    protected string _Culture = "en-US";

    #region "Constructor"
    /// <summary>
    /// Leaves _User null and the role and culture at their defaults, so methods that read _User
    /// cannot be used on an instance built this way.
    /// </summary>
    public DirManager()
    {
    }

    /// <summary>
    /// Loads the user with the connection string the base constructor set up, rejects unknown IDs,
    /// then copies the role and looks up the user's culture.
    /// </summary>
    public DirManager(long userID, string ipAddr)
      : base(userID, ipAddr)
    {
      // _ConnStr must already be set at this point, which is why the base constructor runs first.
      _User = Retrieval.GetUserByID(userID, _ConnStr);
      // A missing user stops construction, so every instance made through this constructor has a
      // non-null _User.
      if (_User == null)
        throw new GARTEVIOException( ErrorCodeRef.InvalidUsrID,"Invalid user ID!");
      _RoleID = _User.RoleID;
      BRIRONIX.BL.IF.Data.ICfgRetrieval cfgRetr = BRIRONIX.BL.ProviderBL.CreateCfgRetrProvider(_ConnStr);
      // Whatever the config store returns for CULTURE.LANGUAGE replaces the "en-US" default, with
      // no fallback if it is empty.
      _Culture = cfgRetr.GetConfigValueByID(userID, "CULTURE.LANGUAGE");
    }

    /// <summary>
    /// Same steps as the two-argument constructor, but the lookups here use the connStr argument
    /// directly instead of the inherited field.
    /// </summary>
    public DirManager(long userID, string ipAddr, DbConnectionString connStr)
      : base(userID, ipAddr, connStr)
    {
      _User = Retrieval.GetUserByID(userID, connStr);
      if (_User == null)
        throw new GARTEVIOException( ErrorCodeRef.InvalidUsrID,"Invalid user ID!");
      _RoleID = _User.RoleID;
      BRIRONIX.BL.IF.Data.ICfgRetrieval cfgRetr = BRIRONIX.BL.ProviderBL.CreateCfgRetrProvider(connStr);
      _Culture = cfgRetr.GetConfigValueByID(userID, "CULTURE.LANGUAGE");
    }
    #endregion

    /// <summary>
    /// Save user configuration list.
    /// </summary>
    /// <param name="configList">List of user configuration.</param>
    public virtual void SaveUserConfigList(List<UserConfig> configList)
    {
      // The provider is created outside the try block, so a failure while creating it reaches the
      // caller unwrapped and unlogged.
      BRIRONIX.BL.IF.Cfg.IConfigBL configBL = BRIRONIX.BL.ProviderBL.CreateConfigProvider(_UserID, _IPAddress, _Culture, _ConnStr);
      try
      {
        foreach (UserConfig config in configList)
        {
          // A config with UserID 0 is treated as belonging to the current user; any non-zero ID is
          // saved for that user as given.
          if (config.UserID == 0)
            config.UserID = _UserID;
          // Each config is sent in its own call, so when one fails, the entries before it have
          // already been passed to UpdateUser.
          configBL.UpdateUser(config);
        }
      }
      catch (GARTEVIOException ex)
      {
        // A GARTEVIOException is logged and rethrown as is; any other exception is wrapped as
        // UserCfgSave without being logged.
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Configuration, ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        throw new GARTEVIOException( ErrorCodeRef.UserCfgSave,"Failed save user config!", ex);
      }
    }

    /// <summary>
    /// Test connectivity of an external external directory or Exchange directory.
    /// </summary>
    /// <param name="addrBook">AddrBook including addrBookID, addrBookName, addrType, FBA enabled, connection addrType, connection string, ldap tree, server, login domain, login UserID, login password.</param>
    /// <param name="errorMsg">Returns error message, if any.</param>
    public bool TestExtConnection(AddrBook addrBook, out string errorMsg)
    {
      // Starts true, so a connection type that matches no case below returns true with an empty
      // error message.
      bool ret = true;
      errorMsg = string.Empty;

      try
      {
        // The exception thrown for an internal book is caught by the GARTEVIOException handler
        // below, so the caller gets an exception, not a false result.
        if (!addrBook.IsAddrBookExt)
        {
          throw new GARTEVIOException( ErrorCodeRef.DmnAddrBookIntNotSupport,"Internal address book not supported!");
        }
        else
        {
          // OLE DB and ODBC are tested through their connection strings; the Exchange types are
          // tested from the server address and login fields.
          switch (addrBook.ConnectionType)
          {
            case (int)BL.IF.AddressBookRef.OLE_DB:
              // import connection : oledb
              OleDb oleDb = new OleDb(addrBook.ConnectionString, string.Empty, new NameValueCollection());
              // On failure the tester's ErrorInfo text becomes the out message, so a false result
              // comes with an explanation.
              ret = oleDb.TestConnection();
              if (!ret)
                errorMsg = oleDb.ErrorInfo;
              break;
            case (int)BL.IF.AddressBookRef.ODBC:
              // import connection : ODBC
              Odbc odbc = new Odbc(addrBook.ConnectionString, string.Empty, new NameValueCollection());
              ret = odbc.TestConnection();
              if (!ret)
                errorMsg = odbc.ErrorInfo;
              break;
            case (int)BL.IF.AddressBookRef.EXCHANGE_2003:
            case (int)BL.IF.AddressBookRef.EXCHANGE_2007:
            case (int)BL.IF.AddressBookRef.EXCHANGE_2010:
            case (int)BL.IF.AddressBookRef.EXCHANGE_2013:
              // Second switch on the same value, picking the client for each Exchange generation;
              // the outer case only groups these four types together.
              switch (addrBook.ConnectionType)
              {
                case (int)BL.IF.AddressBookRef.EXCHANGE_2003:
                  // Exchange 2003 goes through WebDAV, with the FBA flag passed to the connection.
                  ExchangeSearch exch2003 = new ExchangeSearch(new WebDAVConnection(addrBook.ServerAddress, addrBook.LoginDomain, addrBook.LoginUserID, addrBook.LoginPassword, addrBook.FBAEnabled));
                  ret = exch2003.TestExchangeConnection();
                  if (!ret)
                    errorMsg = exch2003.ErrorInfo;
                  break;
                case (int)BL.IF.AddressBookRef.EXCHANGE_2007:
                  // Exchange 2007 uses its own web service client without a version argument.
                  Exch2007WS exch2007 = new Exch2007WS(addrBook.ServerAddress, addrBook.LoginDomain, addrBook.LoginUserID, addrBook.LoginPassword);
                  ret = exch2007.TestConnection();
                  if (!ret)
                    errorMsg = exch2007.ErrorInfo;
                  break;
                case (int)BL.IF.AddressBookRef.EXCHANGE_2010:
                case (int)BL.IF.AddressBookRef.EXCHANGE_2013:
                  // 2010 and 2013 share one client; 2010 maps to ExchVersion.Exchange2010 and 2013
                  // maps to ExchVersion.Exchange2010_SP1.
                  ExchWS exch2010 = new ExchWS(addrBook.ServerAddress,
                                              addrBook.LoginDomain,
                                              addrBook.LoginUserID,
                                              addrBook.LoginPassword,
                                              addrBook.ConnectionType == (int)BL.IF.AddressBookRef.EXCHANGE_2010 ? ExchVersion.Exchange2010 : ExchVersion.Exchange2010_SP1
                                          );
                  // For these versions a successful authentication is the whole test.
                  ret = exch2010.IsAuthenticated();
                  if (!ret)
                    errorMsg = exch2010.ErrorInfo;
                  break;
              }
              break;
          }
        }
      }
      catch (GARTEVIOException ex)
      {
        // Connection test failures are logged at High level, both for GARTEVIOException and for
        // wrapped exceptions.
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirWebService, ErrorLevel.High);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirWebService, ErrorLevel.High);
        throw new GARTEVIOException( ErrorCodeRef.DmnAddrBookTest,"Failed to test authentication!", ex);
      }

      return ret;
    }

    /// <summary>
    /// Read data from external directory source or Exchange directory.
    /// </summary>
    /// <param name="addrBook">AddrBook including addrBookID, addrBookName, addrType, FBA enabled, connection addrType, connection string, ldap tree, server, login domain, login UserID, login password.</param>
    /// <param name="userName">User name to filter.</param>
    /// <param name="filter">Filter string for SQL where clause, without WHERE.</param>
    /// <returns>Returns datatable containing data.</returns>
    public DataTable ReadExtSource(AddrBook addrBook, string userName, string filter )
    {
      // An empty table is the starting value; it is only replaced when the read succeeds, and any
      // failure leaves as an exception.
      DataTable dtData = new DataTable();

      try
      {
        if (!addrBook.IsAddrBookExt)
        {
          throw new GARTEVIOException( ErrorCodeRef.DmnAddrBookIntNotSupport,"Internal address book not supported!");
        }
        else
        {
          // Connection types above ODBC are treated as Exchange, and the connection string is rebuilt
          // from server and login fields. This overwrites the caller's addrBook.ConnectionString.
          if (addrBook.ConnectionType > (int)BL.IF.AddressBookRef.ODBC)
          {
            // Builds an Exchange connection string from the server, FBA, domain, login and
            // public-address-book fields.
            ExchConnStrParser exchConnStr = new ExchConnStrParser(addrBook.ServerAddress
                                                                  , addrBook.FBAEnabled
                                                                  , addrBook.LoginDomain
                                                                  , addrBook.LoginUserID
                                                                  , addrBook.LoginPassword
                                                                  , addrBook.PublicAddressBook
                                                          );
            addrBook.ConnectionString = exchConnStr.ConnStr;
          }
          // Reads through UserHelper with the false and 0 arguments fixed for this call; the
          // filter text goes through unchanged.
          dtData = UserHelper.ReadExtSourceData(_UserID, addrBook, userName, filter, false, 0, _ConnStr);
        }
      }
      catch (GARTEVIOException ex)
      {
        // Read failures are logged at Simple level, and other exceptions are wrapped as
        // DmnAddrBookRead.
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirWebService, ErrorLevel.Simple);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirWebService, ErrorLevel.Simple);
        throw new GARTEVIOException( ErrorCodeRef.DmnAddrBookRead,"Failed to read domain address book!", ex);
      }

      return dtData;
    }

    // --- BEGIN: Contact ---
    /// <summary>
    /// Save contact address list.
    /// </summary>
    /// <param name="addrList">List of ContactAddress containing contactID, addressTypeID, address, displayName, preferType, and isPrimary.</param>
    protected void SaveContactAddress(List<ContactAddress> addrList, long contactID, BRIRONIX.BL.IF.Dir.IAddrBookBL abBL, bool syncUpdate)
    {
      // The address operations below run on a provider created here from the user and connection
      // only.
      BRIRONIX.BL.IF.Dir.IAddrBookBL dirBL = BRIRONIX.BL.ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _ConnStr);
      // The count is taken once before the loop; the loop only changes the objects in the list,
      // never the list itself.
      int cnt = addrList.Count;
      for (int idx = 0; idx < cnt; idx++)
      {
        ContactAddress address = addrList[idx];
        // In sync mode only addresses flagged IsSync are touched, and all others are skipped
        // untouched.
        if (syncUpdate && !address.IsSync)
          continue;

        // A removed address is deleted only if it has a stored ID; a removed address with ID 0 was
        // never saved, so it is dropped without a call.
        if (address.IsRemoved)
        {
          // remove
          if (address.AddressID > 0)
          {
            try
            {
              // A delete failure ends the loop, so the addresses before it have already been
              // processed and the ones after are not.
              dirBL.DeleteAddress(address.AddressID);
            }
            catch (GARTEVIOException ex)
            {
              BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBookAddress, ErrorLevel.Low);
              throw ex;
            }
            catch (System.Exception ex)
            {
              throw new GARTEVIOException( ErrorCodeRef.ContactAddrDel,"Failed to delete contact address!", ex);
            }
          }
        }
        else
        {
          // new/existing
          bool isNew = address.AddressID == 0;
          // An AddressID of 0 marks a new address; any other value is updated in place.
          try
          {
            // The owning contact ID is set here because callers such as ImportContact build
            // addresses before the contact exists, with ContactID 0.
            address.ContactID = contactID;
            // The new ID is written back into the caller's list object, which SaveGenericContact
            // reads to return the first address's ID.
            if (isNew)
              address.AddressID = dirBL.CreateAddress(address);
            else
              dirBL.UpdateAddress(address);
          }
          catch (GARTEVIOException ex)
          {
            // Create failures are logged as Verbouse and update failures as Medium, matching the
            // pattern used across this class.
            BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBookAddress, isNew ? ErrorLevel.Verbouse : ErrorLevel.Medium);
            throw ex;
          }
          catch (System.Exception ex)
          {
            throw new GARTEVIOException( isNew ? ErrorCodeRef.ContactAddrCr : ErrorCodeRef.ContactAddrUp, isNew ? "Failed to create new contact address!" : "Failed to update contact address!", ex);
          }
        }
      }
    }

    /// <summary>
    /// Save contact.
    /// </summary>
    /// <param name="contact">Contact containing contactID, vCard, contactTypeID, displayName, firstName, middleName, lastName, description, companyName, isContactGrpViewOnly, domainID, isEnabled, isInvidual, visibilityID, isRRSOn, isRRFOn, dynamicGrpRuleID, userID.</param>
    /// <param name="addressList">List of ContactAddress containing contactID, addressTypeID, address, displayName, preferType, and isPrimary.</param>
    /// <returns>Returns contact ID.</returns>
    public virtual long SaveContact(Contact contact, List<ContactAddress> addressList)
    {
      // isNew and contactID are captured before saving so the catch block knows whether a contact
      // was created by this call.
      bool isNew = contact.ContactID == 0;
      long contactID = contact.ContactID;

      try
      {
        BRIRONIX.BL.IF.Dir.IAddrBookBL addrBL = BRIRONIX.BL.ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);
        // For a new contact this returns the ID just created, and contactID holds it even if the
        // address step below fails.
        contactID = SaveContact(contact, addrBL);
        // An empty address list skips the address step entirely.
        if (addressList.Count > 0)
          SaveContactAddress(addressList, contactID, addrBL, false);
      }
      catch (GARTEVIOException ex)
      {
        // Cleanup only for a newly created contact when the failure is an action error with code
        // 281; for example, a new contact saved as ID 500 whose address insert fails that way is
        // deleted through DeleteContactList before the exception is rethrown.
        if (isNew && ex.IsActionError && (ex.ErrorCode == 281))
          DeleteContactList(new List<long>() { contactID });
        throw ex;
      }
      return contactID;
    }

    /// <summary>
    /// Shared by SaveContact, SaveGenericContact, MoveContactList and ImportContact; it creates or
    /// updates the contact row only, never its addresses.
    /// </summary>
    protected long SaveContact(Contact contact, BRIRONIX.BL.IF.Dir.IAddrBookBL abBL)
    {
      bool isNew = contact.ContactID == 0;
      long contactID = contact.ContactID;

      try
      {
        // A ContactID of 0 means create; the returned ID becomes the result.
        if (isNew)
          contactID = abBL.CreateContact(contact);
        else
        {
          // When an update arrives without an address book, the stored contact's book is copied in
          // so the update keeps it; MoveContactList with addrBookID 0 therefore leaves contacts
          // where they are.
          if (contact.AddrBookID == 0)
          {
            Contact abContact = BRIRONIX.BL.ProviderBL.CreateABRetrProvider(_ConnStr).GetContactByID(contact.ContactID);
            contact.AddrBookID = abContact.AddrBookID;
          }
          abBL.UpdateContact(contact);
        }
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBookContact, isNew ? ErrorLevel.Verbouse : ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        // Wrapped exceptions get ContactCr or ContactUp depending on isNew, and are not logged
        // here.
        throw new GARTEVIOException( isNew ? ErrorCodeRef.ContactCr : ErrorCodeRef.ContactUp, isNew ? "Failed to create new contact!" : "Failed to update contact!", ex);
      }

      return contactID;
    }

    /// <summary>
    /// Save generic contact such as own organization and fax whitelist.
    /// </summary>
    /// <param name="contact">Contact containing contactID, vCard, contactTypeID, displayName, firstName, middleName, lastName, description, companyName, isContactGrpViewOnly, domainID, isEnabled, isInvidual, visibilityID, isRRSOn, isRRFOn, dynamicGrpRuleID, userID.</param>
    /// <param name="addressList">List of ContactAddress containing contactID, addressTypeID, address, displayName, preferType, and isPrimary.</param>
    /// <returns>Returns address ID, ContactID.</returns>
    public virtual ContactAddress SaveGenericContact(Contact contact, List<ContactAddress> addressList)
    {
      // Unlike SaveContact, this overload has no try block and no cleanup, so failures from either
      // step reach the caller as thrown.
      BRIRONIX.BL.IF.Dir.IAddrBookBL addrBL = BRIRONIX.BL.ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);
      long contactID = SaveContact(contact, addrBL);
      if (addressList.Count > 0)
        SaveContactAddress(addressList, contactID, addrBL, false);
      // Returns the ID of the first address in the list, set by SaveContactAddress for new
      // addresses, and 0 when the list is empty.
      return new ContactAddress { AddressID = addressList.Count > 0 ? addressList[0].AddressID : 0, ContactID = contactID };
    }

    /// <summary>
    /// Save contact group.
    /// </summary>
    /// <param name="group">Contact containing contactID, DisplayName, Description and visibilityID.</param>
    /// <param name="contactList">List of ContactAddress containing contactID and addressID.</param>
    /// <returns>Returns group ID.</returns>
    public virtual long SaveContactGrp(Contact group, List<ContactAddress> contactList)
    {
      // Uses two providers: dirBL writes the group and its entries, abRetr reads the current
      // membership.
      BRIRONIX.BL.IF.Dir.IAddrBookBL dirBL = BRIRONIX.BL.ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);
      BRIRONIX.BL.IF.Data.IABRetrieval abRetr = BRIRONIX.BL.ProviderBL.CreateABRetrProvider(_ConnStr);
      long grpID = group.ContactID;
      bool isNew = group.ContactID == 0;

      try
      {
        // A ContactID of 0 creates the group and yields its new ID; otherwise the group's own
        // fields are updated first.
        if (isNew)
          grpID = dirBL.CreateContactGrp(group);
        else
          dirBL.UpdateContactGrp(group);
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBookGroup, isNew ? ErrorLevel.Verbouse : ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBookGroup, isNew ? ErrorLevel.Verbouse : ErrorLevel.Medium);
        throw new GARTEVIOException( isNew ? ErrorCodeRef.ContactGrpCr : ErrorCodeRef.ContactGrpUp, isNew ? "Failed to create new contact group!" : "Failed to update contact group!", ex);
      }

      // Membership is read after the group is saved, so for a new group this is the group's
      // starting membership.
      List<ContactAddress> addrList = abRetr.GetContactGrpListByID(grpID);
      if (contactList.Count > 0)
      {
        try
        {
          // Adds each requested address whose AddressID is not already a member; with existing
          // members {A1, A2} and requested {A2, A3}, only A3 is created.
          foreach (ContactAddress address in contactList)
          {
            bool isNewMbr = true;
            foreach (ContactAddress addr in addrList)
            {
              if (addr.AddressID == address.AddressID)
              {
                isNewMbr = false;
                break;
              }
            }
            // A group entry pairs the group with both the contact and the address, so both IDs
            // must be set on each requested item.
            if (isNewMbr)
              dirBL.CreateGroupList(grpID, address.ContactID, address.AddressID);
          }
        }
        catch (GARTEVIOException ex)
        {
          BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBookGroupAddress, ErrorLevel.Verbouse);
          throw ex;
        }
        catch (System.Exception ex)
        {
          throw new GARTEVIOException( ErrorCodeRef.ContactGrpEntryCr,"Failed to create new contact group entry!", ex);
        }
      }

      // Removal only runs for existing groups: any current member whose AddressID is missing from
      // the requested list is deleted, so in the example above A1 is removed.
      if (!isNew)
      {
        try
        {
          // Because this compares against contactList, passing an empty list to an existing group
          // deletes every current entry.
          foreach (ContactAddress addr in addrList)
          {
            bool isMbr = true;

            foreach (ContactAddress address in contactList)
            {
              if (addr.AddressID == address.AddressID)
              {
                isMbr = false;
                break;
              }
            }
            if (isMbr)
              dirBL.DeleteGroupList(addr.GroupListID);
          }
        }
        catch (GARTEVIOException ex)
        {
          BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBookGroupAddress, ErrorLevel.Low);
          throw ex;
        }
        catch (System.Exception ex)
        {
          throw new GARTEVIOException( ErrorCodeRef.ContactGrpEntryDel,"Failed to delete contact group entry!", ex);
        }
      }
      // The returned ID is the new one for created groups and the caller's ID for updated groups.
      return grpID;
    }

    /// <summary>
    /// Delete contact list.
    /// </summary>
    /// <param name="contactList">List of contact ID.</param>
    public virtual void DeleteContactList(List<long> contactList)
    {
      // Each ID is looked up first so the right delete call can be chosen by contact type.
      BRIRONIX.BL.IF.Dir.IAddrBookBL dirBL = BRIRONIX.BL.ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);
      BRIRONIX.BL.IF.Data.IABRetrieval dirRetr = BRIRONIX.BL.ProviderBL.CreateABRetrProvider(_ConnStr);
      foreach (long contactID in contactList)
      {
        Contact contact = dirRetr.GetContactByID(contactID);
        try
        {
          // Individual contacts and groups are deleted by different calls; any type other than
          // Individual is treated as a group.
          if (contact.ContactTypeID == (int)ContactType.Individual)
            dirBL.DeleteContact(contactID);
          else
            dirBL.DeleteContactGrp(contactID);
        }
        catch (GARTEVIOException ex)
        {
          BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBookContact, ErrorLevel.Low);
          // The loop stops at the first failure; contacts earlier in the list stay deleted.
          throw ex;
        }
        catch (System.Exception ex)
        {
          // The wrapped error code and message depend on whether the failing entry was an
          // individual or a group.
          throw new GARTEVIOException( contact.ContactTypeID == (int)ContactType.Individual ? ErrorCodeRef.ContactDelList : ErrorCodeRef.ContactGrpDelList, contact.ContactTypeID == (int)ContactType.Individual ? "Failed to delete list of contacts!" : "Failed to delete list of contact groups!", ex);
        }
      }
    }

    /// <summary>
    /// Move contact list.
    /// </summary>
    /// <param name="contactList">List of contacts ID to move.</param>
    /// <param name="addrBookID">Target address book ID.</param>
    public virtual void MoveContactList(List<long> contactList, int addrBookID)
    {
      // Moves each contact by loading it, changing AddrBookID and saving it through the update
      // path, since loaded contacts have a non-zero ID.
      BRIRONIX.BL.IF.Data.IABRetrieval abRetr = BRIRONIX.BL.ProviderBL.CreateABRetrProvider(_ConnStr);
      try
      {
        BRIRONIX.BL.IF.Dir.IAddrBookBL abBL = BRIRONIX.BL.ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _ConnStr);
        foreach (long contactID in contactList)
        {
          Contact contact = abRetr.GetContactByID(contactID);
          contact.AddrBookID = addrBookID;
          // Any failure stops the remaining moves; earlier contacts stay in the new book.
          SaveContact(contact, abBL);
        }
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBookContact, ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        throw new GARTEVIOException( ErrorCodeRef.ContactMoveList,"Failed to move list of contacts!", ex);
      }
    }

    /// <summary>
    /// Import contact from external data source.
    /// </summary>
    /// <param name="importInfo">ImportInfo containing data source type, file path or ODBC/OLEDB connection string and data mapping.</param>
    /// <returns>Returns data table containing contact information with add user result.</returns>
    public virtual DataTable ImportContact(ImportContact importInfo)
    {
      // The import type is forced to Contact before the import info is saved or read.
      importInfo.ImportType = ImportTypes.Contact;
      DataTable retTable = new DataTable();

      try
      {
        BRIRONIX.EA.ES.ExtSource exSource = null;

        // Contacts are imported for the current user unless the import names another user.
        if (importInfo.UserID == 0)
          importInfo.UserID = _UserID;

        // The upload is written to a temp file first; both readers below read from this path.
        string filePath = Importer.SaveImportToTemp(importInfo);

        // CSV files are read with the header and delimiter options; any other file type is opened
        // as an Access table.
        if (importInfo.FileType == (int)ImportFileType.CSV)
        {
          exSource = new BRIRONIX.EA.ES.CSV(filePath, importInfo.HasHeader, importInfo.DelimiterFormat);
        }
        else
        {
          exSource = new BRIRONIX.EA.ES.Access(filePath, importInfo.TableName);
        }

        BRIRONIX.BL.IF.Data.IABRetrieval abRetr = BRIRONIX.BL.ProviderBL.CreateABRetrProvider(_ConnStr);
        // ReadImportData maps the raw source into the result table whose named columns the row
        // loop reads and writes, including ErrorInfo, Imported and PreferAddress.
        retTable = Importer.ReadImportData(importInfo, exSource.ReadDataSource(new DataTable()));
        // Import-wide view-only flag: true only when an import group name is given and the import
        // asks for view-only.
        bool isViewOnly = !string.IsNullOrWhiteSpace(importInfo.ContactGrpName) && importInfo.IsContactGrpViewOnly;

        if (retTable.Rows.Count > 0)
        {
          // An import with no address book ID gets a new user book named AddrBookName, and its ID
          // is used for every row.
          int addrBookID = importInfo.AddrBookID;
          if (importInfo.AddrBookID == 0)
          {
            // new, create
            BRIRONIX.BL.IF.Dir.IAddrBookBL addrBookBL = BRIRONIX.BL.ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);
            AddrBook addrBook = new AddrBook();
            addrBook.AddrBookName = importInfo.AddrBookName;
            addrBook.UserID = importInfo.UserID;
            addrBookID = addrBookBL.CreateUserAddrBook(addrBook);
          }

          // The target user's domain and ID are stamped on each imported contact.
          User user = BRIRONIX.BL.ProviderBL.CreateUsrRetrProvider(_ConnStr).GetUserByID(importInfo.UserID);
          // Collects the addresses of rows without their own group name, for the import-wide group
          // added after the loop.
          List<ContactAddress> contactList = new List<ContactAddress>();
          Contact targetGrp = null;
          int preferAddrTypeID = importInfo.PreferAddrTypeID;

          // contact
          foreach (DataRow dr in retTable.Rows)
          {
            // Every row ends with Imported set, so the returned table reports the result of each
            // row.
            bool imported = true;
            try
            {
              // create contact
              bool isViewGrpOnly = false;
              // Each row becomes a new individual contact; a ContactID of 0 makes SaveContact
              // create it.
              Contact contact = new Contact();
              contact.AddrBookID = addrBookID;
              contact.DisplayName = dr["DisplayName"].ToString().Trim();
              contact.FirstName = dr["FirstName"].ToString().Trim();
              contact.MiddleName = dr["MiddleName"].ToString().Trim();
              contact.LastName = dr["LastName"].ToString().Trim();
              contact.CompName = dr["CompanyName"].ToString().Trim();
              contact.Desc = dr["Desc"].ToString().Trim();
              // Rows without GroupName get false if there is no import group, else the import-wide
              // flag; rows with GroupName use their ContactGroupViewOnly cell when it parses as a
              // bool, so "true" gives true, and fall back to the import-wide flag for text like
              // "yes".
              contact.IsContactGrpViewOnly = string.IsNullOrWhiteSpace(dr["GroupName"].ToString().Trim()) ? string.IsNullOrWhiteSpace(importInfo.ContactGrpName) ? false : isViewOnly : (bool.TryParse(dr["ContactGroupViewOnly"].ToString().Trim(), out isViewGrpOnly) ? isViewGrpOnly : isViewOnly);
              contact.IsRRSOn = importInfo.NotifySendSuccess;
              contact.IsRRFOn = importInfo.NotifySendFail;
              contact.ContactTypeID = (int)ContactType.Individual;
              contact.DomainID = user.DomainID;
              contact.UserID = user.UserID;
              contact.VisibilityID = importInfo.VisibilityID;
              contact.PreferAddressTypeID = preferAddrTypeID;

              List<ContactAddress> addressList = new List<ContactAddress>();

              // Only non-blank cells produce addresses; contact.ContactID is still 0 here, and the
              // real ID is filled in when the addresses are saved.
              if (!string.IsNullOrWhiteSpace(dr["Email"].ToString().Trim()))
                addressList.Add(ImportAddress(dr["Email"].ToString().Trim(), (int)AddressType.email, importInfo, contact.ContactID, string.Empty, user.DomainID, preferAddrTypeID));
              if (!string.IsNullOrWhiteSpace(dr["Fax"].ToString().Trim()))
                addressList.Add(ImportAddress(dr["Fax"].ToString().Trim(), (int)AddressType.fax, importInfo, contact.ContactID, string.Empty, user.DomainID, preferAddrTypeID));
              if (!string.IsNullOrWhiteSpace(dr["Http"].ToString().Trim()))
                addressList.Add(ImportAddress(dr["Http"].ToString().Trim(), (int)AddressType.http, importInfo, contact.ContactID, string.Empty, user.DomainID, preferAddrTypeID));
              if (!string.IsNullOrWhiteSpace(dr["Ftp"].ToString().Trim()))
                addressList.Add(ImportAddress(dr["Ftp"].ToString().Trim(), (int)AddressType.ftp, importInfo, contact.ContactID, string.Empty, user.DomainID, preferAddrTypeID));
              if (!string.IsNullOrWhiteSpace(dr["File"].ToString().Trim()))
                addressList.Add(ImportAddress(dr["File"].ToString().Trim(), (int)AddressType.file, importInfo, contact.ContactID, string.Empty, user.DomainID, preferAddrTypeID));
              // Printer addresses are checked for null because ImportAddress returns null when no
              // matching printer exists or the printer address is invalid; the row still imports
              // without it.
              if (!string.IsNullOrWhiteSpace(dr["Printer"].ToString().Trim()))
              {
                ContactAddress printerAddress = ImportAddress(dr["Printer"].ToString().Trim(), (int)AddressType.printer, importInfo, contact.ContactID, string.Empty, user.DomainID, preferAddrTypeID);
                if (printerAddress != null)
                  addressList.Add(printerAddress);
              }
              if (!string.IsNullOrWhiteSpace(dr["Mobile"].ToString().Trim()))
                addressList.Add(ImportAddress(dr["Mobile"].ToString().Trim(), (int)AddressType.mobile, importInfo, contact.ContactID, string.Empty, user.DomainID, preferAddrTypeID));
              if (!string.IsNullOrWhiteSpace(dr["FaxRaw"].ToString().Trim()))
                addressList.Add(ImportAddress(dr["FaxRaw"].ToString().Trim(), (int)AddressType.faxraw, importInfo, contact.ContactID, string.Empty, user.DomainID, preferAddrTypeID));
              if (!string.IsNullOrWhiteSpace(dr["Phone"].ToString().Trim()))
                addressList.Add(ImportAddress(dr["Phone"].ToString().Trim(), (int)AddressType.phone, importInfo, contact.ContactID, string.Empty, user.DomainID, preferAddrTypeID));
              if (!string.IsNullOrWhiteSpace(dr["CSID/CallerID"].ToString().Trim()))
                addressList.Add(ImportAddress(dr["CSID/CallerID"].ToString().Trim(), (int)AddressType.csidorcallerid, importInfo, contact.ContactID, string.Empty, user.DomainID, preferAddrTypeID));

              // The same list object is kept on the contact so the group steps below see the
              // AddressIDs assigned during saving.
              contact.AddressList = addressList;

              // Goes through the public SaveContact, so a failing address save can delete the new
              // contact before the row is marked as failed.
              contact.ContactID = SaveContact(contact, addressList);
              // Shows the masked display form of the first address of the preferred type, or an
              // empty string when the row has none.
              dr["PreferAddress"] = GetPreferAddress(addressList, contact.PreferAddressTypeID);

              // A row with its own GroupName joins that group right away, looked up by name in the
              // target book together with its current members.
              if (!string.IsNullOrWhiteSpace(dr["GroupName"].ToString().Trim()))
              {
                string grpName = dr["GroupName"].ToString().Trim();
                string grpDesc = dr["GroupDesc"].ToString().Trim();

                if (addrBookID > 0)
                {
                  // With no book ID the lookup is skipped and targetGrp keeps its previous value,
                  // which may be a group found for an earlier row.
                  targetGrp = abRetr.GetContactGrpByName(importInfo.UserID, addrBookID, grpName);
                  if (targetGrp != null)
                    targetGrp.AddressList = abRetr.GetContactGrpListByID(targetGrp.ContactID);
                }
                // When no group of that name exists, ImportContactGroup creates a new one.
                ImportContactGroup(targetGrp, contact.AddressList, grpName, grpDesc, importInfo.UserID, addrBookID, importInfo.VisibilityID);
              }
              else if (!string.IsNullOrWhiteSpace(importInfo.ContactGrpName))
              {
                // Rows without their own group are gathered for the import-wide group only when an
                // import group name is set.
                contactList.AddRange(contact.AddressList);
              }
            }
            catch (GARTEVIOException ex)
            {
              // Row failures are recorded in the row and logged at level None, and the loop
              // continues with the next row.
              dr["ErrorInfo"] = ex.Description;
              BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.AddressBookContact, ErrorLevel.None);
              imported = false;
            }
            catch (System.Exception ex)
            {
              dr["ErrorInfo"] = ex.Message;
              BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.AddressBookContact, ErrorLevel.None);
              imported = false;
            }
            dr["Imported"] = imported;
          }

          // contact group list
          bool hasImportGroup = false;
          // An explicit import group ID wins over the name; the group is rebuilt from its ID with
          // its current members.
          if (importInfo.ContactGrpID > 0)
          {
            hasImportGroup = true;
            targetGrp = new Contact { ContactID = importInfo.ContactGrpID, AddressList = abRetr.GetContactGrpListByID(importInfo.ContactGrpID) };
          }
          else if (!string.IsNullOrWhiteSpace(importInfo.ContactGrpName) && addrBookID > 0)
          {
            hasImportGroup = true;
            targetGrp = abRetr.GetContactGrpByName(importInfo.UserID, addrBookID, importInfo.ContactGrpName);
            if (targetGrp != null)
              targetGrp.AddressList = abRetr.GetContactGrpListByID(targetGrp.ContactID);
          }
          // The import-wide group gets all addresses collected from rows without their own group
          // name.
          if (hasImportGroup)
            ImportContactGroup(targetGrp, contactList, importInfo.ContactGrpName, importInfo.ContactGrpDesc, importInfo.UserID, addrBookID, importInfo.VisibilityID);
        }
        // The import file is saved after all rows are processed, including when no rows were read.
        Importer.SaveImportFile(importInfo, filePath, _ConnStr);
      }
      catch (GARTEVIOException ex)
      {
        // Only failures outside the row loop reach these handlers; they are logged at level None
        // and rethrown or wrapped as ContactImport.
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.AddressBookContact, ErrorLevel.None);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.AddressBookContact, ErrorLevel.None);
        throw new GARTEVIOException( ErrorCodeRef.ContactImport,"Failed to import contacts!", ex);
      }

      return retTable;
    }

    /// <summary>
    /// Scans in list order and returns the first match, masked according to its address type; with
    /// no match the result is an empty string.
    /// </summary>
    protected string GetPreferAddress(List<ContactAddress> addrList, int preferAddrTypeID)
    {
      string prefer = string.Empty;
      foreach (ContactAddress address in addrList)
      {
        if (address.AddressTypeID == preferAddrTypeID)
        {
          prefer = DataManipulate.MaskAddress(address.DisplayAddress, address.AddressTypeID);
          break;
        }
      }

      return prefer;
    }

    /// <summary>
    /// Creates the group when none exists, overwrites its name, owner, book and visibility, and
    /// only replaces the description when one is supplied.
    /// </summary>
    private void ImportContactGroup(Contact grp, List<ContactAddress> contactList, string grpName, string grpDesc, long userID, int addrBookID, int visibilityID)
    {
      if (grp == null)
        grp = new Contact();
      grp.DisplayName = grpName;
      grp.UserID = userID;
      grp.AddrBookID = addrBookID;
      grp.VisibilityID = visibilityID;
      if (!string.IsNullOrWhiteSpace(grpDesc))
        grp.Desc = grpDesc;

      // Current members are added to the list passed to SaveContactGrp so its removal pass keeps
      // them; the merged list goes to the group as a whole.
      if (grp.AddressList.Count > 0)
        contactList.AddRange(grp.AddressList);
      
      // The caller's list grows by the existing members as a side effect of this call.
      SaveContactGrp(grp, contactList);
    }

    /// <summary>
    /// Builds an unsaved ContactAddress from raw text; returns null for blank input or when a
    /// printer address cannot be resolved.
    /// </summary>
    protected ContactAddress ImportAddress(string address, int addressType, ImportInfo importInfo, long contactID, string attachFormat, long domainID, int preferAddrType)
    {
      ContactAddress cAddr = null;
      bool go = true;

      if (!string.IsNullOrWhiteSpace(address))
      {
        BRIRONIX.BL.UT.Parser.AddrParser addrParser = null;
        // Types without a parser, such as raw fax and CSID/caller ID, keep the input text as both
        // canonical and display forms.
        string canoAddr = address;
        string dispAddress = address;
        switch (addressType)
        {
          case (int)AddressType.email:
            // An explicit attach format wins; a blank one falls back to the import's format, and
            // the same applies to the URL and file parsers.
            addrParser = new EmailParser(address, string.IsNullOrWhiteSpace(attachFormat) ? importInfo.AttachFormat : attachFormat);
            break;
          case (int)AddressType.fax:
          case (int)AddressType.mobile:
          case (int)AddressType.phone:
            addrParser = new TelcoParser(address);
            break;
          case (int)AddressType.http:
          case (int)AddressType.ftp:
            addrParser = new UrlParser(address, string.IsNullOrWhiteSpace(attachFormat) ? importInfo.AttachFormat : attachFormat);
            break;
          case (int)AddressType.file:
            addrParser = new FileParser(address, string.IsNullOrWhiteSpace(attachFormat) ? importInfo.AttachFormat : attachFormat);
            break;
          case (int)AddressType.printer:
            // Printer addresses must match a printer known for the domain; an ID of 0 means no
            // match and the address is skipped.
            int printerID = BRIRONIX.BL.ProviderBL.CreateCfgRetrProvider(_ConnStr).GetPrinterID(address, domainID);
            if (printerID == 0)
            {
              // no printer exists for the imported printer address, no import
              go = false;
            }
            else
            {
              addrParser = new PrinterParser(address, printerID);
              if (!addrParser.IsValid)
              {
                go = false;
              }
            }
            break;
        }
        // The address is primary only when its type equals the preferred type, so every address of
        // that type in a row is marked primary.
        if (go)
        {
          if (addrParser != null)
          {
            canoAddr = addrParser.CanonicalAddr;
            dispAddress = addrParser.DisplayAddr;
          }
          cAddr = new ContactAddress() { ContactID = contactID, AddressTypeID = addressType, CanonicalAddress = canoAddr, DisplayAddress = dispAddress, IsPrimary = preferAddrType == addressType };
        }
      }
      return cAddr;
    }
    // --- END: Contact ---

    // --- BEGIN: Document ---
    /// <summary>
    /// Save document.
    /// </summary>
    /// <param name="doc">Document containing subject and body.</param>
    public virtual void SaveDocument(Document doc)
    {
      // New documents get storage, ID and domain here, while existing ones inherit storage, path
      // and, when no new bytes are supplied, size from the stored record.
      bool isNew = doc.DocumentID == 0;

      try
      {
        BRIRONIX.BL.IF.Doc.IDocumentBL docBL = BRIRONIX.BL.ProviderBL.CreateDocProvider(_UserID, _IPAddress, _Culture, _ConnStr);
        // Only cover pages are flagged for merging; every other type is set to false.
        doc.IsMerge = doc.DocTypeID == (int)DocTypes.CoverPage;
        BRIRONIX.BL.IF.Data.IDocRetrieval docRetr = BRIRONIX.BL.ProviderBL.CreateDocRetrProvider(_ConnStr);
        if (isNew)
        {
          // get storage for upload documents
          string storageID = Retrieval.GetConfigValue(_UserID, "101.UPLOAD.DOCUMENT", _ConnStr);
          if (string.IsNullOrWhiteSpace(storageID))
            throw new GARTEVIOException( ErrorCodeRef.DocStorage,"Storage for uploading document is setup!");
          // The stored setting must be numeric; other text makes Convert throw, and the error is
          // wrapped as DocCr.
          doc.StorageID = Convert.ToInt32(storageID);
          // The ID is taken before any file is written because it names the stored file.
          doc.DocumentID = UserHelper.GetDocumentID(_ConnStr);
          doc.DomainID = _User.DomainID;
        }
        else
        {
          // For updates the stored record supplies the storage and the upload path that the file
          // calls below reuse.
          Document existDoc = docRetr.GetDocByID(doc.DocumentID);
          doc.StorageID = existDoc.StorageID;
          doc.UploadPath = existDoc.UploadPath;
          if (doc.FileBytes == null)
            doc.SizeBytes = existDoc.SizeBytes;
        }

        // Cover pages with HTML content are written as a file and need a storage ID above 0.
        if (doc.DocTypeID == (int)DocTypes.CoverPage)
        {
          if (doc.StorageID > 0)
          {
            if (!string.IsNullOrWhiteSpace(doc.Content))
            {
              // Upload body
              int fileSize = 0;
              DocStore store = docRetr.GetDocStoreByID(doc.StorageID);
              // A new cover page with document ID 42 becomes "42.html"; an existing one keeps its
              // saved upload path.
              string path = isNew ? string.Format("{0}.html", doc.DocumentID.ToString()) : doc.UploadPath;
              Storage storeObj = new Storage(store, path, false);
              // Files go into a folder named after the domain ID.
              storeObj.IncludeFolder = doc.DomainID.ToString();

              using (BRIRONIX.Network.IO.FileManager fm = new BRIRONIX.Network.IO.FileManager(store.LoginName, store.LoginPwd))
              {
                // New files are written with the storage root included in the path; updates write
                // to the stored relative path.
                fm.WriteFile(isNew ? storeObj.FilePathWithDocStore : storeObj.FilePath, doc.Content, out fileSize);
              }
              doc.UploadPath = isNew ? storeObj.FilePathWithDocStore : storeObj.FilePath;
              doc.SizeBytes = fileSize;
              // Clearing FileBytes here means the attachment upload below is skipped for cover
              // pages.
              doc.FileBytes = null;
            }
          }
        }

        // Upload attachment document
        if (doc.FileBytes != null)
        {
          // Uploaded bytes set the size that the quota check below uses.
          doc.SizeBytes = doc.FileBytes.Length;
          try
          {
            // The file name is the document ID plus the extension, adding a dot only if missing:
            // ID 42 with "pdf" or ".pdf" gives "42.pdf".
            doc.UploadPath = DocHelper.UploadDoc(doc.StorageID, doc.DocumentID.ToString() + (doc.DocFileExt.StartsWith(".") ? string.Empty : ".") + doc.DocFileExt, doc.FileBytes, doc.DomainID.ToString(), _ConnStr);
          }
          catch (System.Exception ex)
          {
            BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Document, ErrorLevel.Verbouse);
            throw new GARTEVIOException( ErrorCodeRef.DocUpload,"Failed to upload document to server!", ex);
          }
        }

        // Quota is checked after the upload and before the record is written, so a quota failure
        // goes to the catch block and the uploaded file is removed.
        CheckFileExceedQuota(doc.SizeBytes);
        // The document is always saved as owned by the current user, whatever UserID it arrived
        // with.
        doc.UserID = _UserID;
        if (isNew)
          docBL.Create(doc);
        else
          docBL.Update(doc);
      }
      catch (GARTEVIOException ex)
      {
        // Logged at Verbouse for new documents and Medium for updates, then rethrown after the
        // cleanup below.
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Document, isNew ? ErrorLevel.Verbouse : ErrorLevel.Medium);

        // roll back of upload
        if (doc.FileBytes != null & isNew && !string.IsNullOrWhiteSpace(doc.UploadPath))
        {
          // Only a new document whose bytes were uploaded and given a path has its file removed;
          // existing files are left alone.
          DocHelper.RemoveDoc(doc.StorageID, doc.UploadPath, _ConnStr);
        }

        throw ex;
      }
      catch (System.Exception ex)
      {
        // roll back of upload
        if (doc.FileBytes != null & isNew && !string.IsNullOrWhiteSpace(doc.UploadPath))
        {
          DocHelper.RemoveDoc(doc.StorageID, doc.UploadPath, _ConnStr);
        }
        // Other exceptions get the same file cleanup, then are wrapped as DocCr or DocUp.
        throw new GARTEVIOException( isNew ? ErrorCodeRef.DocCr : ErrorCodeRef.DocUp, isNew ? "Failed to create new document!" : "Failed to update document!", ex);
      }
    }

    /// <summary>
    /// Throws UploadExceedQuota when adding fileSize would take the user, or the domain, over its
    /// configured upload quota.
    /// </summary>
    private void CheckFileExceedQuota(int fileSize)
    {
      try
      {
        // Config values are multiplied by 1000 before comparison with byte totals; a user quota of
        // 500 becomes 500000.
        int userQuota = Convert.ToInt32(Retrieval.GetConfigValue(_UserID, "DOC.CTRL.USER.UPLOAD.QUOTA", _ConnStr)) * 1000;
        int domainQuota = Convert.ToInt32(Retrieval.GetConfigValue(_User.DomainID, "DOC.CTRL.DOMAIN.UPLOAD.QUOTA", _ConnStr)) * 1000;

        // Nothing is checked when the user quota is 0, even if a domain quota is set.
        if (userQuota > 0)
        {
          NameValueCollection nvc = BRIRONIX.BL.ProviderBL.CreateDocRetrProvider(_ConnStr).GetTotalUploadSizeByUser(_UserID);
          // Current totals come back as text under these two names and are converted to int.
          int userTotalSize = Convert.ToInt32(nvc["xUserTotalSizeBytes"].Trim());
          int domainTotalSize = Convert.ToInt32(nvc["xDomainTotalSizeBytes"].Trim());
          int quotaKB = 0;
          bool exceedQuota = false, userOnly = false;

          // With only a user quota: 500000 quota, 480000 used and a 30000-byte file gives 510000 >
          // 500000, so the upload is rejected against a 500 KB user limit.
          if ((userQuota > 0) && (domainQuota == 0) && ((userTotalSize + fileSize) > userQuota))
          {
            quotaKB = userQuota / 1000;
            exceedQuota = true;
            userOnly = true;
          }
          else if ((userQuota > 0) && (domainQuota > 0))
          {
            // process checking
            if (
                ((userTotalSize + fileSize) > userQuota)
                    ||
                ((domainTotalSize + fileSize) > domainQuota)
            )
            {
              // When both quotas apply and both are exceeded, the message names the user quota,
              // because the user check comes first.
              exceedQuota = true;
              if ((userTotalSize + fileSize) > userQuota)
              {
                userOnly = true;
                quotaKB = userQuota / 1000;
              }
              else
              {
                quotaKB = domainQuota / 1000;
              }
            }
          }

          if (exceedQuota)
          {
            // Message text and the User/Domain label come from global resources when present,
            // falling back to built-in English text.
            string errorFormat = System.Web.HttpContext.GetGlobalResourceObject("GeneralError", "GE3007001") == null ? "Upload file has exceeded the {0} allow quota({1})!" : System.Web.HttpContext.GetGlobalResourceObject("GeneralError", "GE3007001").ToString().Trim();
            object objName = userOnly ? (System.Web.HttpContext.GetGlobalResourceObject("Common", "User") == null ? "User" : System.Web.HttpContext.GetGlobalResourceObject("Common", "User").ToString()) : (System.Web.HttpContext.GetGlobalResourceObject("Common", "Domain") == null ? "Domain" : System.Web.HttpContext.GetGlobalResourceObject("Common", "Domain"));
            // Quotas under 1000 KB are shown in KB and others in whole MB, so 2500 shows "2 MB"
            // through integer division.
            string szKB = quotaKB < 1000 ? string.Format("{0} KB", quotaKB.ToString()) : string.Format("{0} MB", (quotaKB / 1000).ToString());
            string excMsg = string.Format(errorFormat, objName, szKB);
            throw new GARTEVIOException( ErrorCodeRef.UploadExceedQuota, excMsg);
          }
        }
      }
      catch (GARTEVIOException ex) { throw ex; }
      catch (System.Exception ex) { throw ex; }
    }

    /// <summary>
    /// Delete document list.
    /// </summary>
    /// <param name="docList">List of documentID.</param>
    public virtual void DeleteDocList(List<long> docList)
    {
      // Files are removed first and the database records second.
      BRIRONIX.BL.IF.Doc.IDocumentBL docBL = BRIRONIX.BL.ProviderBL.CreateDocProvider(_UserID, _IPAddress, _Culture, _ConnStr);
      // remove doc files
      try
      {
        BRIRONIX.BL.IF.Data.IDocRetrieval docRetr = BRIRONIX.BL.ProviderBL.CreateDocRetrProvider(_ConnStr);
        foreach (long id in docList)
        {
          // IDs that no longer resolve are skipped when removing files.
          Document doc = docRetr.GetDocByID(id);
          if (doc != null)
            DocHelper.RemoveDoc(doc.StorageID, doc.UploadPath, _ConnStr);
        }
      }
      catch (System.Exception ex)
      {
        // File removal failures are only logged; the first one stops the remaining file removals,
        // but the records are still deleted below.
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Document, ErrorLevel.Low);
      }

      // remove doc records
      try
      {
        // Record deletion stops at the first failure, leaving the earlier records deleted.
        foreach (long id in docList)
          docBL.Delete(id);
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Document, ErrorLevel.Low);
        throw ex;
      }
      catch (System.Exception ex)
      {
        throw new GARTEVIOException( ErrorCodeRef.DocDelList,"Failed to delete list of documents!", ex);
      }

    }

    /// <summary>
    /// Move document list.
    /// </summary>
    /// <param name="docList">List of documentID.</param>
    /// <param name="folderID">Target folderID.</param>
    public virtual void MoveDocList(List<long> docList, int folderID)
    {
      try
      {
        BRIRONIX.BL.IF.Doc.IDocumentBL docBL = BRIRONIX.BL.ProviderBL.CreateDocProvider(_UserID, _IPAddress, _Culture, _ConnStr);
        BRIRONIX.BL.IF.Data.IDocRetrieval docRetr = BRIRONIX.BL.ProviderBL.CreateDocRetrProvider(_ConnStr);

        foreach (long id in docList)
        {
          // Each document is loaded, given the target folder and updated in full; a failure stops
          // the remaining moves.
          Document doc = docRetr.GetDocByID(id);
          doc.FolderID = folderID;
          docBL.Update(doc);
        }
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        throw new GARTEVIOException( ErrorCodeRef.DocMoveList,"Failed to move list of documents!", ex);
      }
    }
    // --- END: Document ---

    // --- BEGIN: Message ---

    /// <summary>
    /// Delete listof messages from trash permanently.
    /// <para>Note: Messages must have already exist in trash folder, only message Owner object required.</para>
    /// <para>Action: Change message status to 'UserDeleted' (55) and process all message attachment to 'Deleted' (53). If it is a EDL message, then change to 'Inactive'(65).</para>
    /// <para>Output: On success, return; otherwise GARTEVIO exception/GARTEVIO database exception/Unknown exception.</para>
    /// </summary>
    /// <param name="msgList">List of message Owner(MessageID).</param>
    public virtual void DeleteMsgListPermanently(List<Owner> msgList)
    {
      try
      {
        // Only the exact value "0" blocks permanent delete; any other value, including empty,
        // allows it.
        string secMode = BRIRONIX.BL.ProviderBL.CreateCfgRetrProvider(_ConnStr).GetConfigValueByID(_UserID, "USER.MSG.DELETE.PERMANENT.ALLOW");
        if (secMode == "0")
          throw new GARTEVIOException( ErrorCodeRef.UserPermDelPermanent,"User not allow to delete permanently!");

        // Every message action from here on is built with the same user, delegation, address and
        // culture state and run as one ExeActionMsgList call over the whole list.
        MsgAction msgAction = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
        // Actions that do not target other users pass an empty user list.
        msgAction.ExeActionMsgList(ActionType.DeletePermanent, msgList, new List<long>());
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Low);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Low);
        throw new GARTEVIOException( ErrorCodeRef.MsgActDelPermList,"Failed to delete list of messages permanently!", ex);
      }
    }

    /// <summary>
    /// Delete listof messages.
    /// <para>Note: Messages must have already exist in trash folder, only message Owner object required.</para>
    /// <para>Action: Change message status to 'Trashed' (19) and process all message attachment to 'Trashed' (19). If it is a EDL message, then change to 'Inactive'(65).</para>
    /// <para>Output: On success, return; otherwise GARTEVIO exception/GARTEVIO database exception/Unknown exception.</para>
    /// </summary>
    /// <param name="msgList">List of message Owner(MessageID).</param>
    public virtual void DeleteMsgList(List<Owner> msgList)
    {
      try
      {
        // Uses the DeleteFromTrash action type; failures are logged at Low level.
        MsgAction msgAction = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
        msgAction.ExeActionMsgList(ActionType.DeleteFromTrash, msgList, new List<long>());
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Low);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Low);
        throw new GARTEVIOException( ErrorCodeRef.MsgActDelList,"Failed to delete list of messages!", ex);
      }
    }

    /// <summary>
    /// Forward list of messages to internal users.
    /// <para>Note: List of messages must exist, only message Owner object required.</para>
    /// <para>Action: Copy messages and attachments of selected messages to user folder. New message subject must contain tokens! If it is an EML message, then change to 'EDL' (71).</para>
    /// <para>Output: On success, return; otherwise GARTEVIO exception/GARTEVIO database exception/Unknown exception.</para>
    /// </summary>
    /// <param name="msgList">List of message Owner (MessageID).</param>
    /// <param name="userList">List of internal user ID to forward the messages.</param>
    public virtual void ForwardMsgListToUser(List<Owner> msgList, List<long> userList)
    {
      try
      {
        // The recipient list drives both the forward action and the notifications sent afterwards.
        MsgAction msgAction = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
        msgAction.ExeActionMsgList(ActionType.ForwardToUser, msgList, userList);
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw new GARTEVIOException( ErrorCodeRef.MsgActFwdUsrList,"Failed to forward list of messages to internal users!", ex);
      }

      // Notifications go out only after the forward succeeded: one per message and recipient, so 2
      // messages and 3 users send 6 notices.
      foreach (Owner msg in msgList)
      {
        foreach (long notifyUserID in userList)
          SendAFNotify(notifyUserID, msg.MessageID, false);
      }

    }

    /// <summary>
    /// Cancel message list.
    /// <para>Note: List of messages must exist, only message Owner object required.</para>
    /// <para>Action: Set message status to 'Cancelled' (14) and all message attachment to 'Cancelled' (14). Note messages in batch and encrypted batch are not cancellable.</para>
    /// <para>Output: On success, return:</para>
    /// <list type="table">
    ///   <listheader>
    ///     <term>List</term>
    ///     <term>Description</term>
    ///   </listheader>
    ///   <item>
    ///     <term>String containing MessageID</term>
    ///     <description>List of error messages.</description>
    ///   </item>
    /// </list>
    /// <para>Otherwise exception: GARTEVIO exception/GARTEVIO database exception/Unknown exception.</para>
    /// </summary>
    /// <param name="msgList">List of message Owner (MessageID).</param>
    /// <returns>List of error messages.</returns>
    public virtual List<string> CancelMsgList(List<Owner> msgList)
    {
      List<string> errMsgList = new List<string>();

      try
      {
        // Runs the Cancel action over the whole list in one call.
        MsgAction msgAction = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
        msgAction.ExeActionMsgList(ActionType.Cancel, msgList, new List<long>());
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw new GARTEVIOException( ErrorCodeRef.MsgActCancelList,"Failed to cancel list of messages!", ex);
      }
      return errMsgList;
    }

    /// <summary>
    /// Pause list of messages.
    /// <para>Note: List of messages must exist and in pausible status. If not, GARTEVIO exception will be thrown, action rolled back.</para>
    /// <para>Action: Update message with new status 'Paused' (421). Create status history record.</para>
    /// <para>Output: On success, return; otherwise exception: GARTEVIO exception/GARTEVIO database exception/Unknown exception.</para>
    /// </summary>
    /// <param name="msgList">List of message Owner (MessageID).</param>
    public virtual void PauseMsgList(List<Owner> msgList)
    {
      try
      {
        MsgAction msgAction = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
        // Pause is one call over all messages.
        msgAction.ExeActionMsgList(ActionType.Pause, msgList, new List<long>());
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw new GARTEVIOException( ErrorCodeRef.MsgActPauseList,"Failed to Pause list of messages!", ex);
      }
    }

    /// <summary>
    /// Resume list of paused messages.
    /// <para>Note: List of messages must exist.</para>
    /// <para>Action: Update messages with new status '<see cref="MessageStatus.Queued" />' (9), batch messages status to 'Batched' (18). If any message does not in paused status, GARTEVIO exception.</para>
    /// <para>Output: On success, return; otherwise exception: GARTEVIO exception/GARTEVIO database exception/Unknown exception. Create status history records.</para>
    /// </summary>
    /// <param name="msgList">List of message Owner (MessageID).</param>
    public virtual void ResumeMsgList(List<Owner> msgList)
    {
      try
      {
        MsgAction msgAction = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
        // Resume is one call over all messages.
        msgAction.ExeActionMsgList(ActionType.Resume, msgList, new List<long>());
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw new GARTEVIOException( ErrorCodeRef.MsgActResumeList,"Failed to resume list of messages!", ex);
      }
    }

    /// <summary>
    /// Resend list of messages.
    /// <para>Note: List of messages must exist.</para>
    /// <para>Action: Update message with new status '<see cref="MessageStatus.Queued" />' (9) and with same batch messages batch status to '<see cref="BatchStatus.Batched" />' (18).</para>
    /// <para>Output: On success, return; otherwise throws exception: GARTEVIO exception/GARTEVIO database exception/Unknown exception.</para>
    /// </summary>
    /// <param name="msgList">List of message Owner (MessageID).</param>
    public virtual void ResendMsgList(List<Owner> msgList)
    {
      try
      {
        MsgAction msgAction = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
        // Resend is one call over all messages.
        msgAction.ExeActionMsgList(ActionType.Resend, msgList, new List<long>());
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw new GARTEVIOException( ErrorCodeRef.MsgActResendList,"Failed to resend list of messages!", ex);
      }
    }

    /// <summary>
    /// Retry failed list of messages.
    /// <para>Note: List of messages must exist.</para>
    /// <para>Action: Update message with new status '<see cref="MessageStatus.Queued" />' (9), '<see cref="BatchStatus.Batched" />' (18), and retry attempt number '0'(Zero).
    /// Ensure attached document status updated to new status.
    /// </para>
    /// <para>Output: On success, return; otherwise, throws exception: GARTEVIO exception/GARTEVIO database exception/Unknown exception.</para>
    /// </summary>
    /// <param name="msgList">List of message Owner (MessageID).</param>
    public virtual void RetryFailedMsgList(List<Owner> msgList)
    {
      try
      {
        MsgAction msgAction = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
        // RetryFailed is one call over all messages.
        msgAction.ExeActionMsgList(ActionType.RetryFailed, msgList, new List<long>());
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw new GARTEVIOException( ErrorCodeRef.MsgActRetryList,"Failed to retry list of failed messages!", ex);
      }
    }

    /// <summary>
    /// Assign list of messages to internal users.
    /// <para>Note: List of messages must exist in inbox, or spam folder ('4' or '5'), only message Owner object required.</para>
    /// <para>Action: Move selected list of messages to internal users assigned inbox.</para>
    /// <para>Note: Assignee action permitted by message processing system setting '<see cref="ActionCtrl.MsgProc.AssigneePerThread.AssignTo" />' (721201), '<see cref="ActionCtrl.MsgProc.AssigneePerThread.AssignToAndForward" />' (721202), '<see cref="ActionCtrl.MsgProc.AssigneePerThread.ToggleClearAssignee" />' (721203).</para>
    /// <para>Output: On success, return; otherwise exception: GARTEVIO exception/GARTEVIO database exception/Unknown exception.</para>
    /// </summary>
    /// <param name="msgList">List of message Owner (MessageID).</param>
    public virtual void AssignMsgList(List<Owner> msgList, List<long> userList)
    {
      try
      {
        MsgAction msgAction = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
        // Assignees are passed as the user list to the Assign action.
        msgAction.ExeActionMsgList(ActionType.Assign, msgList, userList);
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw new GARTEVIOException( ErrorCodeRef.MsgActAssignList,"Failed to assign list of messages!", ex);
      }

      // Assignees are notified after the assignment succeeds, with the flag set to true so the
      // notice is an assignment rather than a forward.
      foreach (Owner msg in msgList)
      {
        foreach (long notifyUserID in userList)
          SendAFNotify(notifyUserID, msg.MessageID, true);
      }
    }

    // --- END: Message ---

    /// <summary>
    /// Retry message notification list.
    /// <para>Note: List of messages must exist, only message Owner object required. Messages must be have notification 'Failed' status.</para>
    /// <para>Action: Increment notification attempt number.</para>
    /// <para>Output: On success, return; otherwise throws exception: GARTEVIO exception/GARTEVIO database exception/Unknown exception.</para>
    /// </summary>
    /// <param name="msgList">List of message Owner (MessageID).</param>
    public virtual void RetryMsgFailedNotifyList(List<Owner> msgList)
    {
      try
      {
        MsgAction msgAction = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
        // Runs the RetryNotify action for the given messages.
        msgAction.ExeActionMsgList(ActionType.RetryNotify, msgList, new List<long>());
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Message, ErrorLevel.Medium);
        throw new GARTEVIOException( ErrorCodeRef.MsgActRetryListFailedNotify,"Failed to retry list of messages that have failed notification!", ex);
      }
    }

    /// <summary>
    /// Send notification to assign user.
    /// </summary>
    /// <param name="notifyUserID">Notify user ID.</param>
    /// <param name="msgID">Message ID.</param>
    /// <param name="assign">true if assign action, false if forward action.</param>
    protected void SendAFNotify(long notifyUserID, long msgID, bool assign)
    {
      try
      {
        // Builds a MsgManager with this instance's user and culture; _User must be loaded for
        // this.
        MsgManager msgMgr = new MsgManager(_UserID, _User, _Culture, _IPAddress, _ConnStr);
        msgMgr.SendAFNotify(notifyUserID, msgID, assign);
      }
      catch (System.Exception ex)
      {
        // Notification failures are logged at Trivial level and swallowed, so they never undo or
        // fail the forward or assign that triggered them.
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, BRIRONIX.Log.ErrorLevel.Trivial);
      }
    }

    #region "Delegation"
    /// <summary>
    /// Save delegation profile.
    /// </summary>
    /// <param name="profile">Delegation profile.</param>
    /// <returns>Returns delegation profile ID.</returns>
    public virtual int SaveDelgProfile(DelgProfile profile)
    {
      // A ProfileID of 0 creates a profile and returns its new ID; any other value updates and
      // returns the same ID.
      bool isNew = profile.ProfileID == 0;
      int profileID = profile.ProfileID;

      try
      {
        BRIRONIX.BL.IF.Dir.IDelegationBL dlgBL = BRIRONIX.BL.ProviderBL.CreateDelgProvider(_UserID, _IPAddress, _Culture, _ConnStr);
        if (isNew)
          profileID = dlgBL.CreateProfile(profile);
        else
          dlgBL.UpdateProfile(profile);
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Delegation, isNew ? ErrorLevel.Verbouse : ErrorLevel.Medium);
        throw ex;
      }
      catch (System.Exception ex)
      {
        throw new GARTEVIOException( isNew ? ErrorCodeRef.DelgProfileCr : ErrorCodeRef.DelgProfileUp, isNew ? "Failed to create new delegation profile!" : "Failed to update delegation profile!", ex);
      }

      return profileID;
    }

    /// <summary>
    /// Delete delegation profile.
    /// </summary>
    /// <param name="profileID">Delegation profile ID.</param>
    public virtual void DeleteDelgProfile(int profileID)
    {
      // Provider creation happens outside the try block, so its failures are not wrapped.
      BRIRONIX.BL.IF.Dir.IDelegationBL dlgBL = BRIRONIX.BL.ProviderBL.CreateDelgProvider(_UserID, _IPAddress, _Culture, _ConnStr);
      try
      {
        dlgBL.DeleteProfile(profileID);
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Delegation, ErrorLevel.Low);
        throw ex;
      }
      catch (System.Exception ex)
      {
        throw new GARTEVIOException( ErrorCodeRef.DelgProfileDel,"Failed to delete delegation profile!", ex);
      }
    }

    /// <summary>
    /// Delete delegation profile list.
    /// </summary>
    /// <param name="profileList">List of delegation profile ID.</param>
    public virtual void DeleteDelgProfileList(List<int> profileList)
    {
      BRIRONIX.BL.IF.Dir.IDelegationBL dlgBL = BRIRONIX.BL.ProviderBL.CreateDelgProvider(_UserID, _IPAddress, _Culture, _ConnStr);
      try
      {
        // Profiles are deleted one at a time; the first failure stops the rest and earlier
        // deletions stay.
        foreach (int profileID in profileList)
          dlgBL.DeleteProfile(profileID);
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Delegation, ErrorLevel.Low);
        throw ex;
      }
      catch (System.Exception ex)
      {
        throw new GARTEVIOException( ErrorCodeRef.DelgProfileDel,"Failed to delete delegation profile!", ex);
      }
    }

    /// <summary>
    /// Assign delegatee list to profile.
    /// </summary>
    /// <param name="profileID">Delegation profile ID.</param>
    /// <param name="delegatorID">Delegator userID.</param>
    /// <param name="assignList">List of delegatee userID to assign.</param>
    public virtual void AssignDelegateeList(int profileID, long delegatorID, List<long> assignList)
    {
      BRIRONIX.BL.IF.Dir.IDelegationBL dlgBL = BRIRONIX.BL.ProviderBL.CreateDelgProvider(_UserID, _IPAddress, _Culture, _ConnStr);
      try
      {
        foreach (long delegateeID in assignList)
        {
          // Each delegatee gets its own assignment record linking the profile, the delegator and
          // that user.
          DelgAssign delg = new DelgAssign() { ProfileID = profileID, Delegator = delegatorID, Delegatee = delegateeID };
          dlgBL.AssignDelg(delg);
        }
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Delegation, ErrorLevel.Verbouse);
        throw ex;
      }
      catch (System.Exception ex)
      {
        throw new GARTEVIOException( ErrorCodeRef.DelgProfileAssign,"Failed to assign delegatee to profile!", ex);
      }
    }

    /// <summary>
    /// Unassign delegatee.
    /// </summary>
    /// <param name="assignID">Delegation assignment ID.</param>
    public virtual void UnassignDelegatee(long assignID)
    {
      BRIRONIX.BL.IF.Dir.IDelegationBL dlgBL = BRIRONIX.BL.ProviderBL.CreateDelgProvider(_UserID, _IPAddress, _Culture, _ConnStr);
      try
      {
        // Assignments are removed by their own assignment ID, not by profile or user.
        dlgBL.UnassignDelg(assignID);
      }
      catch (GARTEVIOException ex)
      {
        BRIRONIX.Log.LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.Delegation, ErrorLevel.Low);
        throw ex;
      }
      catch (System.Exception ex)
      {
        throw new GARTEVIOException( ErrorCodeRef.DelgProfileUnassign,"Failed to unassign delegatee!", ex);
      }
    }
    #endregion

    /// <summary>
    /// Get address type description.
    /// </summary>
    /// <param name="addrTypeID">Address type ID.</param>
    /// <returns>Returns address type description, empty if unknown.</returns>
    protected string GetAddrTypeStr(int addrTypeID)
    {
      // Unlisted types, including CSID/caller ID, give an empty string.
      string addrTypeStr = string.Empty;
      switch (addrTypeID)
      {
        case (int)AddressType.email:
          addrTypeStr = "email";
          break;
        case (int)AddressType.fax:
          addrTypeStr = "fax";
          break;
        case (int)AddressType.http:
          addrTypeStr = "http";
          break;
        case (int)AddressType.ftp:
          addrTypeStr = "ftp";
          break;
        case (int)AddressType.file:
          addrTypeStr = "file";
          break;
        case (int)AddressType.printer:
          addrTypeStr = "printer";
          break;
        case (int)AddressType.mobile:
          addrTypeStr = "mobile";
          break;
        case (int)AddressType.faxraw:
          addrTypeStr = "raw fax";
          break;
        case (int)AddressType.phone:
          addrTypeStr = "phone";
          break;
      }
      return addrTypeStr;
    }

      /// <summary>
      /// Log action.
      /// </summary>
      public void LogAction(BRIRONIX.Entity.Log.LogType logType, string sourceID, string secUserID)
      {
          // Only UserViewMsg sets the type code and replaces secUserID with the current user; any
          // other log type is written with type 0 and the caller's secUserID.
          int secType = 0;
          if (logType == Entity.Log.LogType.UserViewMsg)
          {
              secType = Convert.ToInt32(logType);
              secUserID = this._UserID.ToString();
          }
          // The action trail entry records the current user and IP address along with the source
          // ID.
          BRIRONIX.Log.LoggerManager.LogActionTrail(_ConnStr, secType, _UserID, secUserID, sourceID, _IPAddress);

      }
  }
}
