/*
 * Runs the message-approval workflow through three stored procedures, each fed by a parameter
 * collection whose output parameter is read back after execution. Create sends sender, assignee,
 * message and description, then keeps the returned result ID in the inherited _ResultID field. Its
 * finally block reads that field to decide whether to write an action trail. Reply sends the
 * request ID, status and reply text, then copies the returned message ID onto the passed object
 * and returns it. Update returns the approver ID for a message. Every method logs a failure
 * through LoggerManager under BL_Msg and rethrows it.
 */
using System;
using BRIRONIX.Log;
using System.Data;

using BRIRONIX.Entity.Msg;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib;
using BRIRONIX.DL.Lib.SP;

using BRIRONIX.BL.IF.Msg;
using BRIRONIX.BL.Data;
using BRIRONIX.BL.IF.Data;

namespace BRIRONIX.BL.Msg
{
	/// <summary>
	/// Summary description for ApprovalBL.
	/// </summary>
	public class ApprovalBL : BaseBL, IApprovalBL
	{
        #region Constructors

		/// <summary>
		/// Create an instance of ApprovalBL.
		/// </summary>
		/// <param name="userID">User ID</param>
		/// <param name="ipAddr">IP Address</param>
		/// <param name="connStr">DB Connection</param>
        public ApprovalBL(long userID, string ipAddr, DbConnectionString connStr) : base(userID, ipAddr, connStr) { }

        #endregion

        #region IApprovalBL Members

		/// <summary>
		/// Create a message approval.
		/// </summary>
		/// <param name="obj">Message Approval Object</param>
		public void Create(Approval obj)
		{
			try
			{
				// create message approval
				DataParameterCollection ps = new DataParameterCollection();
				ps.Add(new InputDataParameter(SP_fxsp_ApprovalReqList_cr.pFromUserID ,obj.FromUserID ,DbType.Int64));
				ps.Add(new InputDataParameter(SP_fxsp_ApprovalReqList_cr.pAssignToUserID ,obj.AssignToUserID ,DbType.Int64));
				ps.Add(new InputDataParameter(SP_fxsp_ApprovalReqList_cr.pMessageID ,obj.MessageID ,DbType.Int64));
				// The description parameter is declared with a size of 255.
				ps.Add(new InputDataParameter(SP_fxsp_ApprovalReqList_cr.pDesc ,obj.Desc ,DbType.String ,255));
				// The output slot starts as null; the procedure fills it, and it is read back
				// below by the same name.
				ps.Add(new OutputDataParameter(SP_fxsp_ApprovalReqList_cr.pResultID ,null ,DbType.Int32));

				DbUtil.ExecuteSP(SP_fxsp_ApprovalReqList_cr.SP_Name ,ps ,_ConnStr);
				// Convert.ToInt32 throws if the procedure returns DBNull, which sends control to
				// the catch block.
				_ResultID = Convert.ToInt32(ps[SP_fxsp_ApprovalReqList_cr.pResultID].Value);
			}
			catch(System.Exception ex)
			{
				// Create logs at High level, while Reply and Update log at Medium.
				LoggerManager.LogError(_ConnStr ,ex ,ErrorGroup.BL_Msg ,ErrorLevel.High);
				throw ex;
			}
			finally
			{
                // The finally block runs even after the catch rethrows, so the trail is skipped
                // whenever the field is 0 or less.
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID,
                        obj.AssignToUserID.ToString(), obj.MessageID.ToString(), _IPAddr);
                }
			}
		}

		/// <summary>
		/// Reply to an approval request.
		/// </summary>
		/// <param name="obj">Message Approval Object</param>
		public long Reply(Approval obj)
		{
			try
			{
				// reply to approval request
				DataParameterCollection ps = new DataParameterCollection();
				ps.Add(new InputDataParameter(SP_fxsp_ApprovalReqList_rpl.pApprovalReqID ,obj.ApprovalReqID ,DbType.Int64));
				ps.Add(new InputDataParameter(SP_fxsp_ApprovalReqList_rpl.pReqStatus ,obj.Status ,DbType.Int32));
				ps.Add(new InputDataParameter(SP_fxsp_ApprovalReqList_rpl.pReply ,obj.Reply ,DbType.String ,255));
				ps.Add(new OutputDataParameter(SP_fxsp_ApprovalReqList_rpl.pMessageID ,null ,DbType.Int64));

				DbUtil.ExecuteSP(SP_fxsp_ApprovalReqList_rpl.SP_Name ,ps ,_ConnStr);
                // Writing the ID back means the caller's object also carries the message the reply
                // belongs to.
                obj.MessageID = Convert.ToInt64(ps[SP_fxsp_ApprovalReqList_rpl.pMessageID].Value);
			}
			catch(System.Exception ex)
			{
				LoggerManager.LogError(_ConnStr ,ex ,ErrorGroup.BL_Msg ,ErrorLevel.Medium);
				throw ex;
			}

			return obj.MessageID;
		}

		/// <summary>
		/// Update message's approval status.
		/// </summary>
		/// <param name="msgID">Message ID</param>
		/// <returns>long</returns>
		public long Update(long msgID)
		{
			long approvalUserID = 0;

			try
			{
				DataParameterCollection ps = new DataParameterCollection();
				ps.Add(new InputDataParameter(SP_fxsp_ApprovalReqList_upd.pMessageID ,msgID ,DbType.Int64));
				ps.Add(new OutputDataParameter(SP_fxsp_ApprovalReqList_upd.pApproverUserID ,null ,DbType.Int64));

				DbUtil.ExecuteSP(SP_fxsp_ApprovalReqList_upd.SP_Name ,ps ,_ConnStr);
                object approverValue = ps[SP_fxsp_ApprovalReqList_upd.pApproverUserID].Value;
                // A null approver becomes 0 instead of failing the conversion, so callers get 0
                // when no approver comes back.
                approvalUserID = Convert.IsDBNull(approverValue) ? 0 : Convert.ToInt64(approverValue);
			}
			catch(System.Exception ex)
			{
				LoggerManager.LogError(_ConnStr ,ex ,ErrorGroup.BL_Msg ,ErrorLevel.Medium);
				throw ex;
			}

			return approvalUserID;
		}

		#endregion
	}
}
