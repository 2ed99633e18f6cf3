/*
 * Declares message pipeline calls for inbound fax jobs, job picking and rendering updates. It also
 * has two UpdateOBResult overloads, one taking a FaxJobOut and one taking raw figures. Schedule
 * returns a DataTable, and there is one queue getter per delivery channel, each returning a QJob.
 */
using System.Data;
using System.Collections.Generic;

using BRIRONIX.Entity.Job;

namespace BRIRONIX.BP.IF.Msg
{
    public interface IMsgManager
    {
        void ReceiveMessage(FaxJobIn job, byte[] fileBytes, string serverIP, string agentID, int addrTypeID, long prevMsgID, List<long> intUserList);
        PickAndDropJob PickJob();
        string GetFailedRender(long jobID);
        void UpdateWFRendering(WFRenderJob job);
        void UpdateRenderingStatus(RenderDocJob job);
        void UpdateOBResult(FaxJobOut jobOut);
        void UpdateOBResult(long xmitID, int pagesDelivered, int xmitStatus, string errorInfo, int transmitTime);
        DataTable Schedule();
        QJob GetEmailQueue();
        QJob GetHttpQueue();
        QJob GetFtpQueue();
        QJob GetFileQueue();
        QJob GetPrintQueue();
        QJob GetInternalQueue();
    }
}
