using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using BRIRONIX.BL;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BP.IF.Dir;
using BRIRONIX.DL.DC;
using BRIRONIX.EA.LDAP;
using BRIRONIX.Entity.AD;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Log;

namespace BRIRONIX.BP.Dir
{
    /// <summary>
    /// Directory sync: reads a domain's users from its external directory (LDAP / Active
    /// Directory, through ADSearcher with the domain's sync profile) and brings the domain's synced
    /// users in line: new directory users are created, known ones (same sync object ID) updated,
    /// and synced users no longer in the directory set inactive. The dispatcher runs AutoSync for
    /// the profiles due; AdminManager runs the read, the simulation and the full sync of one
    /// profile.
    /// </summary>
    public class ADSync : BaseManager, IADSync
    {
        #region Private declare

        /// <summary>
        /// Status a sync record ends with.
        /// </summary>
        private const int SyncCompleted = 1, SyncFailed = 2;

        /// <summary>
        /// Role of a new synced user, a standard user (ADSearcher's own default).
        /// </summary>
        private const int StandardUserRole = 4;

        /// <summary>
        /// Inbound route destination type of a user.
        /// </summary>
        private const int RouteToUser = 11;

        #endregion

        #region Constructor logic

        /// <summary>
        /// Runs as the system (user 0), as the dispatcher does.
        /// </summary>
        public ADSync(string ipAddr)
            : base(0, ipAddr)
        {
        }

        internal ADSync(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        {
        }

        #endregion

        #region Public logic

        /// <summary>
        /// Runs the automatic sync of every profile due under the given sync sign. A failed
        /// profile is logged and the others still run.
        /// </summary>
        public void AutoSync(string id)
        {
            List<ExtProfile> profileList;
            try
            {
                profileList = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetAutoSyncProfilList(id);
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.SYNCHRONIZATION, ErrorLevel.SYNC);
                throw ex;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.SYNCHRONIZATION, ErrorLevel.SYNC);
                throw new GARTEVIOException(Helper.ErrorCodeRef.GetExtProfile, Helper.ErrorDescRef.GetExtProfile, ex);
            }

            foreach (ExtProfile profile in profileList)
            {
                try
                {
                    Sync(profile, false, true);
                }
                catch (System.Exception ex)
                {
                    LoggerManager.LogError(_ConnStr, ex, ErrorGroup.SYNCHRONIZATION, ErrorLevel.SYNC);
                }
            }
        }

        #endregion

        #region Internal logic

        /// <summary>
        /// Connection to a directory server.
        /// </summary>
        /// <param name="provider">"header.provider", e.g. "AD.LDAP"</param>
        /// <param name="authType">a System.DirectoryServices.AuthenticationTypes name; blank takes
        /// the one of the directory header</param>
        internal static ADConnection CreateConnection(string provider, string server, string userName, string password, string authType)
        {
            ADProviderParser parser = new ADProviderParser(provider);
            AuthenticationTypes authTypes = string.IsNullOrWhiteSpace(authType) ? parser.AuthTypes
                : (AuthenticationTypes)Enum.Parse(typeof(AuthenticationTypes), authType);
            return new ADConnection(parser.DirHeader, parser.Provider, server, userName, password, authTypes);
        }

        /// <summary>
        /// Searches the profile's directory (server, account, domain, organisation units,
        /// security groups, filter) with the sync mapping of its provider.
        /// </summary>
        internal ReadResult Read(ExtProfile profile, string propToLoad, int sizeLimit)
        {
            return Read(profile, BRIRONIX.BL.Data.DataRetrieval.GetSyncMapList(profile.Provider), propToLoad, sizeLimit);
        }

        /// <summary>
        /// The search, with the provider's sync mapping already read.
        /// </summary>
        internal ReadResult Read(ExtProfile profile, List<SyncMap> syncMaps, string propToLoad, int sizeLimit)
        {
            ADSearcher searcher = new ADSearcher();
            searcher.Search(CreateConnection(profile.Provider, profile.Server, profile.UserName, profile.Password, profile.AuthType),
                profile.Domain, profile.OrganizationUnit, profile.SecurityGroup, profile.Filter, propToLoad, sizeLimit,
                syncMaps, profile.UserNameFormat, "TIF", profile.DefaultPreferAddrTypeID, StandardUserRole);

            return new ReadResult
            {
                ADUserList = searcher.ADUserList,
                SyncMapList = syncMaps,
                SearchPathList = searcher.SearchPaths.ToList(),
                SearchFilter = searcher.SearchFilter
            };
        }

        /// <summary>
        /// Syncs the profile's domain. A simulation changes nothing and writes no sync record, it
        /// only counts. A failure of the directory read ends the run: it is logged, kept in the
        /// sync record and returned in ErrorInfo; a failure on one user is logged, counted as
        /// aborted, and the run goes on.
        /// </summary>
        internal SyncResult Sync(ExtProfile profile, bool simulate, bool isAuto)
        {
            SyncResult result = new SyncResult();
            DateTime start = DateTime.UtcNow;
            BRIRONIX.BL.IF.Cfg.IExtProfileBL profileBL = ProviderBL.CreateExtProfileProvider(_UserID, _IPAddress, _ConnStr);
            long syncRecordID = simulate ? 0 : profileBL.CreateSyncRecord(profile, isAuto);

            try
            {
                ReadResult read = Read(profile, string.Empty, 0);
                result.LogList.Add(new SyncLog(SyncLogLevel.Info, string.Format("{0} directory user(s) found.", read.ADUserList.Count)));

                List<User> syncUserList = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetSyncUserList(profile.DomainID);
                foreach (ADUser adUser in read.ADUserList)
                {
                    result.TotalProcessedUsers++;
                    if (string.IsNullOrWhiteSpace(adUser.SyncObjectID) || string.IsNullOrWhiteSpace(adUser.ADUserName))
                    {
                        result.TotalSkippedUsers++;
                        result.LogList.Add(new SyncLog(SyncLogLevel.Info, string.Format("Skipped {0}: no user name or sync ID.", adUser.Path)));
                        continue;
                    }

                    User user = syncUserList.Find(u => u.SyncObjectID == adUser.SyncObjectID);
                    try
                    {
                        if (user == null)
                        {
                            if (!simulate)
                                CreateUser(profile, adUser);
                            result.TotalAddedUsers++;
                            result.LogList.Add(new SyncLog(SyncLogLevel.Info, string.Format("Added {0}.", adUser.ADUserName)));
                        }
                        else
                        {
                            user.ExistInAD = true;
                            if (!simulate)
                                UpdateUser(profile, user, adUser);
                            result.TotalUpdatedUsers++;
                            result.LogList.Add(new SyncLog(SyncLogLevel.Info, string.Format("Updated {0}.", user.UserName)));
                        }
                    }
                    catch (System.Exception ex)
                    {
                        result.TotalAbortedUsers++;
                        result.LogList.Add(new SyncLog(SyncLogLevel.Error, string.Format("{0}: {1}", adUser.ADUserName, ex.Message)));
                        LoggerManager.LogError(_ConnStr, ex, ErrorGroup.SYNCHRONIZATION, ErrorLevel.SYNC);
                    }
                }

                foreach (User user in syncUserList.Where(u => !u.ExistInAD && u.IsUserActive))
                {
                    if (!simulate)
                    {
                        user.IsUserActive = false;
                        ProviderBL.CreateUserProvider(_UserID, _IPAddress, _ConnStr).Update(user, true);
                    }
                    result.TotalInactivatedUsers++;
                    result.LogList.Add(new SyncLog(SyncLogLevel.Info, string.Format("Inactivated {0}.", user.UserName)));
                }

                if (!simulate)
                    profileBL.UpdateSyncRecord(syncRecordID, SyncCompleted, string.Empty);
            }
            catch (System.Exception ex)
            {
                GARTEVIOException gex = ex as GARTEVIOException;
                result.ErrorInfo = gex == null ? ex.Message : gex.Description;
                result.LogList.Add(new SyncLog(SyncLogLevel.Error, result.ErrorInfo));
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.SYNCHRONIZATION, ErrorLevel.SYNC);
                if (!simulate)
                    profileBL.UpdateSyncRecord(syncRecordID, SyncFailed, result.ErrorInfo);
            }

            result.ProcessingTime = (float)(DateTime.UtcNow - start).TotalSeconds;
            return result;
        }

        #endregion

        #region Private logic

        /// <summary>
        /// Creates the user with the profile's default password, its self contact in its own
        /// address book and the contact's addresses.
        /// </summary>
        private void CreateUser(ExtProfile profile, ADUser adUser)
        {
            ContactAddress primaryEmail = adUser.UserContact.AddressList.Find(a => a.AddressTypeID == (int)AddressType.email && a.IsPrimary);
            User user = new User
            {
                DomainID = profile.DomainID,
                UserName = adUser.ADUserName,
                Password = profile.DefaultUserPassword,
                RoleID = adUser.RoleID,
                IsExternalAuth = profile.IsExtAuthOn,
                IsUserActive = true,
                SyncObjectID = adUser.SyncObjectID,
                SyncUserName = adUser.SyncUserName,
                Description = adUser.Description
            };
            ProviderBL.CreateUserProvider(_UserID, _IPAddress, _ConnStr).Create(user, primaryEmail == null ? string.Empty : primaryEmail.CanonicalAddress);

            BRIRONIX.BL.IF.Dir.IAddrBookBL abBL = ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _ConnStr);
            Contact contact = adUser.UserContact;
            contact.UserID = user.UserID;
            contact.DomainID = user.DomainID;
            contact.AddrBookID = user.AddrBookID;
            contact.IsSelfContact = true;
            contact.ContactTypeID = (int)ContactType.Individual;
            contact.SyncObjectID = adUser.SyncObjectID;
            long contactID = abBL.CreateContact(contact);
            foreach (ContactAddress address in contact.AddressList)
            {
                address.ContactID = contactID;
                abBL.CreateAddress(address);
            }

            if (profile.NewUserInboundRouteHandle > 0)
                SaveRoute(profile, adUser, user.UserID);
        }

        /// <summary>
        /// Brings the user, its self contact and its synced addresses (one a type) in line with
        /// the directory; a user back in the directory is active again.
        /// </summary>
        private void UpdateUser(ExtProfile profile, User user, ADUser adUser)
        {
            user.SyncUserName = adUser.SyncUserName;
            user.Description = adUser.Description;
            user.IsUserActive = true;
            ProviderBL.CreateUserProvider(_UserID, _IPAddress, _ConnStr).Update(user, true);

            IABRetrieval abRetr = ProviderBL.CreateABRetrProvider(_ConnStr);
            BRIRONIX.BL.IF.Dir.IAddrBookBL abBL = ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _ConnStr);
            Contact contact = abRetr.GetSelfContactByUser(user.UserID);
            contact.DisplayName = adUser.UserContact.DisplayName;
            contact.FirstName = adUser.UserContact.FirstName;
            contact.MiddleName = adUser.UserContact.MiddleName;
            contact.LastName = adUser.UserContact.LastName;
            contact.CompName = adUser.UserContact.CompName;
            abBL.UpdateContact(contact);

            List<ContactAddress> storedList = abRetr.GetAddrListByContact(contact.ContactID);
            foreach (ContactAddress address in adUser.UserContact.AddressList)
            {
                ContactAddress stored = storedList.Find(a => a.AddressTypeID == address.AddressTypeID && a.IsSync);
                address.ContactID = contact.ContactID;
                if (stored == null)
                {
                    abBL.CreateAddress(address);
                }
                else
                {
                    address.AddressID = stored.AddressID;
                    abBL.UpdateAddress(address);
                }
            }

            if (profile.ExistUserInboundRouteHandle > 0)
                SaveRoute(profile, adUser, user.UserID);
        }

        /// <summary>
        /// Inbound route to the user by its routing digits (the last MaxLength of them, the
        /// profile's PrefixAppend in front), kept under the user's sync object ID.
        /// </summary>
        private void SaveRoute(ExtProfile profile, ADUser adUser, long userID)
        {
            string digits = adUser.RoutingDigits ?? string.Empty;
            if (string.IsNullOrWhiteSpace(digits))
                return;
            if (profile.MaxLength > 0 && digits.Length > profile.MaxLength)
                digits = digits.Substring(digits.Length - profile.MaxLength);

            BRIRONIX.BL.IF.Fax.IRouteRule routeBL = ProviderBL.CreateRouteRuleProvider(_UserID, _IPAddress, _ConnStr);
            IBRoute route = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetInboundRouteBySyncObj(adUser.SyncObjectID);
            bool isNew = route == null;
            if (isNew)
            {
                route = new IBRoute
                {
                    IsActive = true,
                    DestTypeID = RouteToUser,
                    SyncObjectID = adUser.SyncObjectID,
                    ValidBeginTime = string.Empty,
                    ValidDay = string.Empty,
                    ValidEndTime = string.Empty
                };
            }
            route.Priority = profile.Priority;
            route.DestExprID = userID.ToString();
            route.RouteByString = string.Format("{0}{1}", profile.PrefixAppend, digits);
            if (isNew)
                routeBL.CreateInbound(route);
            else
                routeBL.UpdateInbound(route);
        }

        #endregion
    }
}
