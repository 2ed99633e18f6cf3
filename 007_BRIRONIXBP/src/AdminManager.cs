/*
 * Administrator business layer: each public method gets a BL provider from ProviderBL (or uses
 * MsgAction, ADSync, the Xporter or Importer), calls it once or in a loop over a list, and runs
 * that work through Execute. Execute logs a failure under the method's error group and level, then
 * passes it on as a GARTEVIOException whose code and text were chosen before the call. Save
 * methods choose create or update by a zero ID on the entity, except the directory sync and purge
 * profiles, which look up the domain's stored profile. Several saves run in stages (publication
 * then entries, user then settings, group then members, channel group then assignments), each
 * stage in its own Execute, so a later stage fails with its own code after the earlier stage has
 * already returned. The caller's user ID, address, culture, connection string and role come from
 * the DirManager base and are handed to every provider created here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using BRIRONIX.BL;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BP.Helper;
using BRIRONIX.BP.IF.Dir;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.AD;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Log;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Uti;
using BRIRONIX.Log;

namespace BRIRONIX.BP
{
    /// <summary>
    /// Business layer of an administrator: server, domain, user, routing, fax agent, queue and log
    /// maintenance, on top of the directory and message list actions of DirManager. Every job goes
    /// through the BL class ProviderBL creates for it; a failure is logged under its error group
    /// and reaches the caller as a GARTEVIOException with the code and text of ErrorCodeRef and
    /// ErrorDescRef.
    /// </summary>
    public class AdminManager : DirManager, IAdminManager
    {
        #region Constructor logic

        /// <summary>
        /// Loads the user like every DirManager, and refuses a user whose role is not an
        /// administrator (1 server, 2 domain administrator).
        /// </summary>
        public AdminManager(long userID, string ipAddr)
            : base(userID, ipAddr)
        {
            // The base constructor has already loaded the caller's role into _RoleID, so this
            // check sees the stored role. Any role above 2, such as 3 or 4, throws here, and no
            // AdminManager is built for that user.
            if (_RoleID > 2)
                throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, ErrorDescRef.InvalidAdmin);
        }

        #endregion

        #region Setting

        /// <summary>
        /// Server settings and domain permissions are for the server administrator (role 1) only.
        /// </summary>
        public void SaveSetting(DomainConfigType cfgType, List<DomainConfig> configList)
        {
            // The error code and text depend only on cfgType and the apply-all flag (false here),
            // so they are fixed before the job runs; GetSettingError holds the mapping.
            int errCode; string errDesc;
            GetSettingError(cfgType, false, out errCode, out errDesc);
            Execute(() =>
            {
                // The role check runs inside Execute, so a refused domain administrator is logged
                // under CONFIG/UPDATE. InvalidAdmin is already a GARTEVIOException, so Execute
                // passes it on unchanged instead of replacing it with the setting's code.
                CheckServerAdmin(cfgType);
                // One config provider serves the whole list. Configs are written in list order,
                // and a failure ends the loop, so the configs after it are not written. An empty
                // list writes nothing but still goes through the role check.
                BRIRONIX.BL.IF.Cfg.IConfigBL configBL = ProviderBL.CreateConfigProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (DomainConfig config in configList)
                    configBL.UpdateDomain(config);
            }, ErrorGroup.CONFIG, ErrorLevel.UPDATE, errCode, errDesc);
        }

        /// <summary>
        /// Each setting is applied to its domain, its sub domains and their users.
        /// </summary>
        public void ApplyToAll(DomainConfigType cfgType, List<DomainConfig> configList)
        {
            int errCode; string errDesc;
            // With applyAll true, GetSettingError picks the ApplyAll code and text, except for
            // DomainCustomRule, which has a single code for both cases.
            GetSettingError(cfgType, true, out errCode, out errDesc);
            Execute(() =>
            {
                // The same role rule as SaveSetting applies: only role 1 may push server settings
                // or domain permissions down the tree.
                CheckServerAdmin(cfgType);
                BRIRONIX.BL.IF.Cfg.IConfigBL configBL = ProviderBL.CreateConfigProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // The second argument to ApplyToAll is always true from here. Each config is
                // pushed by its own call, in list order, and a failure stops the rest.
                foreach (DomainConfig config in configList)
                    configBL.ApplyToAll(config, true);
            }, ErrorGroup.CONFIG, ErrorLevel.UPDATE, errCode, errDesc);
        }

        #endregion

        #region Document store

        /// <summary>
        /// Creates or updates a document store, deciding by a StorageID of 0.
        /// </summary>
        public void SaveDocStore(DocStore docStore)
        {
            // The zero-ID test is made once, before Execute, so the error level, code and text
            // always match the branch the job takes. Example: StorageID 0 gives CREATE with
            // DocStoreCr, and StorageID 5 gives UPDATE with DocStoreUp.
            bool isNew = docStore.StorageID == 0;
            Execute(() =>
            {
                BRIRONIX.BL.IF.Doc.IDocStoreBL storeBL = ProviderBL.CreateDocStoreProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    storeBL.Create(docStore);
                else
                    storeBL.Update(docStore);
            }, ErrorGroup.STORAGE, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.DocStoreCr : ErrorCodeRef.DocStoreUp, isNew ? ErrorDescRef.DocStoreCr : ErrorDescRef.DocStoreUp);
        }

        /// <summary>
        /// Deletes one document store by ID.
        /// </summary>
        public void DeleteDocStore(int storageID)
        {
            // A failing Delete is logged under STORAGE/DELETE and reaches the caller as
            // DocStoreDel, unless it was already a GARTEVIOException.
            Execute(() => ProviderBL.CreateDocStoreProvider(_UserID, _IPAddress, _Culture, _ConnStr).Delete(storageID),
                ErrorGroup.STORAGE, ErrorLevel.DELETE, ErrorCodeRef.DocStoreDel, ErrorDescRef.DocStoreDel);
        }

        /// <summary>
        /// Deletes several document stores through one provider.
        /// </summary>
        public void DeleteDocStoreList(List<int> storageList)
        {
            // A null list throws NullReferenceException at the foreach, and Execute wraps it as
            // DocStoreDelList. An empty list deletes nothing. A failure on one ID ends the loop,
            // so the IDs after it are not tried.
            Execute(() =>
            {
                BRIRONIX.BL.IF.Doc.IDocStoreBL storeBL = ProviderBL.CreateDocStoreProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int storageID in storageList)
                    storeBL.Delete(storageID);
            }, ErrorGroup.STORAGE, ErrorLevel.DELETE, ErrorCodeRef.DocStoreDelList, ErrorDescRef.DocStoreDelList);
        }

        #endregion

        #region Email map

        /// <returns>The ID of the mapping, new or saved.</returns>
        public int SaveEmailMap(EmailMap emailMap)
        {
            // A MapID of 0 means a new mapping, and the same flag picks the error level, code and
            // text.
            bool isNew = emailMap.MapID == 0;
            // For a create, the ID returned by Create becomes the result. For an update, the
            // result is emailMap.MapID exactly as the caller sent it.
            return Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.IEmailMapBL mapBL = ProviderBL.CreateEmailMapProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    return mapBL.Create(emailMap);
                mapBL.Update(emailMap);
                return emailMap.MapID;
            }, ErrorGroup.EMAILMAP, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.EmailMapCr : ErrorCodeRef.EmailMapUp, isNew ? ErrorDescRef.EmailMapCr : ErrorDescRef.EmailMapUp);
        }

        /// <summary>
        /// Deletes one email mapping by ID.
        /// </summary>
        public void DeleteEmailMap(int emailMapID)
        {
            Execute(() => ProviderBL.CreateEmailMapProvider(_UserID, _IPAddress, _Culture, _ConnStr).Delete(emailMapID),
                ErrorGroup.EMAILMAP, ErrorLevel.DELETE, ErrorCodeRef.EmailMapDel, ErrorDescRef.EmailMapDel);
        }

        /// <summary>
        /// Deletes email mappings one by one in list order. As with document stores, a failure
        /// stops the loop and is reported as EmailMapDelList.
        /// </summary>
        public void DeleteEmailMapList(List<int> emailMapList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.IEmailMapBL mapBL = ProviderBL.CreateEmailMapProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int mapID in emailMapList)
                    mapBL.Delete(mapID);
            }, ErrorGroup.EMAILMAP, ErrorLevel.DELETE, ErrorCodeRef.EmailMapDelList, ErrorDescRef.EmailMapDelList);
        }

        #endregion

        #region Inbound route

        /// <summary>
        /// A route whose routing info another route already holds is refused (IBRouteDup).
        /// </summary>
        public void SaveIBRoute(IBRoute route)
        {
            // IBRouteID 0 marks a new inbound route.
            bool isNew = route.IBRouteID == 0;
            Execute(() =>
            {
                // The duplicate check runs for updates as well as creates, and before anything is
                // written. IBRouteDup is a GARTEVIOException, so Execute logs it under
                // INBOUND_ROUTE and passes it on unchanged rather than mapping it to IBRouteCr or
                // IBRouteUp. ImportUser relies on this check for the routes it builds.
                if (ProviderBL.CreateFaxRetrProvider(_ConnStr).IsIBRouteDuplicate(route))
                    throw new GARTEVIOException(ErrorCodeRef.IBRouteDup, ErrorDescRef.IBRouteDup);

                // The duplicate check uses a retrieval provider built from the connection string
                // alone. The write uses a rule provider carrying the caller's identity.
                BRIRONIX.BL.IF.Fax.IRouteRule routeBL = ProviderBL.CreateRouteRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    routeBL.CreateInbound(route);
                else
                    routeBL.UpdateInbound(route);
            }, ErrorGroup.INBOUND_ROUTE, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.IBRouteCr : ErrorCodeRef.IBRouteUp, isNew ? ErrorDescRef.IBRouteCr : ErrorDescRef.IBRouteUp);
        }

        /// <summary>
        /// Deletes one inbound route by ID.
        /// </summary>
        public void DeleteIBRoute(int routeID)
        {
            Execute(() => ProviderBL.CreateRouteRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr).DeleteInbound(routeID),
                ErrorGroup.INBOUND_ROUTE, ErrorLevel.DELETE, ErrorCodeRef.IBRouteDel, ErrorDescRef.IBRouteDel);
        }

        /// <summary>
        /// Deletes inbound routes one at a time in list order. A failure ends the loop with
        /// IBRouteDelList, and the IDs after it are not tried.
        /// </summary>
        public void DeleteIBRouteList(List<int> routeList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IRouteRule routeBL = ProviderBL.CreateRouteRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int routeID in routeList)
                    routeBL.DeleteInbound(routeID);
            }, ErrorGroup.INBOUND_ROUTE, ErrorLevel.DELETE, ErrorCodeRef.IBRouteDelList, ErrorDescRef.IBRouteDelList);
        }

        #endregion

        #region Outbound route

        /// <summary>
        /// Creates or updates an outbound route, deciding by an OBRouteID of 0.
        /// </summary>
        public void SaveOBRoute(OBRoute route)
        {
            bool isNew = route.OBRouteID == 0;
            Execute(() =>
            {
                // Unlike SaveIBRoute, no duplicate check is made before an outbound route is
                // written.
                BRIRONIX.BL.IF.Fax.IRouteRule routeBL = ProviderBL.CreateRouteRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    routeBL.CreateOutbound(route);
                else
                    routeBL.UpdateOutbound(route);
            }, ErrorGroup.OUTBOUND_ROUTE, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.OBRouteCr : ErrorCodeRef.OBRouteUp, isNew ? ErrorDescRef.OBRouteCr : ErrorDescRef.OBRouteUp);
        }

        /// <summary>
        /// Deletes one outbound route by ID.
        /// </summary>
        public void DeleteOBRoute(int routeID)
        {
            Execute(() => ProviderBL.CreateRouteRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr).DeleteOutbound(routeID),
                ErrorGroup.OUTBOUND_ROUTE, ErrorLevel.DELETE, ErrorCodeRef.OBRouteDel, ErrorDescRef.OBRouteDel);
        }

        /// <summary>
        /// Deletes outbound routes in list order. A failure stops the loop and is reported as
        /// OBRouteDelList.
        /// </summary>
        public void DeleteOBRouteList(List<int> routeList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IRouteRule routeBL = ProviderBL.CreateRouteRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int routeID in routeList)
                    routeBL.DeleteOutbound(routeID);
            }, ErrorGroup.OUTBOUND_ROUTE, ErrorLevel.DELETE, ErrorCodeRef.OBRouteDelList, ErrorDescRef.OBRouteDelList);
        }

        /// <summary>
        /// Creates or updates one outbound route attempt, deciding by an AttemptID of 0.
        /// </summary>
        public void SaveOBRouteAttempt(OBRouteAttempt attempt)
        {
            bool isNew = attempt.AttemptID == 0;
            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IRouteRule routeBL = ProviderBL.CreateRouteRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    routeBL.CreateOutboundAttempt(attempt);
                else
                    routeBL.UpdateOutboundAttempt(attempt);
            }, ErrorGroup.OUTBOUND_ROUTE_ATTEMPT, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.OBRouteAttemptCr : ErrorCodeRef.OBRouteAttemptUp, isNew ? ErrorDescRef.OBRouteAttemptCr : ErrorDescRef.OBRouteAttemptUp);
        }

        /// <summary>
        /// moveCmd is passed to the swap procedure as it is.
        /// </summary>
        public void SwapOBRouteAttempt(int attemptID, int moveCmd)
        {
            // Only the attempt ID and the command reach SwapOutboundAttempt. A failure is logged
            // under OUTBOUND_ROUTE_ATTEMPT at level UPDATE.
            Execute(() => ProviderBL.CreateRouteRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr).SwapOutboundAttempt(attemptID, moveCmd),
                ErrorGroup.OUTBOUND_ROUTE_ATTEMPT, ErrorLevel.UPDATE, ErrorCodeRef.OBRouteAttemptSwap, ErrorDescRef.OBRouteAttemptSwap);
        }

        /// <summary>
        /// Deletes one outbound route attempt by ID.
        /// </summary>
        public void DeleteOBRouteAttempt(int attemptID)
        {
            Execute(() => ProviderBL.CreateRouteRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr).DeleteOutboundAttempt(attemptID),
                ErrorGroup.OUTBOUND_ROUTE_ATTEMPT, ErrorLevel.DELETE, ErrorCodeRef.OBRouteAttemptDel, ErrorDescRef.OBRouteAttemptDel);
        }

        /// <summary>
        /// Deletes attempts in list order through one rule provider. A failure stops the loop and
        /// is reported as OBRouteAttemptDelList.
        /// </summary>
        public void DeleteOBRouteAttemptList(List<int> attemptList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IRouteRule routeBL = ProviderBL.CreateRouteRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int attemptID in attemptList)
                    routeBL.DeleteOutboundAttempt(attemptID);
            }, ErrorGroup.OUTBOUND_ROUTE_ATTEMPT, ErrorLevel.DELETE, ErrorCodeRef.OBRouteAttemptDelList, ErrorDescRef.OBRouteAttemptDelList);
        }

        #endregion

        #region Printer

        /// <summary>
        /// Creates or updates a printer, deciding by a PrinterID of 0.
        /// </summary>
        public void SavePrinter(Printer printer)
        {
            bool isNew = printer.PrinterID == 0;
            Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.IPrinterBL printerBL = ProviderBL.CreatePrinterProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    printerBL.Create(printer);
                else
                    printerBL.Update(printer);
            }, ErrorGroup.PRINTER, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.PrinterCr : ErrorCodeRef.PrinterUp, isNew ? ErrorDescRef.PrinterCr : ErrorDescRef.PrinterUp);
        }

        /// <summary>
        /// Deletes one printer by ID.
        /// </summary>
        public void DeletePrinter(int printerID)
        {
            Execute(() => ProviderBL.CreatePrinterProvider(_UserID, _IPAddress, _Culture, _ConnStr).Delete(printerID),
                ErrorGroup.PRINTER, ErrorLevel.DELETE, ErrorCodeRef.PrinterDel, ErrorDescRef.PrinterDel);
        }

        /// <summary>
        /// Prints the printer's banner page only, as a test page.
        /// </summary>
        /// <returns>The number of pages printed.</returns>
        public int TestPrinting(Printer printer)
        {
            // The count returned by PrintMsgNetwork passes through Execute<int> unchanged. A print
            // failure is logged under PRINTER/TEST and reaches the caller as PrinterTest.
            return Execute(() =>
            {
                // A new MsgAction is built for each test with the caller's identity and connection
                // string.
                MsgAction msgAction = new MsgAction(_UserID, _IPAddress, _Culture, _ConnStr);
                return msgAction.PrintMsgNetwork(0, false, printer, null, (int)Printer.WithBanner.BANNER_ONLY);
            }, ErrorGroup.PRINTER, ErrorLevel.TEST, ErrorCodeRef.PrinterTest, ErrorDescRef.PrinterTest);
        }

        /// <summary>
        /// Deletes printers in list order. A failure stops the loop and is reported as
        /// PrinterDelList.
        /// </summary>
        public void DeletePrinterList(List<int> printerList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.IPrinterBL printerBL = ProviderBL.CreatePrinterProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int printerID in printerList)
                    printerBL.Delete(printerID);
            }, ErrorGroup.PRINTER, ErrorLevel.DELETE, ErrorCodeRef.PrinterDelList, ErrorDescRef.PrinterDelList);
        }

        #endregion

        #region Black list

        /// <summary>
        /// Saves the publication, then each entry under it (new entries have BLeID 0).
        /// </summary>
        /// <returns>The publication ID.</returns>
        public long SaveBLPub(BlackListPub blPub, List<BlackListEntry> entryList)
        {
            bool isNew = blPub.BLpID == 0;
            // Stage one saves the publication. Example: a new publication (BLpID 0) gets the ID
            // CreateBLPub returns, say 41, and an existing publication keeps its own BLpID.
            long blpID = Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.IBlackListBL blBL = ProviderBL.CreateBlackListProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    return blBL.CreateBLPub(blPub);
                blBL.UpdateBLPub(blPub);
                return blPub.BLpID;
            }, ErrorGroup.BLACKLIST, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.BLPubCr : ErrorCodeRef.BLPubUp, isNew ? ErrorDescRef.BLPubCr : ErrorDescRef.BLPubUp);

            // Stage two runs in its own Execute after the publication save has returned. If an
            // entry fails, the caller gets BLEntryCr, and the publication ID is not returned.
            Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.IBlackListBL blBL = ProviderBL.CreateBlackListProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (BlackListEntry entry in entryList)
                {
                    // Each entry's BLpID is overwritten with blpID before it is written. With the
                    // example above, every entry is written under 41, whatever publication ID it
                    // carried.
                    entry.BLpID = blpID;
                    // A BLeID of 0 creates the entry; any other value updates it. Entries are
                    // processed in list order, and a failure stops the rest.
                    if (entry.BLeID == 0)
                        blBL.CreateEntry(entry);
                    else
                        blBL.UpdateEntry(entry);
                }
            }, ErrorGroup.BLACKLIST_ENTRY, ErrorLevel.CREATE, ErrorCodeRef.BLEntryCr, ErrorDescRef.BLEntryCr);

            return blpID;
        }

        /// <summary>
        /// Deletes one blacklist publication by ID.
        /// </summary>
        public void DeleteBLPub(int bLPubID)
        {
            Execute(() => ProviderBL.CreateBlackListProvider(_UserID, _IPAddress, _Culture, _ConnStr).DeleteBLPub(bLPubID),
                ErrorGroup.BLACKLIST, ErrorLevel.DELETE, ErrorCodeRef.BLPubDel, ErrorDescRef.BLPubDel);
        }

        /// <summary>
        /// Deletes publications in list order. A failure stops the loop and is reported as
        /// BLPubDelList.
        /// </summary>
        public void DeleteBLPubList(List<int> bLPubList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.IBlackListBL blBL = ProviderBL.CreateBlackListProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int blpID in bLPubList)
                    blBL.DeleteBLPub(blpID);
            }, ErrorGroup.BLACKLIST, ErrorLevel.DELETE, ErrorCodeRef.BLPubDelList, ErrorDescRef.BLPubDelList);
        }

        /// <summary>
        /// subscribeList holds the subscribers (user or domain IDs) to add to the publication;
        /// unsubscribeList holds the subscription IDs to remove.
        /// </summary>
        public void BLSubscription(long blpID, List<long> subscribeList, List<long> unsubscribeList)
        {
            // Subscriptions are created before any are removed. If a create fails, the removal
            // stage never runs, because the exception leaves the method.
            Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.IBlackListBL blBL = ProviderBL.CreateBlackListProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // Every new subscription is created active and tied to blpID. An empty
                // subscribeList creates nothing.
                foreach (long subscriberID in subscribeList)
                    blBL.CreateBLSubs(new BlackListSub { BLpID = blpID, SubscriberID = subscriberID, IsActive = true });
            }, ErrorGroup.BLACKLIST, ErrorLevel.SUBSCRIBE, ErrorCodeRef.BLSubCr, ErrorDescRef.BLSubCr);

            // The removal stage has its own error level (UNSUBSCRIBE) and code (BLSubDel). An
            // empty unsubscribeList removes nothing.
            Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.IBlackListBL blBL = ProviderBL.CreateBlackListProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (long blsID in unsubscribeList)
                    blBL.DeleteBLSubs(blsID);
            }, ErrorGroup.BLACKLIST, ErrorLevel.UNSUBSCRIBE, ErrorCodeRef.BLSubDel, ErrorDescRef.BLSubDel);
        }

        #endregion

        #region Directory sync

        /// <summary>
        /// A domain has at most one profile: it is updated when the domain has one, else created.
        /// </summary>
        public void SaveDirectorySync(ExtProfile extProfile)
        {
            // isNew starts true and is reset inside the job. The error level and code are UPDATE
            // and DirSyncUp whichever branch runs.
            bool isNew = true;
            Execute(() =>
            {
                // The lookup passes extProfile.DomainID, so the domain, not a profile ID, decides
                // between Create and Update.
                isNew = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetExtProfileByID(extProfile.DomainID) == null;
                BRIRONIX.BL.IF.Cfg.IExtProfileBL profileBL = ProviderBL.CreateExtProfileProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    profileBL.Create(extProfile);
                else
                    profileBL.Update(extProfile);
            }, ErrorGroup.EXTERNAL_PROFILE, ErrorLevel.UPDATE, ErrorCodeRef.DirSyncUp, ErrorDescRef.DirSyncUp);
        }

        /// <summary>
        /// Binds to the directory server with the given account.
        /// </summary>
        /// <param name="provider">"header.provider", e.g. "AD.LDAP"</param>
        public bool TestSyncAuthentication(string provider, string server, string userName, string password)
        {
            // A connection is built from the given values alone (the last argument is null), and
            // nothing is stored. The bool returned by Authentication is the result, and a thrown
            // failure becomes DirSyncTest.
            return Execute(() => Dir.ADSync.CreateConnection(provider, server, userName, password, null).Authentication(),
                ErrorGroup.EXTERNAL_PROFILE, ErrorLevel.TEST, ErrorCodeRef.DirSyncTest, ErrorDescRef.DirSyncTest);
        }

        /// <summary>
        /// Reads entries from the directory server for the given profile, without saving anything
        /// here.
        /// </summary>
        public ReadResult ReadDirectorySync(ExtProfile extProfile, string propToLoad, int sizeLimit)
        {
            // A new ADSync is built for each call with the caller's identity. propToLoad and
            // sizeLimit are passed unchanged.
            return Execute(() => new Dir.ADSync(_UserID, _IPAddress, _ConnStr).Read(extProfile, propToLoad, sizeLimit),
                ErrorGroup.SYNCHRONIZATION, ErrorLevel.RETRIEVE, ErrorCodeRef.DirSyncRead, ErrorDescRef.DirSyncRead);
        }

        public SyncResult SimulateSync(ExtProfile extProfile)
        {
            // SimulateSync, FullExecution and AutoExecution call the same Sync and differ only in
            // its two flags. This call passes true,false, the full run passes false,false, and the
            // automatic run passes false,true.
            return Execute(() => new Dir.ADSync(_UserID, _IPAddress, _ConnStr).Sync(extProfile, true, false),
                ErrorGroup.SYNCHRONIZATION, ErrorLevel.SIMULATE, ErrorCodeRef.DirSyncSimulate, ErrorDescRef.DirSyncSimulate);
        }

        public SyncResult FullExecution(ExtProfile extProfile)
        {
            // The SyncResult is returned as Sync gives it. A failure is logged under
            // SYNCHRONIZATION/SYNC and reported as DirSyncFull.
            return Execute(() => new Dir.ADSync(_UserID, _IPAddress, _ConnStr).Sync(extProfile, false, false),
                ErrorGroup.SYNCHRONIZATION, ErrorLevel.SYNC, ErrorCodeRef.DirSyncFull, ErrorDescRef.DirSyncFull);
        }

        public void AutoExecution(ExtProfile extProfile)
        {
            // The automatic run discards Sync's result. It logs under SYNC with the same code and
            // text as the full run.
            Execute(() => new Dir.ADSync(_UserID, _IPAddress, _ConnStr).Sync(extProfile, false, true),
                ErrorGroup.SYNCHRONIZATION, ErrorLevel.SYNC, ErrorCodeRef.DirSyncFull, ErrorDescRef.DirSyncFull);
        }

        #endregion

        #region Tracking

        /// <summary>
        /// Creates or updates a tracking configuration and returns its ID.
        /// </summary>
        public long SaveTrackConfig(TrackCfg trackCfg)
        {
            bool isNew = trackCfg.TrackCfgID == 0;
            // For a create, the ID from CreateConfig is returned. For an update,
            // trackCfg.TrackCfgID is returned as the caller sent it.
            return Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.ITrackBL trackBL = ProviderBL.CreateTrackProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    return trackBL.CreateConfig(trackCfg);
                trackBL.UpdateConfig(trackCfg);
                return trackCfg.TrackCfgID;
            }, ErrorGroup.TRACK, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.TrackCfgCr : ErrorCodeRef.TrackCfgUp, isNew ? ErrorDescRef.TrackCfgCr : ErrorDescRef.TrackCfgUp);
        }

        /// <summary>
        /// Deletes tracking configurations in list order. A failure stops the loop and is reported
        /// as TrackCfgDelList.
        /// </summary>
        public void DeleteTrackConfigList(List<long> trackCfgList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.ITrackBL trackBL = ProviderBL.CreateTrackProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (long cfgID in trackCfgList)
                    trackBL.DeleteConfig(cfgID);
            }, ErrorGroup.TRACK, ErrorLevel.DELETE, ErrorCodeRef.TrackCfgDelList, ErrorDescRef.TrackCfgDelList);
        }

        /// <summary>
        /// Creates or updates a tracking dictionary and returns its ID. The choice is made by a
        /// DictionaryID of 0, and the same flag picks the error level and code.
        /// </summary>
        public int SaveTrackDictionary(TrackDict trackDict)
        {
            bool isNew = trackDict.DictionaryID == 0;
            return Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.ITrackBL trackBL = ProviderBL.CreateTrackProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    return trackBL.CreateDict(trackDict);
                trackBL.UpdateDict(trackDict);
                return trackDict.DictionaryID;
            }, ErrorGroup.TRACK_DICTIONARY, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.TrackDictCr : ErrorCodeRef.TrackDictUp, isNew ? ErrorDescRef.TrackDictCr : ErrorDescRef.TrackDictUp);
        }

        /// <summary>
        /// Deletes tracking dictionaries in list order. A failure stops the loop with
        /// TrackDictDelList.
        /// </summary>
        public void DeleteTrackDictionaryList(List<int> trackDictList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.ITrackBL trackBL = ProviderBL.CreateTrackProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int dictID in trackDictList)
                    trackBL.DeleteDict(dictID);
            }, ErrorGroup.TRACK_DICTIONARY, ErrorLevel.DELETE, ErrorCodeRef.TrackDictDelList, ErrorDescRef.TrackDictDelList);
        }

        /// <summary>
        /// Creates or updates one dictionary value and returns its ID. The choice is made by a
        /// DictValueID of 0.
        /// </summary>
        public int SaveTrackDictEntry(TrackDictValue dictValue)
        {
            bool isNew = dictValue.DictValueID == 0;
            return Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.ITrackBL trackBL = ProviderBL.CreateTrackProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    return trackBL.CreateDictValue(dictValue);
                trackBL.UpdateDictValue(dictValue);
                return dictValue.DictValueID;
            }, ErrorGroup.TRACK_DICTIONARY_ENTRY, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.TrackDictValCr : ErrorCodeRef.TrackDictValUp, isNew ? ErrorDescRef.TrackDictValCr : ErrorDescRef.TrackDictValUp);
        }

        /// <summary>
        /// Deletes dictionary values in list order through one provider. A failure stops the loop
        /// with TrackDictValDelList.
        /// </summary>
        public void DeleteTrackEntryList(List<int> list)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.ITrackBL trackBL = ProviderBL.CreateTrackProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int dictValueID in list)
                    trackBL.DeleteDictValue(dictValueID);
            }, ErrorGroup.TRACK_DICTIONARY_ENTRY, ErrorLevel.DELETE, ErrorCodeRef.TrackDictValDelList, ErrorDescRef.TrackDictValDelList);
        }

        #endregion

        #region Domain custom dialing rule

        /// <summary>
        /// A new rule is created; for an existing one only its active flag is saved.
        /// </summary>
        public void SaveDmnCustomDialingRule(DomainCustomRule customRule)
        {
            bool isNew = customRule.CustomID == 0;
            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IDialingRule ruleBL = ProviderBL.CreateDialRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // On create, the new ID is written back into customRule.CustomID, so the caller's
                // object holds it after the call. On update, only CustomID and IsActive reach
                // UpdateDomain, so other fields the caller changed are not saved.
                if (isNew)
                    customRule.CustomID = ruleBL.CreateDomain(customRule);
                else
                    ruleBL.UpdateDomain(customRule.CustomID, customRule.IsActive);
            }, ErrorGroup.DomainCustomRule, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.DomainCDRCr : ErrorCodeRef.DomainCDRUp, isNew ? ErrorDescRef.DomainCDRCr : ErrorDescRef.DomainCDRUp);
        }

        /// <summary>
        /// Moves a domain rule by the given command.
        /// </summary>
        public void SwapDmnCustomDialingRule(int customID, int moveCmd)
        {
            // SwapDomain receives the rule ID and the move command unchanged.
            Execute(() => ProviderBL.CreateDialRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr).SwapDomain(customID, moveCmd),
                ErrorGroup.DomainCustomRule, ErrorLevel.UPDATE, ErrorCodeRef.DomainCDRSwap, ErrorDescRef.DomainCDRSwap);
        }

        /// <summary>
        /// Sets a domain rule's sequence.
        /// </summary>
        public void MoveDmnCustomDialingRule(int customID, int seq)
        {
            // seq is passed to MoveDomain unchanged.
            Execute(() => ProviderBL.CreateDialRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr).MoveDomain(customID, seq),
                ErrorGroup.DomainCustomRule, ErrorLevel.UPDATE, ErrorCodeRef.DomainCDRMove, ErrorDescRef.DomainCDRMove);
        }

        /// <summary>
        /// Deletes one domain custom rule by ID.
        /// </summary>
        public void DeleteDmnCustomDialingRule(int customID)
        {
            Execute(() => ProviderBL.CreateDialRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr).DeleteDomain(customID),
                ErrorGroup.DomainCustomRule, ErrorLevel.DELETE, ErrorCodeRef.DomainCDRDel, ErrorDescRef.DomainCDRDel);
        }

        /// <summary>
        /// One rule a line, as ExportDmnCustomDialingRule writes it.
        /// </summary>
        public void ImportDmnCustomDialingRule(long domainID, string importStr)
        {
            // Every line becomes a new rule for domainID, and no existing rule is updated or
            // removed here, so importing the same text twice asks for each rule to be created
            // twice. Rules are created in line order, and a failure stops at that line, so the
            // later lines are not created.
            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IDialingRule ruleBL = ProviderBL.CreateDialRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (string[] rule in ReadCustomRules(importStr))
                {
                    // ReadCustomRules always yields four fields, so indexes 0 to 3 always exist.
                    // Example: the line "9,,1" gives DialString "9", an empty ReplaceWith,
                    // AppendWith "1" and, with the fourth field defaulting to "1", IsActive true.
                    ruleBL.CreateDomain(new DomainCustomRule { DomainID = domainID, DialString = rule[0], ReplaceWith = rule[1], AppendWith = rule[2], IsActive = ToActive(rule[3]) });
                }
            }, ErrorGroup.DomainCustomRule, ErrorLevel.IMPORT, ErrorCodeRef.DomainCDRImport, ErrorDescRef.DomainCDRImport);
        }

        /// <summary>
        /// Exports a domain's custom rules as UTF-8 text bytes.
        /// </summary>
        public byte[] ExportDmnCustomDialingRule(long domainID)
        {
            // Each rule becomes its four fields in the order the import reads them. IsActive is
            // written as 1 or 0, which ToActive reads back to the same flag.
            return Execute(() => WriteCustomRules(ProviderBL.CreateFaxRetrProvider(_ConnStr).GetCustomDRListByDomain(domainID)
                    .Select(r => new string[] { r.DialString, r.ReplaceWith, r.AppendWith, r.IsActive ? "1" : "0" })),
                ErrorGroup.DomainCustomRule, ErrorLevel.EXPORT, ErrorCodeRef.DomainCDRExport, ErrorDescRef.DomainCDRExport);
        }

        /// <summary>
        /// Deletes domain rules in list order. A failure stops the loop.
        /// </summary>
        public void DeleteDmnCustomDialingRuleList(List<int> customList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IDialingRule ruleBL = ProviderBL.CreateDialRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int customID in customList)
                    ruleBL.DeleteDomain(customID);
            }, ErrorGroup.DomainCustomRule, ErrorLevel.DELETE, ErrorCodeRef.DomainCDRDel, ErrorDescRef.DomainCDRDel);
        }

        #endregion

        #region SMTP relay

        /// <summary>
        /// Sends the mail through the domain's SMTP relay; the address lists are separated by ';'
        /// or ','. With no relay server set up, the Xporter's NoSMTPServer error reaches the
        /// caller.
        /// </summary>
        public void TestSendEmail(long domainID, string senderEmail, string toEmail, string ccEmail, string bccEmail, int prioLevel, string subject, string emailBody)
        {
            // senderEmail is passed in both of the two sender argument positions. Each address
            // list goes through SplitAddresses, so a null or empty cc or bcc becomes an empty list
            // instead of an error.
            Execute(() => ProviderBP.CreateXporter(_ConnStr).SendAdhocEmail(domainID, subject, emailBody, prioLevel, senderEmail, senderEmail,
                    SplitAddresses(toEmail), SplitAddresses(ccEmail), SplitAddresses(bccEmail)),
                ErrorGroup.EMAIL, ErrorLevel.TEST, ErrorCodeRef.SMTPRelayTest, ErrorDescRef.SMTPRelayTest);
        }

        #endregion

        #region Domain

        /// <summary>
        /// Creates or updates a domain and returns its ID.
        /// </summary>
        public long SaveDomain(Domain domain)
        {
            bool isNew = domain.DomainID == 0;
            // For a create, the ID from Create is returned. For an update, domain.DomainID is
            // returned as sent.
            return Execute(() =>
            {
                BRIRONIX.BL.IF.Dir.IDomainBL domainBL = ProviderBL.CreateDomainProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    return domainBL.Create(domain);
                domainBL.Update(domain);
                return domain.DomainID;
            }, ErrorGroup.DOMAIN, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.DomainCr : ErrorCodeRef.DomainUp, isNew ? ErrorDescRef.DomainCr : ErrorDescRef.DomainUp);
        }

        /// <summary>
        /// Changes only a domain's name.
        /// </summary>
        public void RenameDomain(long domainID, string domainName)
        {
            Execute(() =>
            {
                // GetDomain throws DomainInvalid for an unknown ID. Because that is a
                // GARTEVIOException, the caller sees DomainInvalid rather than DomainRename.
                Domain domain = GetDomain(domainID);
                // Only the name changes; the rest of the stored domain is written back as it was
                // read.
                domain.DomainName = domainName;
                ProviderBL.CreateDomainProvider(_UserID, _IPAddress, _Culture, _ConnStr).Update(domain);
            }, ErrorGroup.DOMAIN, ErrorLevel.UPDATE, ErrorCodeRef.DomainRename, ErrorDescRef.DomainRename);
        }

        /// <summary>
        /// Moves a domain under another parent domain.
        /// </summary>
        public void MoveDomain(long domainID, long parentDomainID)
        {
            // Only the two IDs are passed. Whatever Move refuses is reported as DomainMove, unless
            // it already was a GARTEVIOException.
            Execute(() => ProviderBL.CreateDomainProvider(_UserID, _IPAddress, _Culture, _ConnStr).Move(domainID, parentDomainID),
                ErrorGroup.DOMAIN, ErrorLevel.UPDATE, ErrorCodeRef.DomainMove, ErrorDescRef.DomainMove);
        }

        /// <summary>
        /// Deletes one domain by ID.
        /// </summary>
        public void DeleteDomain(long domainID)
        {
            Execute(() => ProviderBL.CreateDomainProvider(_UserID, _IPAddress, _Culture, _ConnStr).Delete(domainID),
                ErrorGroup.DOMAIN, ErrorLevel.DELETE, ErrorCodeRef.DomainDel, ErrorDescRef.DomainDel);
        }

        #endregion

        #region User

        /// <summary>
        /// Deletes users in list order through one provider.
        /// </summary>
        public void DeleteUserList(List<long> userList)
        {
            // A failure stops the loop and is reported as UserDelList. The users after it are not
            // tried.
            Execute(() =>
            {
                BRIRONIX.BL.IF.Dir.IUserBL userBL = ProviderBL.CreateUserProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (long userID in userList)
                    userBL.Delete(userID);
            }, ErrorGroup.USER, ErrorLevel.DELETE, ErrorCodeRef.UserDelList, ErrorDescRef.UserDelList);
        }

        /// <summary>
        /// Moves each listed user to the same target domain.
        /// </summary>
        public void MoveUserList(List<long> userList, long domainID)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Dir.IUserBL userBL = ProviderBL.CreateUserProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (long userID in userList)
                    userBL.Move(userID, domainID);
            }, ErrorGroup.USER, ErrorLevel.UPDATE, ErrorCodeRef.UserMoveList, ErrorDescRef.UserMoveList);
        }

        public void SetUserListToActive(List<long> userList)
        {
            // Each flag and role setter below goes through UpdateUserList, which reads, changes
            // and rewrites each user in turn. They differ only in the change they make and in the
            // error code and text.
            UpdateUserList(userList, u => u.IsUserActive = true, ErrorCodeRef.UserListSetActive, ErrorDescRef.UserListSetActive);
        }

        public void SetUserListToInactive(List<long> userList)
        {
            // Sets IsUserActive to false on each listed user.
            UpdateUserList(userList, u => u.IsUserActive = false, ErrorCodeRef.UserListSetInactive, ErrorDescRef.UserListSetInactive);
        }

        /// <summary>
        /// Roles: 1 server administrator, 2 administrator, 3 super user, 4 standard user.
        /// </summary>
        public void SetUserListToStandardUser(List<long> userList)
        {
            // Example: a user with RoleID 2 listed here is read, set to 4 and written back. An
            // unknown ID stops the loop with InvalidUsrID.
            UpdateUserList(userList, u => u.RoleID = 4, ErrorCodeRef.UserListSetStd, ErrorDescRef.UserListSetStd);
        }

        public void SetUserListToSuperUser(List<long> userList)
        {
            // Sets RoleID 3 on each listed user.
            UpdateUserList(userList, u => u.RoleID = 3, ErrorCodeRef.UserListSetSuper, ErrorDescRef.UserListSetSuper);
        }

        public void SetUserListToAdminUser(List<long> userList)
        {
            // Sets RoleID 2 on each listed user.
            UpdateUserList(userList, u => u.RoleID = 2, ErrorCodeRef.UserListSetAdmin, ErrorDescRef.UserListSetAdmin);
        }

        public void SetUserListToExtAuth(List<long> userList)
        {
            // Sets IsExternalAuth to true on each listed user.
            UpdateUserList(userList, u => u.IsExternalAuth = true, ErrorCodeRef.UserListSetExtAuth, ErrorDescRef.UserListSetExtAuth);
        }

        public void SetUserListToIntAuth(List<long> userList)
        {
            // Sets IsExternalAuth to false on each listed user.
            UpdateUserList(userList, u => u.IsExternalAuth = false, ErrorCodeRef.UserListSetIntAuth, ErrorDescRef.UserListSetIntAuth);
        }

        /// <summary>
        /// Gives every listed user the same new password.
        /// </summary>
        public void ResetUserListPwd(List<long> userList, string newPwd)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Dir.IUserBL userBL = ProviderBL.CreateUserProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // Passwords are reset in list order. A failure stops the loop and is reported as
                // UserListResetPwd.
                foreach (long userID in userList)
                    userBL.ResetPassword(userID, newPwd);
            }, ErrorGroup.USER, ErrorLevel.UPDATE, ErrorCodeRef.UserListResetPwd, ErrorDescRef.UserListResetPwd);
        }

        public void ResetUserPwd(long userID, string newPwd)
        {
            // Resets one user's password. A failure is reported as UserResetPwd.
            Execute(() => ProviderBL.CreateUserProvider(_UserID, _IPAddress, _Culture, _ConnStr).ResetPassword(userID, newPwd),
                ErrorGroup.USER, ErrorLevel.UPDATE, ErrorCodeRef.UserResetPwd, ErrorDescRef.UserResetPwd);
        }

        /// <summary>
        /// A new user (UserID 0) is created with its self contact in its own address book; for an
        /// existing user the role, authentication, active flag and description given are saved
        /// over the stored user (and the name, when one is given), with the contact given (none
        /// keeps the stored one). Then the contact addresses and the settings (for this user) are
        /// saved.
        /// </summary>
        /// <returns>The user ID.</returns>
        public long SaveUser(User user, List<ContactAddress> addrList, List<UserConfig> configList)
        {
            // A UserID of 0 picks creation, and the same flag picks the error level, code and text
            // of the user stage.
            bool isNew = user.UserID == 0;
            long userID = Execute(() =>
            {
                BRIRONIX.BL.IF.Dir.IUserBL userBL = ProviderBL.CreateUserProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                Contact contact = user.UserContact;
                if (isNew)
                {
                    // The primary email is the first address that is of email type, primary and
                    // not removed. Example: a list holding a removed primary email and a live
                    // non-primary one gives no match, so Create receives an empty string.
                    ContactAddress primaryEmail = addrList.Find(a => a.AddressTypeID == (int)AddressType.email && a.IsPrimary && !a.IsRemoved);
                    // user.AddrBookID and user.UserID are read after Create, so the code relies on
                    // Create filling them in on the user object.
                    userBL.Create(user, primaryEmail == null ? string.Empty : primaryEmail.CanonicalAddress);
                    // With no contact given, an empty Contact is made, so a self contact is always
                    // saved for a new user.
                    contact = contact ?? new Contact();
                    contact.AddrBookID = user.AddrBookID;
                    contact.IsSelfContact = true;
                    contact.ContactTypeID = (int)ContactType.Individual;
                }
                else
                {
                    // For an existing user, the stored record is read and only the fields below
                    // are overwritten. Fields not copied keep their stored values. Description is
                    // copied as given, even when empty, while a blank UserName keeps the stored
                    // name.
                    User stored = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetUserByID(user.UserID);
                    if (stored == null)
                        throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, ErrorDescRef.InvalidUsrID);
                    stored.RoleID = user.RoleID;
                    stored.IsExternalAuth = user.IsExternalAuth;
                    stored.IsUserActive = user.IsUserActive;
                    stored.Description = user.Description;
                    if (!string.IsNullOrWhiteSpace(user.UserName))
                        stored.UserName = user.UserName;
                    // The second argument is false here, as it is in UpdateUserList.
                    userBL.Update(stored, false);

                    // The stored self contact supplies the contact ID, address book and type. A
                    // contact sent by the caller is therefore always saved over the user's own
                    // self contact, not as a new or different contact.
                    Contact selfContact = ProviderBL.CreateABRetrProvider(_ConnStr).GetSelfContactByUser(user.UserID);
                    contact = contact ?? selfContact;
                    contact.ContactID = selfContact.ContactID;
                    contact.AddrBookID = selfContact.AddrBookID;
                    contact.IsSelfContact = true;
                    contact.ContactTypeID = selfContact.ContactTypeID;
                    // The domain comes from the stored user, so a DomainID sent by the caller for
                    // an existing user does not change it here. In this class, users change domain
                    // through MoveUserList.
                    user.DomainID = stored.DomainID;
                }
                // Both branches meet here. The contact is tied to the user and domain, then
                // SaveContact from DirManager writes it with addrList inside this same Execute, so
                // a contact failure is reported as UserCr or UserUp.
                contact.UserID = user.UserID;
                contact.DomainID = user.DomainID;
                SaveContact(contact, addrList);
                return user.UserID;
            }, ErrorGroup.USER, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.UserCr : ErrorCodeRef.UserUp, isNew ? ErrorDescRef.UserCr : ErrorDescRef.UserUp);

            // configList must not be null, because Count is read outside Execute. Each setting is
            // stamped with the saved user ID, so settings sent with UserID 0 for a new user are
            // stored under the new ID. They are saved by the base class's SaveUserConfigList after
            // the user stage has returned.
            if (configList.Count > 0)
            {
                foreach (UserConfig config in configList)
                    config.UserID = userID;
                SaveUserConfigList(configList);
            }

            return userID;
        }

        /// <summary>
        /// Saves the group, then makes its members those of entryList: users not yet in it are
        /// added and entries of users not in the list removed.
        /// </summary>
        /// <returns>The group ID.</returns>
        public long SaveUserGroup(User group, List<long> entryList)
        {
            // A group is a user record, so a UserID of 0 marks a new group.
            bool isNew = group.UserID == 0;
            long groupID = Execute(() =>
            {
                BRIRONIX.BL.IF.Dir.IUserBL userBL = ProviderBL.CreateUserProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    return userBL.CreateGroup(group);
                userBL.UpdateGroup(group);
                return group.UserID;
            }, ErrorGroup.USER_GROUP, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.UserGrpCr : ErrorCodeRef.UserGrpUp, isNew ? ErrorDescRef.UserGrpCr : ErrorDescRef.UserGrpUp);

            // A new group has no members yet, so the lookup is skipped. Otherwise the current
            // entries are read once, and both stages below use that snapshot.
            List<UserGroupEntry> current = isNew ? new List<UserGroupEntry>()
                : Execute(() => ProviderBL.CreateUsrRetrProvider(_ConnStr).GetUserListByGroup(groupID),
                    ErrorGroup.USER_GROUP, ErrorLevel.RETRIEVE, ErrorCodeRef.GetUserGroup, ErrorDescRef.GetUserGroup);

            Execute(() =>
            {
                BRIRONIX.BL.IF.Dir.IUserBL userBL = ProviderBL.CreateUserProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // Example: current members 5 and 7 and an entryList of 7 and 9 mean user 9 is
                // added and user 7 is left alone. An ID listed twice that is not yet a member is
                // passed to CreateEntryGrp twice, because current is not refreshed during the
                // loop.
                foreach (long userID in entryList.Where(id => !current.Exists(e => e.UserID == id)))
                    userBL.CreateEntryGrp(new UserGroupEntry { GroupID = groupID, UserID = userID });
            }, ErrorGroup.USER_GROUP_ENTRY, ErrorLevel.CREATE, ErrorCodeRef.UserGrpEntryCr, ErrorDescRef.UserGrpEntryCr);

            Execute(() =>
            {
                BRIRONIX.BL.IF.Dir.IUserBL userBL = ProviderBL.CreateUserProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // Continuing the example, the entry of user 5 is removed by its RecUID. Adding
                // runs before removing, but both stages compare against the same snapshot, so the
                // order does not change which entries are touched. An empty entryList removes
                // every current member.
                foreach (UserGroupEntry entry in current.Where(e => !entryList.Contains(e.UserID)))
                    userBL.RemoveEntryGrp(entry.RecUID);
            }, ErrorGroup.USER_GROUP_ENTRY, ErrorLevel.DELETE, ErrorCodeRef.UserGrpEntryDel, ErrorDescRef.UserGrpEntryDel);

            return groupID;
        }

        /// <summary>
        /// Deletes groups in list order.
        /// </summary>
        public void DeleteUserGroupList(List<long> userGrpList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Dir.IUserBL userBL = ProviderBL.CreateUserProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // A failure stops the loop and is reported as UserGrpDelList.
                foreach (long groupID in userGrpList)
                    userBL.DeleteGroup(groupID);
            }, ErrorGroup.USER_GROUP, ErrorLevel.DELETE, ErrorCodeRef.UserGrpDelList, ErrorDescRef.UserGrpDelList);
        }

        /// <summary>
        /// A group is a user of group type, so it moves like a user.
        /// </summary>
        public void MoveUserGroupList(List<long> groupList, long domainID)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Dir.IUserBL userBL = ProviderBL.CreateUserProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // Each group ID is passed to the same Move used for users, with one target domain
                // for all.
                foreach (long groupID in groupList)
                    userBL.Move(groupID, domainID);
            }, ErrorGroup.USER_GROUP, ErrorLevel.UPDATE, ErrorCodeRef.UserGrpMoveList, ErrorDescRef.UserGrpMoveList);
        }

        #endregion

        #region Domain address book, document folder, template

        /// <summary>
        /// Creates or updates a domain address book and returns its ID.
        /// </summary>
        public int SaveDomainAddrBook(AddrBook addrBook)
        {
            bool isNew = addrBook.AddrBookID == 0;
            // For a create, the ID from CreateDomainAddrBook is returned. For an update,
            // addrBook.AddrBookID is returned as sent.
            return Execute(() =>
            {
                BRIRONIX.BL.IF.Dir.IAddrBookBL abBL = ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    return abBL.CreateDomainAddrBook(addrBook);
                abBL.UpdateDomainAddrBook(addrBook);
                return addrBook.AddrBookID;
            }, ErrorGroup.ADDRESS_BOOK, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.DmnAddrBookCr : ErrorCodeRef.DmnAddrBookUp, isNew ? ErrorDescRef.DmnAddrBookCr : ErrorDescRef.DmnAddrBookUp);
        }

        /// <summary>
        /// Deletes domain address books in list order. A failure stops the loop.
        /// </summary>
        public void DeleteDomainAddrBookList(List<int> addrBookList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Dir.IAddrBookBL abBL = ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int addrBookID in addrBookList)
                    abBL.DeleteAddrBook(addrBookID);
            }, ErrorGroup.ADDRESS_BOOK, ErrorLevel.DELETE, ErrorCodeRef.DmnAddrBookDelList, ErrorDescRef.DmnAddrBookDelList);
        }

        public void MoveDomainAddrBookList(List<int> addrBookList, long domainID)
        {
            Execute(() =>
            {
                // Each book is read by ID, its DomainID is replaced and the whole book is written
                // back. If the read returns null for an ID, the assignment throws
                // NullReferenceException, which Execute reports as DmnAddrBookMoveList.
                IABRetrieval abRetr = ProviderBL.CreateABRetrProvider(_ConnStr);
                BRIRONIX.BL.IF.Dir.IAddrBookBL abBL = ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int addrBookID in addrBookList)
                {
                    AddrBook addrBook = abRetr.GetDomainAddrBookByID(addrBookID);
                    addrBook.DomainID = domainID;
                    abBL.UpdateDomainAddrBook(addrBook);
                }
            }, ErrorGroup.ADDRESS_BOOK, ErrorLevel.UPDATE, ErrorCodeRef.DmnAddrBookMoveList, ErrorDescRef.DmnAddrBookMoveList);
        }

        /// <summary>
        /// A domain document folder keeps its domain ID in UserID.
        /// </summary>
        public int SaveDocFolder(Folder folder)
        {
            // A FolderID of 0 means a new folder.
            bool isNew = folder.FolderID == 0;
            return Execute(() =>
            {
                BRIRONIX.BL.IF.Doc.IFolderBL folderBL = ProviderBL.CreateFolderProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // IsDomainFolder is set true on every save, for creates and updates alike.
                folder.IsDomainFolder = true;
                if (isNew)
                    return folderBL.CreateDocument(folder);
                folderBL.UpdateDocument(folder);
                return folder.FolderID;
            }, ErrorGroup.FOLDER, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.DmnDocFolderCr : ErrorCodeRef.DmnDocFolderUp, isNew ? ErrorDescRef.DmnDocFolderCr : ErrorDescRef.DmnDocFolderUp);
        }

        /// <summary>
        /// Deletes domain document folders in list order. A failure stops the loop.
        /// </summary>
        public void DeleteDocFolderList(List<int> list)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Doc.IFolderBL folderBL = ProviderBL.CreateFolderProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int folderID in list)
                    folderBL.DeleteDocument(folderID);
            }, ErrorGroup.FOLDER, ErrorLevel.DELETE, ErrorCodeRef.DmnDocFolderDel, ErrorDescRef.DmnDocFolderDel);
        }

        public void MoveDocFolderList(List<int> list, long domainID)
        {
            Execute(() =>
            {
                // As with address books, each folder is read, its UserID (the domain field for
                // domain folders) is set to domainID, and the folder is written back with
                // UpdateDocument.
                IDocRetrieval docRetr = ProviderBL.CreateDocRetrProvider(_ConnStr);
                BRIRONIX.BL.IF.Doc.IFolderBL folderBL = ProviderBL.CreateFolderProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int folderID in list)
                {
                    Folder folder = docRetr.GetDmnDocFolder(folderID);
                    folder.UserID = domainID;
                    folderBL.UpdateDocument(folder);
                }
            }, ErrorGroup.FOLDER, ErrorLevel.UPDATE, ErrorCodeRef.DmnDocFolderMv, ErrorDescRef.DmnDocFolderMv);
        }

        /// <summary>
        /// Creates or updates a template and returns its ID. The choice is made by a TemplateID of
        /// 0.
        /// </summary>
        public long SaveTemplate(Template template)
        {
            bool isNew = template.TemplateID == 0;
            return Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.ITemplateBL templateBL = ProviderBL.CreateTemplateProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    return templateBL.Create(template);
                templateBL.Update(template);
                return template.TemplateID;
            }, ErrorGroup.TEMPLATE, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.TemplateCr : ErrorCodeRef.TemplateUp, isNew ? ErrorDescRef.TemplateCr : ErrorDescRef.TemplateUp);
        }

        /// <summary>
        /// Deletes templates in list order. A failure stops the loop.
        /// </summary>
        public void DeleteTemplateList(List<long> templateList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Cfg.ITemplateBL templateBL = ProviderBL.CreateTemplateProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (long templateID in templateList)
                    templateBL.Delete(templateID);
            }, ErrorGroup.TEMPLATE, ErrorLevel.DELETE, ErrorCodeRef.TemplateDelList, ErrorDescRef.TemplateDelList);
        }

        public void MoveTemplateList(List<long> templateList, long domainID)
        {
            Execute(() =>
            {
                // Templates move through the BL's own Move for each ID, unlike address books and
                // folders, which are read and rewritten here.
                BRIRONIX.BL.IF.Cfg.ITemplateBL templateBL = ProviderBL.CreateTemplateProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (long templateID in templateList)
                    templateBL.Move(templateID, domainID);
            }, ErrorGroup.TEMPLATE, ErrorLevel.UPDATE, ErrorCodeRef.TemplateMoveList, ErrorDescRef.TemplateMoveList);
        }

        #endregion

        #region Fax agent and channel

        /// <summary>
        /// An agent registers itself (FAManager); here its label, dialing codes, address and
        /// pooling flag are saved.
        /// </summary>
        public void SaveFaxAgent(FaxAgent agent)
        {
            // There is no create branch: every save goes through UpdateAgentNorm.
            Execute(() => ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _Culture, _ConnStr).UpdateAgentNorm(agent),
                ErrorGroup.FAX_AGENT, ErrorLevel.UPDATE, ErrorCodeRef.FaxAgentUp, ErrorDescRef.FaxAgentUp);
        }

        /// <summary>
        /// Deletes one fax agent by ID.
        /// </summary>
        public void DeleteFaxAgent(int agentID)
        {
            Execute(() => ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _Culture, _ConnStr).DeleteAgent(agentID),
                ErrorGroup.FAX_AGENT, ErrorLevel.DELETE, ErrorCodeRef.FaxAgentDel, ErrorDescRef.FaxAgentDel);
        }

        public void UpdateChannelListPermission(List<FaxChannel> channelList)
        {
            Execute(() =>
            {
                // Each channel's permission is updated with false as the second argument, while
                // UpdateChannelConfig passes the caller's applyAll.
                BRIRONIX.BL.IF.Fax.IFaxAgentBL agentBL = ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (FaxChannel channel in channelList)
                    agentBL.UpdateChannelPermission(channel, false);
            }, ErrorGroup.FAX_CHANNEL, ErrorLevel.UPDATE, ErrorCodeRef.FaxChannelPermUp, ErrorDescRef.FaxChannelPermUp);
        }

        public void UpdateChannelConfig(FaxChannel channel, bool applyAll)
        {
            // The channel and the caller's applyAll flag are passed together in a single call.
            Execute(() => ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _Culture, _ConnStr).UpdateChannelConfig(channel, applyAll),
                ErrorGroup.FAX_CHANNEL, ErrorLevel.UPDATE, ErrorCodeRef.FaxChannelCfgUp, ErrorDescRef.FaxChannelCfgUp);
        }

        public void SaveDialingRule(DialingRule dialingRule)
        {
            // Dialing rules of an agent are always updated, never created, from here.
            Execute(() => ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _Culture, _ConnStr).UpdateDialRule(dialingRule),
                ErrorGroup.DIALING_RULE, ErrorLevel.UPDATE, ErrorCodeRef.FaxAgentDialRuleUp, ErrorDescRef.FaxAgentDialRuleUp);
        }

        /// <summary>
        /// A new rule is created; for an existing one only its active flag is saved.
        /// </summary>
        public void SaveAgentCustomDialingRule(AgentCustomRule customRule)
        {
            bool isNew = customRule.CustomID == 0;
            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IDialingRule ruleBL = ProviderBL.CreateDialRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // The ID returned by CreateAgent is not written back to customRule, unlike in
                // SaveDmnCustomDialingRule. On update, only CustomID and IsActive reach
                // UpdateAgent.
                if (isNew)
                    ruleBL.CreateAgent(customRule);
                else
                    ruleBL.UpdateAgent(customRule.CustomID, customRule.IsActive);
            }, ErrorGroup.DIALING_RULE, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.FaxAgentCDRCr : ErrorCodeRef.FaxAgentCDRUp, isNew ? ErrorDescRef.FaxAgentCDRCr : ErrorDescRef.FaxAgentCDRUp);
        }

        /// <summary>
        /// Moves an agent rule by the given command. The ID and the command are passed unchanged.
        /// </summary>
        public void SwapAgentCustomDialingRule(int customRuleID, int moveCmd)
        {
            Execute(() => ProviderBL.CreateDialRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr).SwapAgent(customRuleID, moveCmd),
                ErrorGroup.DIALING_RULE, ErrorLevel.UPDATE, ErrorCodeRef.FaxAgentCDRSwap, ErrorDescRef.FaxAgentCDRSwap);
        }

        /// <summary>
        /// Sets an agent rule's sequence to seq, passed unchanged.
        /// </summary>
        public void MoveAgentCustomDialingRule(int customRuleID, int seq)
        {
            Execute(() => ProviderBL.CreateDialRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr).MoveAgent(customRuleID, seq),
                ErrorGroup.DIALING_RULE, ErrorLevel.UPDATE, ErrorCodeRef.FaxAgentCDRMove, ErrorDescRef.FaxAgentCDRMove);
        }

        /// <summary>
        /// Deletes one agent custom rule by ID.
        /// </summary>
        public void DeleteAgentCustomDialingRule(int customRuleID)
        {
            Execute(() => ProviderBL.CreateDialRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr).DeleteAgent(customRuleID),
                ErrorGroup.DIALING_RULE, ErrorLevel.DELETE, ErrorCodeRef.FaxAgentCDRDel, ErrorDescRef.FaxAgentCDRDel);
        }

        /// <summary>
        /// Deletes agent rules in list order. A failure stops the loop.
        /// </summary>
        public void DeleteAgentCustomDialingRuleList(List<int> customRuleList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IDialingRule ruleBL = ProviderBL.CreateDialRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int customRuleID in customRuleList)
                    ruleBL.DeleteAgent(customRuleID);
            }, ErrorGroup.DIALING_RULE, ErrorLevel.DELETE, ErrorCodeRef.FaxAgentCDRDelList, ErrorDescRef.FaxAgentCDRDelList);
        }

        /// <summary>
        /// One rule a line, as ExportAgentCustomDialingRule writes it.
        /// </summary>
        public void ImportAgentCustomDialingRule(int agentID, string importStr)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IDialingRule ruleBL = ProviderBL.CreateDialRuleProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // This works like the domain import, with each line becoming a new rule for
                // agentID. A failing line stops the import there.
                foreach (string[] rule in ReadCustomRules(importStr))
                {
                    ruleBL.CreateAgent(new AgentCustomRule { AgentID = agentID, DialString = rule[0], ReplaceWith = rule[1], AppendWith = rule[2], IsActive = ToActive(rule[3]) });
                }
            }, ErrorGroup.DIALING_RULE, ErrorLevel.IMPORT, ErrorCodeRef.FaxAgentCDRImport, ErrorDescRef.FaxAgentCDRImport);
        }

        public byte[] ExportAgentCustomDialingRule(int agentID)
        {
            // Rules are written in the same four-field form that ImportAgentCustomDialingRule
            // reads back.
            return Execute(() => WriteCustomRules(ProviderBL.CreateFaxRetrProvider(_ConnStr).GetCustomDRListByAgent(agentID)
                    .Select(r => new string[] { r.DialString, r.ReplaceWith, r.AppendWith, r.IsActive ? "1" : "0" })),
                ErrorGroup.DIALING_RULE, ErrorLevel.EXPORT, ErrorCodeRef.FaxAgentCDRExport, ErrorDescRef.FaxAgentCDRExport);
        }

        /// <summary>
        /// Saves the group, then assigns each channel of channelList to it.
        /// </summary>
        public void SaveChannelGrp(FaxChannelGroup channelGrp, List<int> channelList)
        {
            bool isNew = channelGrp.ChannelGrpID == 0;
            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IFaxAgentBL agentBL = ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // The new group's ID is written into channelGrp, so the assignment stage below
                // uses it.
                if (isNew)
                    channelGrp.ChannelGrpID = agentBL.CreateChannelGroup(channelGrp);
                else
                    agentBL.UpdateChannelGroup(channelGrp);
            }, ErrorGroup.FAX_CHANNEL_GROUP, isNew ? ErrorLevel.CREATE : ErrorLevel.UPDATE,
                isNew ? ErrorCodeRef.FaxChannelGrpCr : ErrorCodeRef.FaxChannelGrpUp, isNew ? ErrorDescRef.FaxChannelGrpCr : ErrorDescRef.FaxChannelGrpUp);

            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IFaxAgentBL agentBL = ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // Channels are only assigned here; this method does not unassign channels missing
                // from channelList. If the group save fails, this stage never runs.
                foreach (int channelID in channelList)
                    agentBL.AssignChannelGroup(channelGrp.ChannelGrpID, channelID);
            }, ErrorGroup.FAX_CHANNEL_GROUP, ErrorLevel.UPDATE, ErrorCodeRef.FaxChannelGrpAssign, ErrorDescRef.FaxChannelGrpAssign);
        }

        /// <summary>
        /// Deletes one channel group by ID.
        /// </summary>
        public void DeleteChannelGrp(int channelGrpID)
        {
            Execute(() => ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _Culture, _ConnStr).DeleteChannelGroup(channelGrpID),
                ErrorGroup.FAX_CHANNEL_GROUP, ErrorLevel.DELETE, ErrorCodeRef.FaxChannelGrpDel, ErrorDescRef.FaxChannelGrpDel);
        }

        /// <summary>
        /// Deletes channel groups in list order. A failure stops the loop.
        /// </summary>
        public void DeleteChannelGrpList(List<int> channelGrpList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Fax.IFaxAgentBL agentBL = ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (int channelGrpID in channelGrpList)
                    agentBL.DeleteChannelGroup(channelGrpID);
            }, ErrorGroup.FAX_CHANNEL_GROUP, ErrorLevel.DELETE, ErrorCodeRef.FaxChannelGrpDelList, ErrorDescRef.FaxChannelGrpDelList);
        }

        public void AssignLicChannelList(List<LicChannel> channelList)
        {
            // The whole license list goes to AssignLicChannelList in one call, logged under
            // LICENSE.
            Execute(() => ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _Culture, _ConnStr).AssignLicChannelList(channelList),
                ErrorGroup.LICENSE, ErrorLevel.UPDATE, ErrorCodeRef.FaxChannelLicAssign, ErrorDescRef.FaxChannelLicAssign);
        }

        public void CreateAgentGroup(int agentID, List<int> agentList)
        {
            // agentID and agentList are passed together in a single call.
            Execute(() => ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _Culture, _ConnStr).CreateAgentGroup(agentID, agentList),
                ErrorGroup.FAX_AGENT_GROUP, ErrorLevel.CREATE, ErrorCodeRef.FaxAgentGrpCr, ErrorDescRef.FaxAgentGrpCr);
        }

        #endregion

        #region Queue and schedule

        public void PauseMessage(List<long> xmitList, int addrTypeID)
        {
            // The queue actions share ExeActionXsactList and differ only in the ActionType and the
            // error code. xmitList and addrTypeID pass through unchanged.
            Execute(() => new MsgAction(_UserID, _IPAddress, _Culture, _ConnStr).ExeActionXsactList(ActionType.Pause, xmitList, addrTypeID),
                ErrorGroup.TRANSMIT, ErrorLevel.UPDATE, ErrorCodeRef.PauseMessage, ErrorDescRef.PauseMessage);
        }

        public void ResumeMessage(List<long> xmitList, int addrTypeID)
        {
            // Resume uses the same call as Pause with ActionType.Resume.
            Execute(() => new MsgAction(_UserID, _IPAddress, _Culture, _ConnStr).ExeActionXsactList(ActionType.Resume, xmitList, addrTypeID),
                ErrorGroup.TRANSMIT, ErrorLevel.UPDATE, ErrorCodeRef.ResumeMessage, ErrorDescRef.ResumeMessage);
        }

        /// <returns>The cancelled transmissions, "serverip||port||id||efdr" each, for the fax
        /// server to end their sessions.</returns>
        public List<string> CancelMessage(List<long> xmitList, int addrTypeID)
        {
            // Only Cancel hands the list from ExeActionXsactList back to the caller.
            return Execute(() => new MsgAction(_UserID, _IPAddress, _Culture, _ConnStr).ExeActionXsactList(ActionType.Cancel, xmitList, addrTypeID),
                ErrorGroup.TRANSMIT, ErrorLevel.UPDATE, ErrorCodeRef.CancelMessage, ErrorDescRef.CancelMessage);
        }

        public void PurgeMessage(List<long> xmitList, int addrTypeID)
        {
            // Purge is logged at level DELETE, where the other actions use UPDATE.
            Execute(() => new MsgAction(_UserID, _IPAddress, _Culture, _ConnStr).ExeActionXsactList(ActionType.Purge, xmitList, addrTypeID),
                ErrorGroup.TRANSMIT, ErrorLevel.DELETE, ErrorCodeRef.PurgeMessage, ErrorDescRef.PurgeMessage);
        }

        public void RescheduleQMessage(List<long> xmitList, int addrTypeID, bool withForce)
        {
            // The first argument is true for the queue variants and false for the scheduled ones.
            // withForce picks between the Force and plain codes and texts.
            Execute(() => new MsgAction(_UserID, _IPAddress, _Culture, _ConnStr).RescheduleXmitList(true, xmitList, addrTypeID, withForce),
                ErrorGroup.TRANSMIT, ErrorLevel.UPDATE,
                withForce ? ErrorCodeRef.ForceRescheduleQMessage : ErrorCodeRef.RescheduleQMessage,
                withForce ? ErrorDescRef.ForceRescheduleQMessage : ErrorDescRef.RescheduleQMessage);
        }

        public void ResetQMessage(List<long> xmitList, int addrTypeID, bool withForce)
        {
            // Reset follows the same pattern as reschedule, with true marking a queued message.
            Execute(() => new MsgAction(_UserID, _IPAddress, _Culture, _ConnStr).ResetXmitList(true, xmitList, addrTypeID, withForce),
                ErrorGroup.TRANSMIT, ErrorLevel.UPDATE,
                withForce ? ErrorCodeRef.ForceResetQMessage : ErrorCodeRef.ResetQMessage,
                withForce ? ErrorDescRef.ForceResetQMessage : ErrorDescRef.ResetQMessage);
        }

        public void RescheduleSchMessage(List<long> xmitList, int addrTypeID)
        {
            // Scheduled messages always pass false for force.
            Execute(() => new MsgAction(_UserID, _IPAddress, _Culture, _ConnStr).RescheduleXmitList(false, xmitList, addrTypeID, false),
                ErrorGroup.TRANSMIT, ErrorLevel.UPDATE, ErrorCodeRef.RescheduleSchMessage, ErrorDescRef.RescheduleSchMessage);
        }

        public void ResetSchMessage(List<long> xmitList, int addrTypeID)
        {
            // Scheduled reset passes false for both flags.
            Execute(() => new MsgAction(_UserID, _IPAddress, _Culture, _ConnStr).ResetXmitList(false, xmitList, addrTypeID, false),
                ErrorGroup.TRANSMIT, ErrorLevel.UPDATE, ErrorCodeRef.ResetSchMessage, ErrorDescRef.ResetSchMessage);
        }

        #endregion

        #region Import user

        /// <summary>
        /// Reads the users from the import file like ImportContact reads contacts, and creates
        /// each in the import's domain with the import's default password, role and
        /// authentication (a row's own Password wins). When RouteField names a column, its digits
        /// (the last RouteLength of them, PrefixAppendRoute in front) become an inbound route to
        /// the user. A failed row is marked in the returned table and the import goes on.
        /// </summary>
        public DataTable ImportUser(ImportUser importInfo)
        {
            // The import type is set before the upload is saved, so the saved file is recorded as
            // a user import.
            importInfo.ImportType = ImportTypes.User;
            DataTable retTable = new DataTable();

            try
            {
                // The upload is written to a temporary file first, and both readers work from that
                // path.
                string filePath = Importer.SaveImportToTemp(importInfo);
                // A FileType of CSV uses the CSV reader with the header flag and delimiter. Any
                // other value uses the Access reader with TableName.
                BRIRONIX.EA.ES.ExtSource exSource = importInfo.FileType == (int)ImportFileType.CSV
                    ? (BRIRONIX.EA.ES.ExtSource)new BRIRONIX.EA.ES.CSV(filePath, importInfo.HasHeader, importInfo.DelimiterFormat)
                    : new BRIRONIX.EA.ES.Access(filePath, importInfo.TableName);

                // ReadImportData turns the raw rows into the table that is returned. The writes
                // below to PreferAddress, RouteString, ErrorInfo and Imported need those columns
                // in that table.
                retTable = Importer.ReadImportData(importInfo, exSource.ReadDataSource(new DataTable()));
                foreach (DataRow dr in retTable.Rows)
                {
                    // Each row starts as imported, and a caught failure flips the flag. The row's
                    // outcome is written whether or not it failed.
                    bool imported = true;
                    try
                    {
                        // Cell returns an empty string for a missing column, so a file without a
                        // Password column uses DefaultPwd for every row. A password of only spaces
                        // also counts as none.
                        string password = Cell(dr, "Password");
                        // Every imported user is active and is created in importInfo.DomainID with
                        // the same role and authentication for all rows. The Desc cell fills both
                        // the user and the contact description.
                        User user = new User
                        {
                            DomainID = importInfo.DomainID,
                            UserName = Cell(dr, "UserName"),
                            Password = string.IsNullOrWhiteSpace(password) ? importInfo.DefaultPwd : password,
                            RoleID = importInfo.DefaultRole,
                            IsExternalAuth = importInfo.IsExtAuth,
                            IsUserActive = true,
                            Description = Cell(dr, "Desc"),
                            UserContact = new Contact
                            {
                                DisplayName = Cell(dr, "DisplayName"),
                                FirstName = Cell(dr, "FirstName"),
                                MiddleName = Cell(dr, "MiddleName"),
                                LastName = Cell(dr, "LastName"),
                                CompName = Cell(dr, "CompanyName"),
                                Desc = Cell(dr, "Desc"),
                                PreferAddressTypeID = importInfo.PreferAddrTypeID
                            }
                        };

                        List<ContactAddress> addressList = new List<ContactAddress>();
                        // An address is added only for a non-blank Email or Fax cell. A row with
                        // neither saves a user with no addresses, and SaveUser then gives Create
                        // an empty primary email.
                        if (!string.IsNullOrWhiteSpace(Cell(dr, "Email")))
                            addressList.Add(ImportAddress(Cell(dr, "Email"), (int)AddressType.email, importInfo, 0, string.Empty, importInfo.DomainID, importInfo.PreferAddrTypeID));
                        if (!string.IsNullOrWhiteSpace(Cell(dr, "Fax")))
                            addressList.Add(ImportAddress(Cell(dr, "Fax"), (int)AddressType.fax, importInfo, 0, string.Empty, importInfo.DomainID, importInfo.PreferAddrTypeID));
                        foreach (ContactAddress address in addressList)
                        {
                            // NOR and NOS come from importInfo and are set the same way on every
                            // address of the row.
                            address.NOR = importInfo.NOR;
                            address.NOS = importInfo.NOS;
                        }

                        // SaveUser runs with no settings. Its own Execute logs a failure under
                        // USER, and the catch below logs it again under IMPORT.
                        long userID = SaveUser(user, addressList, new List<UserConfig>());
                        dr["PreferAddress"] = GetPreferAddress(addressList, importInfo.PreferAddrTypeID);

                        // Example: a RouteField cell "+1 (555) 123-4567" keeps the digits
                        // "15551234567". A blank RouteField name, or a cell with no digits, gives
                        // no route.
                        string routeDigits = new string(Cell(dr, importInfo.RouteField).Where(char.IsDigit).ToArray());
                        if (!string.IsNullOrWhiteSpace(routeDigits))
                        {
                            // Continuing the example, a RouteLength of 4 keeps "4567". A
                            // RouteLength of 0, or one at least as long as the digits, keeps them
                            // all.
                            if (importInfo.RouteLength > 0 && routeDigits.Length > importInfo.RouteLength)
                                routeDigits = routeDigits.Substring(routeDigits.Length - importInfo.RouteLength);
                            // With PrefixAppendRoute "9", the example becomes the route string
                            // "94567".
                            string routeString = string.Format("{0}{1}", importInfo.PrefixAppendRoute, routeDigits);
                            // The route goes through SaveIBRoute, so its duplicate check applies.
                            // SaveUser has already returned by then, so a duplicate route marks
                            // the row not imported although its user save went through.
                            SaveIBRoute(new IBRoute
                            {
                                IsActive = true,
                                Priority = importInfo.RoutePriority,
                                DestTypeID = 11,
                                DestExprID = userID.ToString(),
                                RouteByString = routeString,
                                ValidBeginTime = string.Empty,
                                ValidDay = string.Empty,
                                ValidEndTime = string.Empty
                            });
                            // RouteString is written only when a route was saved.
                            dr["RouteString"] = routeString;
                        }
                    }
                    catch (GARTEVIOException ex)
                    {
                        // A GARTEVIOException gives its own Description as the row's error text.
                        dr["ErrorInfo"] = ex.Description;
                        LoggerManager.LogError(_ConnStr, ex, ErrorGroup.USER, ErrorLevel.IMPORT);
                        imported = false;
                    }
                    catch (System.Exception ex)
                    {
                        // Any other exception gives its Message. The import then moves on to the
                        // next row.
                        dr["ErrorInfo"] = ex.Message;
                        LoggerManager.LogError(_ConnStr, ex, ErrorGroup.USER, ErrorLevel.IMPORT);
                        imported = false;
                    }
                    dr["Imported"] = imported;
                }

                // The import file is recorded only after every row has been tried. An error
                // outside the row loop skips this step.
                Importer.SaveImportFile(importInfo, filePath, _ConnStr);
            }
            catch (GARTEVIOException ex)
            {
                // Failures outside the row loop, such as saving or reading the file, end the whole
                // import. A GARTEVIOException passes on as it is.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.USER, ErrorLevel.IMPORT);
                throw ex;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.USER, ErrorLevel.IMPORT);
                // Any other such failure becomes UserImport, with the original exception kept
                // inside.
                throw new GARTEVIOException(ErrorCodeRef.UserImport, ErrorDescRef.UserImport, ex);
            }

            return retTable;
        }

        #endregion

        #region Log and purge

        /// <summary>
        /// Only the extra comment of an action log is saved.
        /// </summary>
        public void SaveActionLog(ActionLog log)
        {
            // Only LogID and ExtraComment are sent; the other fields of log are not used.
            Execute(() => ProviderBL.CreateLogProvider(_UserID, _IPAddress, _Culture, _ConnStr).UpdateAction(log.LogID, log.ExtraComment),
                ErrorGroup.LOG, ErrorLevel.UPDATE, ErrorCodeRef.ActionLogUp, ErrorDescRef.ActionLogUp);
        }

        /// <summary>
        /// Deletes one action log entry by ID.
        /// </summary>
        public void DeleteActionLog(long logID)
        {
            Execute(() => ProviderBL.CreateLogProvider(_UserID, _IPAddress, _Culture, _ConnStr).DeleteAction(logID),
                ErrorGroup.LOG, ErrorLevel.DELETE, ErrorCodeRef.ActionLogDel, ErrorDescRef.ActionLogDel);
        }

        /// <summary>
        /// Deletes action log entries in list order. A failure stops the loop.
        /// </summary>
        public void DeleteActionLogList(List<long> logList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Log.ILogBL logBL = ProviderBL.CreateLogProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (long logID in logList)
                    logBL.DeleteAction(logID);
            }, ErrorGroup.LOG, ErrorLevel.DELETE, ErrorCodeRef.ActionLogDelList, ErrorDescRef.ActionLogDelList);
        }

        public void DeleteAllActionLog()
        {
            // DeleteAllAction takes no filter, so every action log entry is targeted.
            Execute(() => ProviderBL.CreateLogProvider(_UserID, _IPAddress, _Culture, _ConnStr).DeleteAllAction(),
                ErrorGroup.LOG, ErrorLevel.DELETE, ErrorCodeRef.ActionLogDelAll, ErrorDescRef.ActionLogDelAll);
        }

        /// <summary>
        /// A domain has at most one purge profile: it is updated when the domain has one, else
        /// created.
        /// </summary>
        public void SavePurgeProfile(PurgeProfile profile)
        {
            bool isNew = true;
            Execute(() =>
            {
                // This follows the same pattern as SaveDirectorySync. The lookup uses
                // profile.DomainID, and the error level and code are UPDATE and PurgeProUp in both
                // branches.
                isNew = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetPurgeProfileByID(profile.DomainID) == null;
                BRIRONIX.BL.IF.Cfg.IPurgeBL purgeBL = ProviderBL.CreatePurgeProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                if (isNew)
                    purgeBL.CreateProfile(profile);
                else
                    purgeBL.UpdateProfile(profile);
            }, ErrorGroup.PURGE, ErrorLevel.UPDATE, ErrorCodeRef.PurgeProUp, ErrorDescRef.PurgeProUp);
        }

        public void ApplyAllPurgeProfile(PurgeProfile profile)
        {
            // UpdateProfileInclChild writes the profile with its child domains included. It has
            // its own code, PurgeProUpInclChild.
            Execute(() => ProviderBL.CreatePurgeProvider(_UserID, _IPAddress, _Culture, _ConnStr).UpdateProfileInclChild(profile),
                ErrorGroup.PURGE, ErrorLevel.UPDATE, ErrorCodeRef.PurgeProUpInclChild, ErrorDescRef.PurgeProUpInclChild);
        }

        /// <summary>
        /// Deletes one error log entry by ID.
        /// </summary>
        public void DeleteErrorLog(long logID)
        {
            Execute(() => ProviderBL.CreateLogProvider(_UserID, _IPAddress, _Culture, _ConnStr).DeleteError(logID),
                ErrorGroup.LOG, ErrorLevel.DELETE, ErrorCodeRef.ErrorLogDel, ErrorDescRef.ErrorLogDel);
        }

        /// <summary>
        /// Deletes error log entries in list order. A failure stops the loop.
        /// </summary>
        public void DeleteErrorLogList(List<long> logList)
        {
            Execute(() =>
            {
                BRIRONIX.BL.IF.Log.ILogBL logBL = ProviderBL.CreateLogProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (long logID in logList)
                    logBL.DeleteError(logID);
            }, ErrorGroup.LOG, ErrorLevel.DELETE, ErrorCodeRef.ErrorLogDelList, ErrorDescRef.ErrorLogDelList);
        }

        public void DeleteAllErrorLog()
        {
            // DeleteAllError takes no filter.
            Execute(() => ProviderBL.CreateLogProvider(_UserID, _IPAddress, _Culture, _ConnStr).DeleteAllError(),
                ErrorGroup.LOG, ErrorLevel.DELETE, ErrorCodeRef.ErrorLogDelAll, ErrorDescRef.ErrorLogDelAll);
        }

        #endregion

        #region Private logic

        /// <summary>
        /// Runs one job: a GARTEVIOException is logged and passed on, any other failure is logged
        /// and passed on as a GARTEVIOException with errCode and errDesc.
        /// </summary>
        private void Execute(Action job, ErrorGroup errGroup, ErrorLevel errLevel, int errCode, string errDesc)
        {
            // The void form wraps the action in a function that returns null, so both forms share
            // one try block and one pair of catches.
            Execute<object>(() => { job(); return null; }, errGroup, errLevel, errCode, errDesc);
        }

        private T Execute<T>(Func<T> job, ErrorGroup errGroup, ErrorLevel errLevel, int errCode, string errDesc)
        {
            try
            {
                // The whole job runs inside the try, so provider creation and null-list errors
                // inside a job are logged and wrapped too.
                return job();
            }
            catch (GARTEVIOException ex)
            {
                // A GARTEVIOException keeps its own code and text. errCode and errDesc are used
                // only for other exceptions.
                LoggerManager.LogError(_ConnStr, ex, errGroup, errLevel);
                throw ex;
            }
            catch (System.Exception ex)
            {
                // Any other exception is logged with the given group and level, then becomes the
                // inner exception of a new GARTEVIOException.
                LoggerManager.LogError(_ConnStr, ex, errGroup, errLevel);
                throw new GARTEVIOException(errCode, errDesc, ex);
            }
        }

        private void CheckServerAdmin(DomainConfigType cfgType)
        {
            // Role 1 passes for every type. Role 2 is refused only for server settings and domain
            // permissions; user permissions, fax settings, SMTP relay and the rest stay open to
            // it.
            if (_RoleID != 1 && (cfgType == DomainConfigType.ServerSetting || cfgType == DomainConfigType.DomainPermission))
                throw new GARTEVIOException(ErrorCodeRef.InvalidAdmin, ErrorDescRef.InvalidAdmin);
        }

        private static void GetSettingError(DomainConfigType cfgType, bool applyAll, out int errCode, out string errDesc)
        {
            // Each listed type has a Save pair and an ApplyAll pair. Example: FaxSetting with
            // applyAll true gives ApplyAllFaxSetting.
            switch (cfgType)
            {
                case DomainConfigType.ServerSetting:
                    errCode = applyAll ? ErrorCodeRef.ApplyAllServerSetting : ErrorCodeRef.SaveServerSetting;
                    errDesc = applyAll ? ErrorDescRef.ApplyAllServerSetting : ErrorDescRef.SaveServerSetting;
                    break;
                case DomainConfigType.DomainPermission:
                    errCode = applyAll ? ErrorCodeRef.ApplyAllDomainPermission : ErrorCodeRef.SaveDomainPermission;
                    errDesc = applyAll ? ErrorDescRef.ApplyAllDomainPermission : ErrorDescRef.SaveDomainPermission;
                    break;
                case DomainConfigType.UserPermission:
                    errCode = applyAll ? ErrorCodeRef.ApplyAllUserPermission : ErrorCodeRef.SaveUserPermission;
                    errDesc = applyAll ? ErrorDescRef.ApplyAllUserPermission : ErrorDescRef.SaveUserPermission;
                    break;
                case DomainConfigType.FaxSetting:
                    errCode = applyAll ? ErrorCodeRef.ApplyAllFaxSetting : ErrorCodeRef.SaveFaxSetting;
                    errDesc = applyAll ? ErrorDescRef.ApplyAllFaxSetting : ErrorDescRef.SaveFaxSetting;
                    break;
                case DomainConfigType.SMTPRelay:
                    errCode = applyAll ? ErrorCodeRef.ApplyAllSMTPRelay : ErrorCodeRef.SaveSMTPRelay;
                    errDesc = applyAll ? ErrorDescRef.ApplyAllSMTPRelay : ErrorDescRef.SaveSMTPRelay;
                    break;
                case DomainConfigType.DomainCustomRule:
                    // DomainCustomRule ignores applyAll and always gives SaveDomainCustomRule.
                    errCode = ErrorCodeRef.SaveDomainCustomRule;
                    errDesc = ErrorDescRef.SaveDomainCustomRule;
                    break;
                default:
                    // Any type not listed above falls back to the general domain setting codes.
                    errCode = applyAll ? ErrorCodeRef.ApplyAllDomainSetting : ErrorCodeRef.SaveDomainSetting;
                    errDesc = applyAll ? ErrorDescRef.ApplyAllDomainSetting : ErrorDescRef.SaveDomainSetting;
                    break;
            }
        }

        private Domain GetDomain(long domainID)
        {
            // An unknown ID gives a null domain, which becomes DomainInvalid instead of a later
            // NullReferenceException.
            Domain domain = ProviderBL.CreateDmnRetrProvider(_ConnStr).GetDomainByID(domainID);
            if (domain == null)
                throw new GARTEVIOException(ErrorCodeRef.DomainInvalid, ErrorDescRef.DomainInvalid);
            return domain;
        }

        private void UpdateUserList(List<long> userList, Action<User> change, int errCode, string errDesc)
        {
            Execute(() =>
            {
                // The retrieval and write providers are created once and serve every user in the
                // list.
                IUsrRetrieval usrRetr = ProviderBL.CreateUsrRetrProvider(_ConnStr);
                BRIRONIX.BL.IF.Dir.IUserBL userBL = ProviderBL.CreateUserProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                foreach (long userID in userList)
                {
                    // A missing user stops the loop with InvalidUsrID, which is passed on
                    // unchanged. The users before it have already had Update called.
                    User user = usrRetr.GetUserByID(userID);
                    if (user == null)
                        throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, ErrorDescRef.InvalidUsrID);
                    // Example: SetUserListToSuperUser sets RoleID 3 on each user read here, then
                    // the whole record is written back.
                    change(user);
                    userBL.Update(user, false);
                }
            }, ErrorGroup.USER, ErrorLevel.UPDATE, errCode, errDesc);
        }

        /// <summary>
        /// Custom dialing rules as text: one rule a line, "dial string,replace with,append
        /// with,active" (active 1 or 0; left out it is 1). Blank lines are skipped.
        /// </summary>
        private static IEnumerable<string[]> ReadCustomRules(string importStr)
        {
            // Splitting on both '\r' and '\n' with empty entries removed handles "\r\n", "\n" and
            // "\r" line ends alike. A null string reads as no rules.
            foreach (string line in (importStr ?? string.Empty).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // A line of only spaces survives the split and is skipped here.
                if (string.IsNullOrWhiteSpace(line))
                    continue;
                // Each field is trimmed. Example: " 123 , 456,,0 " gives "123", "456", an empty
                // field and "0".
                string[] fields = line.Split(',').Select(f => f.Trim()).ToArray();
                // The defaults are three empty fields and an active flag of "1".
                string[] rule = new string[] { string.Empty, string.Empty, string.Empty, "1" };
                // Fields beyond four are dropped, and missing ones keep their defaults. Example:
                // "99" gives "99", an empty field, an empty field and "1".
                Array.Copy(fields, rule, Math.Min(fields.Length, rule.Length));
                // A new array is made for each line, so a caller keeping one rule is not affected
                // by the next.
                yield return rule;
            }
        }

        private static byte[] WriteCustomRules(IEnumerable<string[]> rules)
        {
            StringBuilder text = new StringBuilder();
            // AppendLine ends each rule with Environment.NewLine, and ReadCustomRules splits on
            // either form of line end.
            foreach (string[] rule in rules)
                text.AppendLine(string.Join(",", rule));
            // Encoding.UTF8.GetBytes writes no byte order mark, so the first bytes are the first
            // rule's text.
            return Encoding.UTF8.GetBytes(text.ToString());
        }

        private static bool ToActive(string value)
        {
            // Only "0" and "false" in any letter case mean inactive. Anything else, including an
            // empty field or "no", means active. ReadCustomRules has already trimmed the value.
            return !(value.Equals("0") || value.Equals("false", StringComparison.OrdinalIgnoreCase));
        }

        private static List<string> SplitAddresses(string addresses)
        {
            return (addresses ?? string.Empty).Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(a => !string.IsNullOrWhiteSpace(a)).ToList();
        }

        private static string Cell(DataRow dr, string column)
        {
            // A blank column name, or one not in the table, gives an empty string instead of an
            // exception. A DBNull cell also gives an empty string, since its ToString is empty.
            // Values are trimmed.
            return !string.IsNullOrWhiteSpace(column) && dr.Table.Columns.Contains(column) ? dr[column].ToString().Trim() : string.Empty;
        }

        #endregion
    }
}
