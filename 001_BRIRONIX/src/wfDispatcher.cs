using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Configuration;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Resources;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Job;
using BRIRONIX.Entity.Msg;

[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
[ServiceContract(Namespace = "http://welsarixserver/services/wf/", ConfigurationName = "wfDispatcher")]
public interface wfDispatcher
{
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/ServerStatus", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/ServerStatusResponse")]
    string ServerStatus();

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/ServerStatus", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/ServerStatusResponse")]
    Task<string> ServerStatusAsync();

    [OperationContract(IsOneWay = true, Action = "http://welsarixserver/services/wf/wfDispatcher/InvokeGateway")]
    void InvokeGateway(string agentID, string licStatus, string evalInfo, string plkGW);

    [OperationContract(IsOneWay = true, Action = "http://welsarixserver/services/wf/wfDispatcher/InvokeGateway")]
    Task InvokeGatewayAsync(string agentID, string licStatus, string evalInfo, string plkGW);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/QuerySchedule", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/QueryScheduleResponse")]
    string QuerySchedule();

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/QuerySchedule", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/QueryScheduleResponse")]
    Task<string> QueryScheduleAsync();

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/GetEmailQueue", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/GetEmailQueueResponse")]
    QJob GetEmailQueue();
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/GetEmailQueue", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/GetEmailQueueResponse")]
    Task<QJob> GetEmailQueueAsync();
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/GetFtpQueue", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/GetFtpQueueResponse")]
    QJob GetFtpQueue();
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/GetFtpQueue", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/GetFtpQueueResponse")]
    Task<QJob> GetFtpQueueAsync();
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/GetHttpQueue", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/GetHttpQueueResponse")]
    QJob GetHttpQueue();
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/GetHttpQueue", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/GetHttpQueueResponse")]
    Task<QJob> GetHttpQueueAsync();
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/GetFileQueue", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/GetFileQueueResponse")]
    QJob GetFileQueue();
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/GetFileQueue", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/GetFileQueueResponse")]
    Task<QJob> GetFileQueueAsync();
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/GetPrintQueue", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/GetPrintQueueResponse")]
    QJob GetPrintQueue();
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/GetPrintQueue", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/GetPrintQueueResponse")]
    Task<QJob> GetPrintQueueAsync();
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/GetInternalQueue", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/GetInternalQueueResponse")]
    QJob GetInternalQueue();
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/GetInternalQueue", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/GetInternalQueueResponse")]
    Task<QJob> GetInternalQueueAsync();
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/DispatcherSendMessage", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/DispatcherSendMessageResponse")]
    bool DispatcherSendMessage(QJob qjob, int type);
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/DispatcherSendMessage", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/DispatcherSendMessageResponse")]
    Task<bool> DispatcherSendMessageAsync(QJob qjob, int type);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/FilterGateway", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/FilterGatewayResponse")]
    bool FilterGateway(int gType, string email);
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/FilterGateway", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/FilterGatewayResponse")]
    Task<bool> FilterGatewayAsync(int gType, string email);
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/AuthenticateGateway", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/AuthenticateGatewayResponse")]
    long AuthenticateGateway(int gType, string email);
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/AuthenticateGateway", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/AuthenticateGatewayResponse")]
    Task<long> AuthenticateGatewayAsync(int gType, string email);

    #region WSE send methods
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/SendFax", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/SendFaxResponse")]
    [ServiceKnownType(typeof(QJob))]
    [ServiceKnownType(typeof(TrackCfg))]
    [ServiceKnownType(typeof(string[]))]
    [ServiceKnownType(typeof(object[]))]
    [ServiceKnownType(typeof(bool[]))]
    [ServiceKnownType(typeof(int[]))]
    [ServiceKnownType(typeof(OBDocument[]))]
    [ServiceKnownType(typeof(OBDocument))]
    [ServiceKnownType(typeof(DocTypes))]
    [ServiceKnownType(typeof(OriOBMsg))]
    [ServiceKnownType(typeof(OBRecipient[]))]
    [ServiceKnownType(typeof(OBRecipient))]
    [ServiceKnownType(typeof(OBNotify[]))]
    [ServiceKnownType(typeof(OBNotify))]
    [ServiceKnownType(typeof(RecvType))]
    [ServiceKnownType(typeof(TrackRec[]))]
    [ServiceKnownType(typeof(TrackRec))]
    string SendFax(
        long userID,
        string senderName,
        string subject,
        string note,
        int priority,
        bool isRawFax,
        string[] recpName,
        string[] recpAddress,
        string[] documentName,
        object[] documentBytes);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/SendFax", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/SendFaxResponse")]
    Task<string> SendFaxAsync(
        long userID,
        string senderName,
        string subject,
        string note,
        int priority,
        bool isRawFax,
        string[] recpName,
        string[] recpAddress,
        string[] documentName,
        object[] documentBytes);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/SendMessage", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/SendMessageResponse")]
    [ServiceKnownType(typeof(QJob))]
    [ServiceKnownType(typeof(TrackCfg))]
    [ServiceKnownType(typeof(string[]))]
    [ServiceKnownType(typeof(object[]))]
    [ServiceKnownType(typeof(bool[]))]
    [ServiceKnownType(typeof(int[]))]
    [ServiceKnownType(typeof(OBDocument[]))]
    [ServiceKnownType(typeof(OBDocument))]
    [ServiceKnownType(typeof(DocTypes))]
    [ServiceKnownType(typeof(OriOBMsg))]
    [ServiceKnownType(typeof(OBRecipient[]))]
    [ServiceKnownType(typeof(OBRecipient))]
    [ServiceKnownType(typeof(OBNotify[]))]
    [ServiceKnownType(typeof(OBNotify))]
    [ServiceKnownType(typeof(RecvType))]
    [ServiceKnownType(typeof(TrackRec[]))]
    [ServiceKnownType(typeof(TrackRec))]
    string SendMessage(
        string userID,
        string senderName,
        string senderCompName,
        string subject,
        string note,
        string billingCode,
        string scheduleDate,
        int priority,
        bool isOnHold,
        bool mss,
        bool msf,
        bool useDefaultCP,
        string[] trackLabels,
        string[] trackValues,
        string[] recpName,
        string[] recpCompName,
        string[] recpAddress,
        bool[] recpRawFax,
        bool[] recpEmail,
        string[] recpNotifyAddr,
        bool[] recpIsRRFOn,
        bool[] recpIsRRSOn,
        string[] docNames,
        string[] docPaths,
        object[] docBytes,
        bool[] docIsMerges);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/SendMessage", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/SendMessageResponse")]
    Task<string> SendMessageAsync(
        string userID,
        string senderName,
        string senderCompName,
        string subject,
        string note,
        string billingCode,
        string scheduleDate,
        int priority,
        bool isOnHold,
        bool mss,
        bool msf,
        bool useDefaultCP,
        string[] trackLabels,
        string[] trackValues,
        string[] recpName,
        string[] recpCompName,
        string[] recpAddress,
        bool[] recpRawFax,
        bool[] recpEmail,
        string[] recpNotifyAddr,
        bool[] recpIsRRFOn,
        bool[] recpIsRRSOn,
        string[] docNames,
        string[] docPaths,
        object[] docBytes,
        bool[] docIsMerges);

    #endregion

    #region WSE send method
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/Send", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/SendResponse")]
    string Send(
        string userID,
        string senderName,
        string senderCompName,
        string subject,
        string note,
        string billingCode,
        int priority,
        string scheduleDate,
        bool isOnHold,
        bool mss,
        bool msf,
        bool useDefaultNotify,
        bool useDefaultCP,
        OBDocument[] documents,
        OBRecipient[] recipients,
        TrackRec[] trackings);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/Send", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/SendResponse")]
    Task<string> SendAsync(
        string userID,
        string senderName,
        string senderCompName,
        string subject,
        string note,
        string billingCode,
        int priority,
        string scheduleDate,
        bool isOnHold,
        bool mss,
        bool msf,
        bool useDefaultNotify,
        bool useDefaultCP,
        OBDocument[] documents,
        OBRecipient[] recipients,
        TrackRec[] trackings);
    #endregion

    #region Web Services Dispatcher

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/SendEmail", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/SendEmailResponse")]
    string SendEmail(
        string userID,
        string senderEmail,
        string recpEmail,
        string subject,
        string note);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/SendEmail", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/SendEmailResponse")]
    Task<string> SendEmailAsync(
        string userID,
        string senderEmail,
        string recpEmail,
        string subject,
        string note);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/PurgeItems", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/PurgeItemsResponse")]
    [ServiceKnownType(typeof(QJob))]
    [ServiceKnownType(typeof(TrackCfg))]
    [ServiceKnownType(typeof(string[]))]
    [ServiceKnownType(typeof(object[]))]
    [ServiceKnownType(typeof(bool[]))]
    [ServiceKnownType(typeof(int[]))]
    [ServiceKnownType(typeof(OBDocument[]))]
    [ServiceKnownType(typeof(OBDocument))]
    [ServiceKnownType(typeof(DocTypes))]
    [ServiceKnownType(typeof(OriOBMsg))]
    [ServiceKnownType(typeof(OBRecipient[]))]
    [ServiceKnownType(typeof(OBRecipient))]
    [ServiceKnownType(typeof(OBNotify[]))]
    [ServiceKnownType(typeof(OBNotify))]
    [ServiceKnownType(typeof(RecvType))]
    [ServiceKnownType(typeof(TrackRec[]))]
    [ServiceKnownType(typeof(TrackRec))]
    object[] PurgeItems(
        string ID,
        bool debug);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/PurgeItems", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/PurgeItemsResponse")]
    Task<object[]> PurgeItemsAsync(
        string ID,
        bool debug);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/AutoSync", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/AutoSyncResponse")]
    void AutoSync(string id);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/AutoSync", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/AutoSyncResponse")]
    Task AutoSyncAsync(string id);

    #region Streaming upload
    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/UploadAttBegin", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/UploadAttBeginResponse")]
    string UploadAttBegin(int fileSize);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/UploadAttBegin", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/UploadAttBeginResponse")]
    Task<string> UploadAttBeginAsync(int fileSize);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/UploadAttEnd", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/UploadAttEndResponse")]
    string UploadAttEnd();

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/UploadAttEnd", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/UploadAttEndResponse")]
    Task<string> UploadAttEndAsync();

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/UploadAtt", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/UploadAttResponse")]
    string UploadAtt(byte[] buffer, int length);

    [OperationContract(Action = "http://welsarixserver/services/wf/wfDispatcher/UploadAtt", ReplyAction = "http://welsarixserver/services/wf/wfDispatcher/UploadAttResponse")]
    Task<string> UploadAttAsync(byte[] buffer, int length);
    #endregion
    #endregion Web Services Dispatcher

}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class wfDispatcherClient : System.ServiceModel.ClientBase<wfDispatcher>, wfDispatcher {
    
    public wfDispatcherClient() {
    }
    
    public wfDispatcherClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public wfDispatcherClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public wfDispatcherClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public wfDispatcherClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public string ServerStatus() {
        return base.Channel.ServerStatus();
    }
    
    public System.Threading.Tasks.Task<string> ServerStatusAsync() {
        return base.Channel.ServerStatusAsync();
    }
    
    public void InvokeGateway(string agentID, string licStatus, string evalInfo, string plkGW) {
        base.Channel.InvokeGateway(agentID, licStatus, evalInfo, plkGW);
    }
    
    public System.Threading.Tasks.Task InvokeGatewayAsync(string agentID, string licStatus, string evalInfo, string plkGW) {
        return base.Channel.InvokeGatewayAsync(agentID, licStatus, evalInfo, plkGW);
    }
    
    public string QuerySchedule() {
        return base.Channel.QuerySchedule();
    }
    
    public System.Threading.Tasks.Task<string> QueryScheduleAsync() {
        return base.Channel.QueryScheduleAsync();
    }
    
    public BRIRONIX.Entity.Job.QJob GetEmailQueue() {
        return base.Channel.GetEmailQueue();
    }
    
    public System.Threading.Tasks.Task<BRIRONIX.Entity.Job.QJob> GetEmailQueueAsync() {
        return base.Channel.GetEmailQueueAsync();
    }
    
    public BRIRONIX.Entity.Job.QJob GetFtpQueue() {
        return base.Channel.GetFtpQueue();
    }
    
    public System.Threading.Tasks.Task<BRIRONIX.Entity.Job.QJob> GetFtpQueueAsync() {
        return base.Channel.GetFtpQueueAsync();
    }
    
    public BRIRONIX.Entity.Job.QJob GetHttpQueue() {
        return base.Channel.GetHttpQueue();
    }
    
    public System.Threading.Tasks.Task<BRIRONIX.Entity.Job.QJob> GetHttpQueueAsync() {
        return base.Channel.GetHttpQueueAsync();
    }
    
    public BRIRONIX.Entity.Job.QJob GetFileQueue() {
        return base.Channel.GetFileQueue();
    }
    
    public System.Threading.Tasks.Task<BRIRONIX.Entity.Job.QJob> GetFileQueueAsync() {
        return base.Channel.GetFileQueueAsync();
    }
    
    public BRIRONIX.Entity.Job.QJob GetPrintQueue() {
        return base.Channel.GetPrintQueue();
    }
    
    public System.Threading.Tasks.Task<BRIRONIX.Entity.Job.QJob> GetPrintQueueAsync() {
        return base.Channel.GetPrintQueueAsync();
    }
    
    public BRIRONIX.Entity.Job.QJob GetInternalQueue() {
        return base.Channel.GetInternalQueue();
    }
    
    public System.Threading.Tasks.Task<BRIRONIX.Entity.Job.QJob> GetInternalQueueAsync() {
        return base.Channel.GetInternalQueueAsync();
    }
    
    public bool DispatcherSendMessage(BRIRONIX.Entity.Job.QJob qjob, int type) {
        return base.Channel.DispatcherSendMessage(qjob, type);
    }
    
    public System.Threading.Tasks.Task<bool> DispatcherSendMessageAsync(BRIRONIX.Entity.Job.QJob qjob, int type) {
        return base.Channel.DispatcherSendMessageAsync(qjob, type);
    }
    
    public bool FilterGateway(int gType, string email) {
        return base.Channel.FilterGateway(gType, email);
    }
    
    public System.Threading.Tasks.Task<bool> FilterGatewayAsync(int gType, string email) {
        return base.Channel.FilterGatewayAsync(gType, email);
    }
    
    public long AuthenticateGateway(int gType, string email) {
        return base.Channel.AuthenticateGateway(gType, email);
    }
    
    public System.Threading.Tasks.Task<long> AuthenticateGatewayAsync(int gType, string email) {
        return base.Channel.AuthenticateGatewayAsync(gType, email);
    }
    
    public string SendFax(long userID, string senderName, string subject, string note, int priority, bool isRawFax, string[] recpName, string[] recpAddress, string[] documentName, object[] documentBytes) {
        return base.Channel.SendFax(userID, senderName, subject, note, priority, isRawFax, recpName, recpAddress, documentName, documentBytes);
    }
    
    public System.Threading.Tasks.Task<string> SendFaxAsync(long userID, string senderName, string subject, string note, int priority, bool isRawFax, string[] recpName, string[] recpAddress, string[] documentName, object[] documentBytes) {
        return base.Channel.SendFaxAsync(userID, senderName, subject, note, priority, isRawFax, recpName, recpAddress, documentName, documentBytes);
    }
    
    public string SendMessage(string userID, string senderName, string senderCompName, string subject, string note, string billingCode, string scheduleDate, int priority, bool isOnHold, bool mss, bool msf, bool useDefaultCP, string[] trackLabels, string[] trackValues, string[] recpName, string[] recpCompName, string[] recpAddress, bool[] recpRawFax, bool[] recpEmail, string[] recpNotifyAddr, bool[] recpIsRRFOn, bool[] recpIsRRSOn, string[] docNames, string[] docPaths, object[] docBytes, bool[] docIsMerges) {
        return base.Channel.SendMessage(userID, senderName, senderCompName, subject, note, billingCode, scheduleDate, priority, isOnHold, mss, msf, useDefaultCP, trackLabels, trackValues, recpName, recpCompName, recpAddress, recpRawFax, recpEmail, recpNotifyAddr, recpIsRRFOn, recpIsRRSOn, docNames, docPaths, docBytes, docIsMerges);
    }
    
    public System.Threading.Tasks.Task<string> SendMessageAsync(string userID, string senderName, string senderCompName, string subject, string note, string billingCode, string scheduleDate, int priority, bool isOnHold, bool mss, bool msf, bool useDefaultCP, string[] trackLabels, string[] trackValues, string[] recpName, string[] recpCompName, string[] recpAddress, bool[] recpRawFax, bool[] recpEmail, string[] recpNotifyAddr, bool[] recpIsRRFOn, bool[] recpIsRRSOn, string[] docNames, string[] docPaths, object[] docBytes, bool[] docIsMerges) {
        return base.Channel.SendMessageAsync(userID, senderName, senderCompName, subject, note, billingCode, scheduleDate, priority, isOnHold, mss, msf, useDefaultCP, trackLabels, trackValues, recpName, recpCompName, recpAddress, recpRawFax, recpEmail, recpNotifyAddr, recpIsRRFOn, recpIsRRSOn, docNames, docPaths, docBytes, docIsMerges);
    }
    
    public string Send(string userID, string senderName, string senderCompName, string subject, string note, string billingCode, int priority, string scheduleDate, bool isOnHold, bool mss, bool msf, bool useDefaultNotify, bool useDefaultCP, BRIRONIX.Entity.Msg.OBDocument[] documents, BRIRONIX.Entity.Msg.OBRecipient[] recipients, BRIRONIX.Entity.Msg.TrackRec[] trackings) {
        return base.Channel.Send(userID, senderName, senderCompName, subject, note, billingCode, priority, scheduleDate, isOnHold, mss, msf, useDefaultNotify, useDefaultCP, documents, recipients, trackings);
    }
    
    public System.Threading.Tasks.Task<string> SendAsync(string userID, string senderName, string senderCompName, string subject, string note, string billingCode, int priority, string scheduleDate, bool isOnHold, bool mss, bool msf, bool useDefaultNotify, bool useDefaultCP, BRIRONIX.Entity.Msg.OBDocument[] documents, BRIRONIX.Entity.Msg.OBRecipient[] recipients, BRIRONIX.Entity.Msg.TrackRec[] trackings) {
        return base.Channel.SendAsync(userID, senderName, senderCompName, subject, note, billingCode, priority, scheduleDate, isOnHold, mss, msf, useDefaultNotify, useDefaultCP, documents, recipients, trackings);
    }
    
    public string SendEmail(string userID, string senderEmail, string recpEmail, string subject, string note) {
        return base.Channel.SendEmail(userID, senderEmail, recpEmail, subject, note);
    }
    
    public System.Threading.Tasks.Task<string> SendEmailAsync(string userID, string senderEmail, string recpEmail, string subject, string note) {
        return base.Channel.SendEmailAsync(userID, senderEmail, recpEmail, subject, note);
    }
    
    public object[] PurgeItems(string ID, bool debug) {
        return base.Channel.PurgeItems(ID, debug);
    }
    
    public System.Threading.Tasks.Task<object[]> PurgeItemsAsync(string ID, bool debug) {
        return base.Channel.PurgeItemsAsync(ID, debug);
    }
    
    public void AutoSync(string id) {
        base.Channel.AutoSync(id);
    }
    
    public System.Threading.Tasks.Task AutoSyncAsync(string id) {
        return base.Channel.AutoSyncAsync(id);
    }
    
    public string UploadAttBegin(int fileSize) {
        return base.Channel.UploadAttBegin(fileSize);
    }
    
    public System.Threading.Tasks.Task<string> UploadAttBeginAsync(int fileSize) {
        return base.Channel.UploadAttBeginAsync(fileSize);
    }
    
    public string UploadAttEnd() {
        return base.Channel.UploadAttEnd();
    }
    
    public System.Threading.Tasks.Task<string> UploadAttEndAsync() {
        return base.Channel.UploadAttEndAsync();
    }
    
    public string UploadAtt(byte[] buffer, int length) {
        return base.Channel.UploadAtt(buffer, length);
    }
    
    public System.Threading.Tasks.Task<string> UploadAttAsync(byte[] buffer, int length) {
        return base.Channel.UploadAttAsync(buffer, length);
    }
}
