/*
 * A WCF service, created anew for each call, that keeps no state: every operation builds a
 * business-process object through ProviderBP and hands its arguments straight to it. Queue reads
 * and the schedule go through the message manager made by MsgManager. Sends go through a per-job
 * exporter or through the gateway. Purging and directory sync go through their own ProviderBP
 * objects. Several of these objects are given wfRestRender.GetIPAddress() and Global.connStr, the
 * shared connection setting. Exceptions are not caught here, and IncludeExceptionDetailInFaults
 * returns their details to the agent in the fault.
 */
using System;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using BRIRONIX.BP;
using BRIRONIX.BP.IF.Msg;
using BRIRONIX.Entity.Job;
using BRIRONIX.Entity.Msg;

namespace SelreLio.WebServices
{
    /// <summary>
    /// The dispatcher the dispatch agent calls (001 wfDispatcherClient, contract wfDispatcher): message
    /// queues, sends, gateway checks, purging and directory sync, each done by the business process layer.
    /// Hosted through BRIRONIX.CustomSvcHost.Dispatcher (wfDispatcher.svc).
    /// </summary>
    [ServiceContract(Namespace = "http://welsarixserver/services/wf/", Name = "wfDispatcher")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, IncludeExceptionDetailInFaults = true)]
    public class wfDispatcher
    {
        /// <summary>
        /// A fixed reply with no database or business-layer call, so it answers whenever the
        /// service itself can be reached.
        /// </summary>
        [OperationContract]
        public string ServerStatus()
        {
            return "OK";
        }

        /// <summary>
        /// The schedule procedure's rows, as XML.
        /// </summary>
        [OperationContract]
        public string QuerySchedule()
        {
            // The DataSet name becomes the root element of GetXml's output, so the returned text
            // is wrapped in a Schedule element around the table's rows.
            DataSet ds = new DataSet("Schedule");
            ds.Tables.Add(MsgManager().Schedule());
            return ds.GetXml();
        }

        /// <summary>
        /// Each Get…Queue operation returns the message manager's QJob for that queue unchanged;
        /// DispatcherSendMessage later takes such a job together with the number of the queue it
        /// came from.
        /// </summary>
        [OperationContract]
        public QJob GetEmailQueue()
        {
            return MsgManager().GetEmailQueue();
        }

        [OperationContract]
        public QJob GetFtpQueue()
        {
            return MsgManager().GetFtpQueue();
        }

        [OperationContract]
        public QJob GetHttpQueue()
        {
            return MsgManager().GetHttpQueue();
        }

        [OperationContract]
        public QJob GetFileQueue()
        {
            return MsgManager().GetFileQueue();
        }

        [OperationContract]
        public QJob GetPrintQueue()
        {
            return MsgManager().GetPrintQueue();
        }

        /// <summary>
        /// Jobs from this queue are sent by the Internal case of DispatcherSendMessage, which reads
        /// their CanonicalAddr as a user ID.
        /// </summary>
        [OperationContract]
        public QJob GetInternalQueue()
        {
            return MsgManager().GetInternalQueue();
        }

        /// <summary>
        /// Sends a queued job by its address type (the queue it came from: 1 email, 3 http, 4 ftp, 5 file,
        /// 6 print, 11 internal user); false when the send failed (the failure is stored with the transmission).
        /// </summary>
        [OperationContract]
        public bool DispatcherSendMessage(QJob qjob, int type)
        {
            // One exporter for each call, built from the job's user, transaction, transmission and
            // file name; the status checked at the end is read from this same object.
            IXporter xporter = ProviderBP.CreateXporter(qjob.UserID, qjob.TransactID, qjob.TransmitID, qjob.FileName, wfRestRender.GetIPAddress(), Global.connStr);

            // type is compared with the AddressType values as ints, so any value without a case
            // returns false without sending anything.
            switch (type)
            {
                case (int)BRIRONIX.Entity.Sdk.AddressType.Email: xporter.SendEmail(qjob.CanonicalAddr, qjob.PrioLevel, qjob.SenderName, qjob.RecpName); break;
                case (int)BRIRONIX.Entity.Sdk.AddressType.Http: xporter.SendHttp(qjob.CanonicalAddr); break;
                case (int)BRIRONIX.Entity.Sdk.AddressType.Ftp: xporter.SendFtp(qjob.CanonicalAddr); break;
                case (int)BRIRONIX.Entity.Sdk.AddressType.File: xporter.SendFile(qjob.CanonicalAddr); break;
                case (int)BRIRONIX.Entity.Sdk.AddressType.Printer: xporter.SendPrint(qjob.CanonicalAddr); break;
                // The internal queue's canonical address is the receiving user's ID.
                case (int)BRIRONIX.Entity.Sdk.AddressType.Internal: xporter.SendInternal(qjob.LocalCSID, qjob.LocalCallerID, new System.Collections.Generic.List<long> { Convert.ToInt64(qjob.CanonicalAddr) }, qjob.DisplayAddr, qjob.MessageID, null); break;
                // No exporter method runs for an unknown type, and nothing is recorded for it
                // here.
                default: return false;
            }
            // Success is judged only by the exporter's status after the send: every value other
            // than MsgError gives true. An exception thrown by the exporter is not caught and
            // reaches the agent as a fault.
            return xporter.XmitStatus != (int)MessageStatus.MsgError;
        }

        /// <summary>
        /// gType is cast to GatewayType with no range check, so an undefined number is passed on as
        /// it is.
        /// </summary>
        [OperationContract]
        public bool FilterGateway(int gType, string email)
        {
            return ProviderBP.CreateGateway().Filter((GatewayType)gType, email);
        }

        /// <summary>
        /// The gateway's result is returned unchanged; its meaning is decided by Authenticate.
        /// </summary>
        [OperationContract]
        public long AuthenticateGateway(int gType, string email)
        {
            return ProviderBP.CreateGateway().Authenticate((GatewayType)gType, email);
        }

        /// <summary>
        /// Returns the new message's number.
        /// </summary>
        [OperationContract]
        public string SendFax(long userID, string senderName, string subject, string note, int priority, bool isRawFax,
            string[] recpName, string[] recpAddress, string[] documentName, object[] documentBytes)
        {
            // The per-recipient arrays are sized from recpName: each recipient gets an empty
            // company name and notification address, the same isRawFax flag, and false for email
            // and both receipt flags. For example, two recipients give noText = {"", ""} and no =
            // {false, false}. A null recpName throws here, before anything is sent.
            string[] noText = Enumerable.Repeat(string.Empty, recpName.Length).ToArray();
            bool[] no = new bool[recpName.Length];
            // Compared with SendMessage, this has no company name, mss, msf and hold set to false,
            // an empty schedule date and billing code, and the default notification off.
            OBMessage msg = new OBMessage(senderName, string.Empty, subject, note, false, false, false, string.Empty, priority, string.Empty, string.Empty, false);

            // Each document gets an empty path and a false merge flag, and useDefaultCP is false.
            // Only the MessageNo of the result is returned, as text.
            return ProviderBP.CreateGateway().SendMsg(userID, msg, null, null, recpName, noText, recpAddress,
                Enumerable.Repeat(isRawFax, recpName.Length).ToArray(), no, noText, no, no,
                documentName, Enumerable.Repeat(string.Empty, documentName.Length).ToArray(), documentBytes, new bool[documentName.Length],
                false, wfRestRender.GetIPAddress()).MessageNo.ToString();
        }

        /// <summary>
        /// Returns the new message's number.
        /// </summary>
        [OperationContract]
        public string SendMessage(string userID, string senderName, string senderCompName, string subject, string note,
            string billingCode, string scheduleDate, int priority, bool isOnHold, bool mss, bool msf, bool useDefaultCP,
            string[] trackLabels, string[] trackValues, string[] recpName, string[] recpCompName, string[] recpAddress,
            bool[] recpRawFax, bool[] recpEmail, string[] recpNotifyAddr, bool[] recpIsRRFOn, bool[] recpIsRRSOn,
            string[] docNames, string[] docPaths, object[] docBytes, bool[] docIsMerges)
        {
            // The caller's own flags and dates go in the same positions that SendFax fills with
            // defaults; the last argument, the default notification, stays false here.
            OBMessage msg = new OBMessage(senderName, senderCompName, subject, note, mss, msf, isOnHold, scheduleDate, priority, billingCode, string.Empty, false);

            // userID arrives as text: Convert.ToInt64 throws FormatException for text that is not
            // a number and turns null into 0, both before SendMsg runs. All the per-recipient and
            // per-document arrays go to SendMsg as given.
            return ProviderBP.CreateGateway().SendMsg(Convert.ToInt64(userID), msg, trackLabels, trackValues, recpName, recpCompName, recpAddress,
                recpRawFax, recpEmail, recpNotifyAddr, recpIsRRFOn, recpIsRRSOn, docNames, docPaths, docBytes, docIsMerges,
                useDefaultCP, wfRestRender.GetIPAddress()).MessageNo.ToString();
        }

        /// <summary>
        /// Returns the new message's number.
        /// </summary>
        [OperationContract]
        public string Send(string userID, string senderName, string senderCompName, string subject, string note, string billingCode,
            int priority, string scheduleDate, bool isOnHold, bool mss, bool msf, bool useDefaultNotify, bool useDefaultCP,
            OBDocument[] documents, OBRecipient[] recipients, TrackRec[] trackings)
        {
            // Unlike SendMessage, useDefaultNotify is passed through instead of false.
            OBMessage msg = new OBMessage(senderName, senderCompName, subject, note, mss, msf, isOnHold, scheduleDate, priority, billingCode, string.Empty, useDefaultNotify);

            // A null trackings becomes an empty list, but a null documents or recipients array
            // makes ToList throw ArgumentNullException before SendMsg is called.
            return ProviderBP.CreateGateway().SendMsg(Convert.ToInt64(userID), msg, documents.ToList(), recipients.ToList(),
                (trackings ?? new TrackRec[0]).ToList(), useDefaultCP, wfRestRender.GetIPAddress()).MessageNo.ToString();
        }

        /// <summary>
        /// Returns the error text; empty when the email went out.
        /// </summary>
        [OperationContract]
        public string SendEmail(string userID, string senderEmail, string recpEmail, string subject, string note)
        {
            // Built from the connection setting only, unlike the per-job exporter in
            // DispatcherSendMessage.
            IXporter xporter = ProviderBP.CreateXporter(Global.connStr);
            xporter.SendAdhocEmail(Convert.ToInt64(userID), subject, note, senderEmail, recpEmail);
            // The outcome is read from ErrorInfo after the call, not from a return value.
            return xporter.ErrorInfo;
        }

        /// <summary>
        /// The purged items' files, each "path|login|password", for the agent to delete.
        /// </summary>
        [OperationContract]
        public object[] PurgeItems(string ID, bool debug)
        {
            // ID and debug are passed on unchanged, and the purger's list is turned into an array
            // for the reply.
            return ProviderBP.CreatePurger(wfRestRender.GetIPAddress(), Global.connStr).PurgeItems(ID, debug).ToArray();
        }

        [OperationContract]
        public void AutoSync(string id)
        {
            // Nothing is returned, so a failure reaches the agent only as a fault.
            ProviderBP.CreateADSync(wfRestRender.GetIPAddress()).AutoSync(id);
        }

        /// <summary>
        /// A new message manager for each operation, in line with the per-call instance; nothing is
        /// cached between calls.
        /// </summary>
        private IMsgManager MsgManager()
        {
            return ProviderBP.CreateMsgManager(wfRestRender.GetIPAddress(), Global.connStr);
        }
    }
}
