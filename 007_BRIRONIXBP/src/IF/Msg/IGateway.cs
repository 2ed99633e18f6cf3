/*
 * Declares gateway entry points: InvokeGateway with licence details, Authenticate and Filter keyed
 * by GatewayType and an email string, and two SendMsg overloads for a user id. One overload takes
 * entity lists. The other takes a separate array per field, including recpEmailList, which the
 * ISDKManager arrays lack.
 */
using System.Collections.Generic;

using BRIRONIX.Entity.Msg;

namespace BRIRONIX.BP.IF.Msg
{
    public interface IGateway
    {
        void InvokeGateway(int sourceID, string licType, string licCode, string licStatus, string evalInfo);
        long Authenticate(GatewayType gType, string email);
        bool Filter(GatewayType gType, string email);
        OBMsgCreated SendMsg(long userID, OBMessage obMsg, List<OBDocument> documentList, List<OBRecipient> recpList, List<TrackRec> trackList, bool useDefaultCP, string ipAddress);
        OBMsgCreated SendMsg(long userID, OBMessage obMsg, string[] trackLabelList, string[] trackValueList, string[] recpNameList, string[] recpCompNameList, string[] recpAddressList, bool[] recpRawFaxList, bool[] recpEmailList, string[] recpNotifyAddrList, bool[] recpIsRRFOnListList, bool[] recpIsRRSOnList, string[] docNameList, string[] docPathList, object[] docByteList, bool[] docIsMergeList, bool useDefaultCP, string ipAddress);

    }
}
