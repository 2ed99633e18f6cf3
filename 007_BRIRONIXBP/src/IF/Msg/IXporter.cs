/*
 * Declares outbound sends for email, FTP, HTTP, file, print and internal targets. Most of them
 * take one canonical address string, and there are three SendAdhocEmail overloads. Every send
 * returns void. The only values the interface exposes are the get-only ErrorInfo and XmitStatus.
 */
using System.Collections.Generic;


namespace BRIRONIX.BP.IF.Msg
{
    public interface IXporter
    {
        void SendAdhocEmail(long userID, long notifyUserID, AdhocType adhocType, long id, bool isMsg);
        void SendEmail(string canonicalAddr, int prioLevel, string senderName, string recpName);
        void SendAdhocEmail(long domainID, string subject, string emailBody, int prioLevel, string senderName, string senderAddr, List<string> toList, List<string> ccList, List<string> bccList);
        void SendAdhocEmail(long userID, string subject, string emailBody, string senderAddr, string recpAddr);
        string ErrorInfo { get; }
        int XmitStatus { get; }
        void SendFtp(string canonicalAddr);
        void SendHttp(string canonicalAddr);
        void SendFile(string canonicalAddr);
        void SendPrint(string canonicalAddr);
        void SendInternal(string localCSID, string localCallerID, List<long> recpList, string recpName, long msgID, byte[] bytes);
    }
}
