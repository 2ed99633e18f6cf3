/*
 * Records and advances messages in the database through stored procedures. It covers outbound and
 * inbound messages, their per-recipient transactions and per-attempt transmissions, owners,
 * tracking values, documents, bar codes, queue and schedule resets, and job pickup for delivery
 * workers. Each public method builds a DataParameterCollection of typed input and output
 * parameters, runs one procedure through DbUtil on the base-class connection string, and copies
 * output values back onto the passed entity or onto a new job object. Many methods keep the
 * procedure's result code in the shared instance field _ResultID and, in a finally block, write an
 * action-trail entry when it is positive. The IDs that transactions and transmissions take as
 * input are the IDs returned by earlier create calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BRIRONIX.DL.DC;
using System.Data;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Log;
using BRIRONIX.Entity.Msg;
using BRIRONIX.DL.Lib.Query;
using BRIRONIX.Entity.Job;
using BRIRONIX.Entity.Cfg;
using AddressType = BRIRONIX.Entity.Sdk.AddressType;

namespace BRIRONIX.BL.Msg
{
    /// <summary>
    /// Msg actions
    /// </summary>
    public class MessageBL : BaseBL, BRIRONIX.BL.IF.Msg.IMessageBL
    {
        /// <summary>
        /// class constructor
        /// </summary>
        public MessageBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        { }

        /// <summary>
        /// Inserts an outbound message header and returns the same object with the
        /// database-assigned message ID, message number, storage ID and attachment path filled in.
        /// AdditionalInfo must already hold an "OverallStatus" entry, and it gains a "MaskPath"
        /// entry on return.
        /// </summary>
        public Message CreateOutbound(Message obj)
        {
            try
            {
                // A fresh parameter collection per call keeps calls independent of each other;
                // only _ResultID carries over between calls on the same instance.
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_cr.pUserID, obj.UserID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_cr.pScheduleDate, null, DbType.DateTime));
                // DateTime.MinValue, the default of an unset DateTime, is treated as "no
                // schedule", so the parameter is sent as DBNull instead of the year-1 minimum
                // value.
                if (DateTime.MinValue == obj.ScheduleDate)
                {
                    para[SP_fxsp_Msg_OB_cr.pScheduleDate].Value = DBNull.Value;
                }
                else
                {
                    para[SP_fxsp_Msg_OB_cr.pScheduleDate].Value = obj.ScheduleDate;
                }
                // The trailing numbers are the declared sizes of the string parameters and are
                // expected to match the procedure's parameter definitions.
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_cr.pSenderCompName, obj.SenderCompName, DbType.String, 200));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_cr.pSenderName, obj.SenderName, DbType.String, 100));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_cr.pSubject, obj.Subject, DbType.String, 255));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_cr.pNote, obj.Note, DbType.String, 1000));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_cr.pOverflowNote, obj.OverflowNote, DbType.String, 4000));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_cr.pBillingCode, obj.BillingCode, DbType.String, 256));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_cr.pWithMergeDoc, obj.WithMergeDoc, DbType.Boolean));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_cr.pPriority, obj.Priority, DbType.Int32));
                // The overall status travels as text in AdditionalInfo and is trimmed before being
                // bound as Int32, so the entry must be present, non-null and numeric.
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_cr.pMsgOverallStatus, (obj.AdditionalInfo["OverallStatus"]).Trim(), DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_cr.pSourceMessageID, obj.SourceMessageID, DbType.Int64));
                // The parameters from here on are outputs, filled by the procedure and read back
                // after ExecuteSP.
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_cr.pMessageID, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_cr.pAttachStoragePath, null, DbType.String, 1000));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_cr.pStorageID, null, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_cr.pMaskPath, null, DbType.String, 500));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_cr.pMsgNo, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_cr.pResultID, null, DbType.Int32));

                // ExecuteSP runs the procedure on _ConnStr and leaves the output values in para.
                DbUtil.ExecuteSP(SP_fxsp_Msg_OB_cr.SP_Name, para, _ConnStr);
                // _ResultID is kept on the instance so the finally block can decide whether to
                // write the action trail; Convert.ToInt32 of a null value gives 0, which
                // suppresses the trail entry.
                this._ResultID = Convert.ToInt32(para[SP_fxsp_Msg_OB_cr.pResultID].Value);
                // Each optional ID output is checked through its string form first. A DBNull
                // output converts to an empty string, so the property keeps its incoming value
                // instead of Convert throwing.
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_cr.pMessageID].Value.ToString()))
                {
                    obj.MessageID = Convert.ToInt64(para[SP_fxsp_Msg_OB_cr.pMessageID].Value);
                }
                // The attachment path is copied without a check, so a DBNull output leaves an
                // empty string on the object.
                obj.AttachStoragePath = para[SP_fxsp_Msg_OB_cr.pAttachStoragePath].Value.ToString();
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_cr.pStorageID].Value.ToString()))
                {
                    obj.StorageID = Convert.ToInt32(para[SP_fxsp_Msg_OB_cr.pStorageID].Value);
                }
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_cr.pMsgNo].Value.ToString()))
                {
                    obj.MessageNo = Convert.ToInt64(para[SP_fxsp_Msg_OB_cr.pMsgNo].Value);
                }
                // MaskPath has no property on Message and is returned through AdditionalInfo,
                // where callers read it after the call.
                obj.AdditionalInfo.Add("MaskPath", para[SP_fxsp_Msg_OB_cr.pMaskPath].Value.ToString());

            }
            catch (Exception ex)
            {
                // ErrorGroup and ErrorLevel classify the failure in the log, and the exception is
                // then rethrown so callers still see it.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Task_Execute, ErrorLevel.Error);
                throw ex;
            }
            finally
            {
                // The trail runs in finally, so it is also attempted after an exception. It uses
                // whatever _ResultID holds at that moment, which comes from an earlier call on
                // this instance if this call failed before assigning it.
                if (_ResultID > 0)
                {
                    // The trail's subject is the message ID: the one just assigned, or the
                    // incoming value when no ID came back.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.MessageID.ToString(), _IPAddr);
                }
            }
            // Returns the same instance it was given, now carrying the database-assigned values.
            return obj;
        }

        /// <summary>
        /// Stores one template component for a transaction. The transaction ID, template, address
        /// type and sequence number locate it, and Data holds its content.
        /// </summary>
        public void CreateComponent(Component obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Templ_Compt_cr.pMsgTransactID, obj.TransactID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Templ_Compt_cr.pTemplateID, obj.TemplateID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Templ_Compt_cr.pAddressTypeID, obj.AddressTypeID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Templ_Compt_cr.pComptSeq, obj.ComptSeq, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Templ_Compt_cr.pUsageRef, obj.UsageRef, DbType.String, 50));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Templ_Compt_cr.pFileExtension, obj.FileExtension, DbType.String, 10));
                // A size of -1 is the ADO.NET convention for an unbounded string, which lets Data
                // exceed the fixed sizes used for the other fields.
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Templ_Compt_cr.pData, obj.Data, DbType.String, -1));

                // No output is read and _ResultID is not touched, so no action trail is written
                // for components.
                DbUtil.ExecuteSP(SP_fxsp_Msg_OB_Templ_Compt_cr.SP_Name, para, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_OB_TransactTemplCompt, ErrorLevel.Error);
                throw ex;
            }

        }

        /// <summary>
        /// Creates the outbound transaction for one recipient of a message and returns the object
        /// with the new transaction ID, the notify flag and the template ID set by the procedure.
        /// </summary>
        public Transact CreateOBXsact(Transact obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                // The user comes from the instance (_UserID, set by the constructor), not from
                // obj.UserID as in CreateOutbound.
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pUserID, _UserID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pMessageID, obj.MessageID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pTransactStatus, obj.Status, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pTransactAsTypeID, obj.TransactAsTypeID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pRecpCompName, obj.RecpCompName, DbType.String, 200));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pRecpName, obj.RecpName, DbType.String, 100));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pMsgDisplayAddr, obj.DisplayAddr, DbType.String, 255));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pMsgCanonicalAddr, obj.CanonicalAddr, DbType.String, 255));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pAddressTypeID, obj.AddressTypeID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pIncludeRawDoc, obj.IncludeRawDoc, DbType.Boolean));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pFaxDialString, obj.FaxDialString, DbType.String, 50));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pDocumentID, obj.DocumentID, DbType.Int64));

                // Three outputs come back: the new transaction ID, whether the procedure treats
                // this as a notify transaction, and a template ID. Each is applied only when it is
                // not empty.
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pMsgTransactID, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pIsNotifyTransaction, null, DbType.Boolean));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transact_cr.pTemplateID, null, DbType.Int64));
                
                DbUtil.ExecuteSP(SP_fxsp_Msg_OB_Transact_cr.SP_Name, para, _ConnStr);

                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_Transact_cr.pMsgTransactID].Value.ToString()))
                {
                    // TransactID is the input that CreateOBXmit, CreateComponent and
                    // CreateOBShadow bind, so this call has to come before them.
                    obj.TransactID = Convert.ToInt64(para[SP_fxsp_Msg_OB_Transact_cr.pMsgTransactID].Value);
                }

                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_Transact_cr.pIsNotifyTransaction].Value.ToString()))
                {
                    obj.IsNotifyTransaction = Convert.ToBoolean(para[SP_fxsp_Msg_OB_Transact_cr.pIsNotifyTransaction].Value);
                }

                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_Transact_cr.pTemplateID].Value.ToString()))
                {
                    // The procedure's template ID replaces any value the caller set. It is then
                    // available to CreateComponent, which binds both TemplateID and TransactID.
                    obj.TemplateID = Convert.ToInt64(para[SP_fxsp_Msg_OB_Transact_cr.pTemplateID].Value);
                }
            }
            catch (Exception ex)
            {
                // Logged under the outbound-transaction group, which the inbound transaction and
                // dial-string methods also use.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_OB_TransactCreate, ErrorLevel.Error);
                throw ex;
            }
            // Only the three output fields change; all other fields of obj are returned as given.
            return obj;
        }

        /// <summary>
        /// Creates an outbound transmission attempt under an existing transaction and returns the
        /// new transmission ID, which is also stored on obj.TransmitID. AdditionalInfo must hold
        /// "CrType" and "ServerType" entries.
        /// </summary>
        public long CreateOBXmit(Transmit obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_cr.pMsgTransactID, obj.TransactID, DbType.Int64));
                // The creation type is read from AdditionalInfo as text, trimmed, and bound with a
                // 10-character size.
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_cr.pTransmitCrType, (obj.AdditionalInfo["CrType"]).Trim(), DbType.String, 10));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_cr.pStartPageNo, obj.StartPageNo, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_cr.pPortNo, obj.PortNo, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_cr.pBoardID, obj.BoardID, DbType.String, 125));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_cr.pServerIP, obj.ServerIP, DbType.String, 25));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_cr.pAgentID, obj.AgentID, DbType.Int32));
                // A blank ServerType defaults to the text "1", which is then bound as Int32. A
                // null entry still throws on the inner Trim, because that runs before the blank
                // check.
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_cr.pServerType, (string.IsNullOrWhiteSpace(obj.AdditionalInfo["ServerType"].Trim())) ? @"1" : (obj.AdditionalInfo["ServerType"]).Trim(), DbType.Int32));
                
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transmit_cr.pMsgTransmitID, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transmit_cr.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Msg_OB_Transmit_cr.SP_Name, para, _ConnStr);
                this._ResultID = Convert.ToInt32(para[SP_fxsp_Msg_OB_Transmit_upd.pResultID].Value);
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_Transmit_cr.pMsgTransmitID].Value.ToString()))
                {
                    // TransmitID later serves as the key for UpdateOBXmit, UpdateXmitStatus and
                    // the queue and schedule resets.
                    obj.TransmitID = Convert.ToInt64(para[SP_fxsp_Msg_OB_Transmit_cr.pMsgTransmitID].Value);
                }
                
            }
            catch (Exception ex)
            {
                // Logged under the transmit-update group at Error level.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Status_XmitUpd, ErrorLevel.Error);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The trail is keyed by the transmission ID: the new one, or the incoming
                    // TransmitID when none came back.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.TransmitID.ToString(), _IPAddr);
                }
            }
           // Only the ID is returned, although TransmitID is also set on the caller's object.
           return obj.TransmitID;
        }

        /// <summary>
        /// Records the result of an outbound transmission attempt. Returns obj with what the
        /// procedure reports back: whether to continue notify processing, whether to create another
        /// transmission, the transaction ID, the next start page, and the previous attempt's port,
        /// board, server, agent and server type in AdditionalInfo.
        /// </summary>
        public Transmit UpdateOBXmit(Transmit obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                // TransmitID identifies the attempt being closed and comes from CreateOBXmit or
                // from a queue pickup.
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pMsgTransmitID, obj.TransmitID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pPageCountSent, obj.PageCountSent, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pTransmitStatus, obj.TransmitStatus, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pTransmitSpeed, obj.TransmitSpeed, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pCallDuration, obj.CallDuration, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pTransmitDuration, obj.TransmitDuration, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pCalledNumber, obj.CalledNumber, DbType.String, 25));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pCallingNumber, obj.CallingNumber, DbType.String, 25));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pRemoteCSID, obj.RemoteCSID, DbType.String, 100));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pCompressionMode, obj.CompressionMode, DbType.String, 256));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pErrorID, obj.ErrorID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pErrorInfo, obj.ErrorInfo, DbType.String, 150));
                // CompleteDate is bound as it is; there is no DateTime.MinValue-to-DBNull mapping
                // here as in CreateOutbound.
                para.Add(new InputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pCompleteDate, obj.CompleteDate, DbType.DateTime));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pResultID, null, DbType.Int32));
                // The continue-notify output is declared Int32 and turned into a bool below, while
                // the continue-create output is already Boolean.
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pContNotifyProc, null, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pMsgTransactID, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pContTransmitCr, null, DbType.Boolean));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pPost_StartPageNo, null, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pPre_PortNo, null, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pPre_BoardID, null, DbType.String, 125));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pPre_ServerIP, null, DbType.String, 25));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pPre_AgentID, null, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_OB_Transmit_upd.pXmitServerType, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Msg_OB_Transmit_upd.SP_Name, para, _ConnStr);
                
                // The trail in finally depends on this result code. The remaining outputs are
                // applied only when they are not empty.
                this._ResultID = Convert.ToInt32(para[SP_fxsp_Msg_OB_Transmit_upd.pResultID].Value);
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_Transmit_upd.pContNotifyProc].Value.ToString()))
                {
                    // The Int32 goes through Convert.ToBoolean, so 0 gives false and any other
                    // value true; for example, 1 sets ContinueNotify.
                    obj.ContinueNotify = Convert.ToBoolean(Convert.ToInt32(para[SP_fxsp_Msg_OB_Transmit_upd.pContNotifyProc].Value));
                }
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_Transmit_upd.pContTransmitCr].Value.ToString()))
                {
                    // ContinueCrXmit tells the caller whether another transmission attempt should
                    // be created through CreateOBXmit.
                    obj.ContinueCrXmit = Convert.ToBoolean(para[SP_fxsp_Msg_OB_Transmit_upd.pContTransmitCr].Value);
                }
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_Transmit_upd.pMsgTransactID].Value.ToString()))
                {
                    // TransactID is overwritten with the procedure's value, so a caller that
                    // supplied only TransmitID gets the owning transaction back.
                    obj.TransactID = Convert.ToInt64(para[SP_fxsp_Msg_OB_Transmit_upd.pMsgTransactID].Value);
                }
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_Transmit_upd.pPost_StartPageNo].Value.ToString()))
                {
                    // StartPageNo is replaced with the page the procedure gives for the next
                    // attempt, when it gives one.
                    obj.StartPageNo = Convert.ToInt32(para[SP_fxsp_Msg_OB_Transmit_upd.pPost_StartPageNo].Value);
                }
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_Transmit_upd.pPre_PortNo].Value.ToString()))
                {
                    // The previous attempt's values go into AdditionalInfo as strings under "Pre"
                    // keys. Port, agent and server type are added only when present, while board
                    // ID and server IP are always added, possibly as empty strings.
                    obj.AdditionalInfo.Add("PrePortNo", para[SP_fxsp_Msg_OB_Transmit_upd.pPre_PortNo].Value.ToString());
                }
                obj.AdditionalInfo.Add("PreBoardID", para[SP_fxsp_Msg_OB_Transmit_upd.pPre_BoardID].Value.ToString());
                obj.AdditionalInfo.Add("PreServerIP", para[SP_fxsp_Msg_OB_Transmit_upd.pPre_ServerIP].Value.ToString());
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_Transmit_upd.pPre_AgentID].Value.ToString()))
                {
                    obj.AdditionalInfo.Add("PreAgentID", para[SP_fxsp_Msg_OB_Transmit_upd.pPre_AgentID].Value.ToString());
                }
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_OB_Transmit_upd.pXmitServerType].Value.ToString()))
                {
                    obj.AdditionalInfo.Add("ServerType", para[SP_fxsp_Msg_OB_Transmit_upd.pXmitServerType].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                // Failures here are logged at Critical level, above the Error level used by the
                // create methods.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Status_XmitUpd, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The trail is keyed by the transmission ID that was passed in.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.TransmitID.ToString(), _IPAddr);
                }
            }
            return obj;
        }

        /// <summary>
        /// Creates a notification shadow record for an outbound transaction. The five flag values
        /// come from the AdditionalInfo entries "MSF", "MSS", "RRF", "RRS" and "MSB", each trimmed
        /// and bound as Int32, so all five keys must be present with non-null numeric values.
        /// </summary>
        public void CreateOBShadow(Transact obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                // Unlike CreateOBXsact, the user here is taken from obj.UserID.
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pUserID, obj.UserID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pMessageID, obj.MessageID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pMsgTransactID, obj.TransactID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pRecpName, obj.RecpName, DbType.String, 100));
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pRecpCompName, obj.RecpCompName, DbType.String, 200));
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pAddressTypeID, obj.AddressTypeID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pNotifyDisplayAddr, obj.DisplayAddr, DbType.String, 255));
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pNotifyCanonicalAddr, obj.CanonicalAddr, DbType.String, 255));
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pMSF, (obj.AdditionalInfo["MSF"]).Trim(), DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pMSS, (obj.AdditionalInfo["MSS"]).Trim(), DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pRRF, (obj.AdditionalInfo["RRF"]).Trim(), DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pRRS, (obj.AdditionalInfo["RRS"]).Trim(), DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Notify_OB_Shadow_Rec_cr.pMSB, (obj.AdditionalInfo["MSB"]).Trim(), DbType.Int32));
               
                // No output is read and no action trail is written for shadow records.
                DbUtil.ExecuteSP(SP_fxsp_Notify_OB_Shadow_Rec_cr.SP_Name, para, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Notify_OB_Shadow_Create, ErrorLevel.Error);
                throw ex;
            }
        }

        /// <summary>
        /// Sets a message's priority and writes an action trail keyed by the message ID when the
        /// result code is positive.
        /// </summary>
        public void ResetPriority(long msgID, int priority)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Priority_Reset.pMessageID, msgID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Priority_Reset.pPriority, priority, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_Priority_Reset.pResultID, null, DbType.Int32));
                // The priority procedure has a single output, its result code.
                DbUtil.ExecuteSP(SP_fxsp_Msg_Priority_Reset.SP_Name, para, _ConnStr);

                this._ResultID = Convert.ToInt32(para[SP_fxsp_Msg_OB_Transmit_upd.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Logged under the general task group at Critical level.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Task_Execute, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, msgID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Inserts an inbound message and returns obj with the new message ID, the storage ID, the
        /// inbound storage path in AttachStoragePath and a "MaskPath" entry. AdditionalInfo must
        /// supply "RemoteCSID" and "CallingNumber".
        /// </summary>
        public Message CreateInbound(Message obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                // These two values are read from AdditionalInfo rather than from properties and
                // are trimmed, so a null entry throws before any database call is made.
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_cr.pRemoteCSID, obj.AdditionalInfo["RemoteCSID"].Trim(), DbType.String, 100));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_cr.pCallingNumber, obj.AdditionalInfo["CallingNumber"].Trim(), DbType.String, 100));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_cr.pCrDate, obj.CrDate, DbType.DateTime));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_cr.pExchRefCode, obj.ExchRefCode, DbType.String, 2000));

                para.Add(new OutputDataParameter(SP_fxsp_Msg_IB_cr.pIBStoragePath, null, DbType.String, 500));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_IB_cr.pStorageID, null, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_IB_cr.pMaskPath, null, DbType.String, 500));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_IB_cr.pNewMessageID, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_IB_cr.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Msg_IB_cr.SP_Name, para, _ConnStr);
                // The result code is read before the other outputs so that the trail decision is
                // in place even if a later conversion throws.
                this._ResultID = Convert.ToInt32(para[SP_fxsp_Msg_IB_cr.pResultID].Value);
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_IB_cr.pStorageID].Value.ToString()))
                {
                    obj.StorageID = Convert.ToInt32(para[SP_fxsp_Msg_IB_cr.pStorageID].Value);
                }
                // The inbound storage path goes into AttachStoragePath, the same property
                // CreateOutbound uses for its attachment path.
                obj.AttachStoragePath = para[SP_fxsp_Msg_IB_cr.pIBStoragePath].Value.ToString();
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_IB_cr.pNewMessageID].Value.ToString()))
                {
                    // MessageID is the input that CreateIBXsact and CreateIBShadow need next.
                    obj.MessageID = Convert.ToInt64(para[SP_fxsp_Msg_IB_cr.pNewMessageID].Value);
                }
                obj.AdditionalInfo.Add("MaskPath", para[SP_fxsp_Msg_IB_cr.pMaskPath].Value.ToString());
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Task_Execute, ErrorLevel.Error);
                throw ex;
            }
            finally
            {
                // The trail is keyed by the new message ID, or by the incoming one when none came
                // back.
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.MessageID.ToString(), _IPAddr);
                }
            }
            return obj;
        }

        /// <summary>
        /// Creates the transaction row for an inbound message and returns its new ID.
        /// AdditionalInfo must hold "PrevMsgID", which is trimmed and bound as Int64.
        /// </summary>
        public long CreateIBXsact(Transact obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transact_cr.pMessageID, obj.MessageID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transact_cr.pMsgDisplayAddr, obj.DisplayAddr, DbType.String, 255));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transact_cr.pAddressTypeID, obj.AddressTypeID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transact_cr.pDocumentID, obj.DocumentID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transact_cr.pCrDate, obj.CrDate, DbType.DateTime));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transact_cr.pPrevMsgID, obj.AdditionalInfo["PrevMsgID"].Trim(), DbType.Int64));

                para.Add(new OutputDataParameter(SP_fxsp_Msg_IB_Transact_cr.pMsgTransactID, null, DbType.Int64));

                // The only output is the transaction ID, so this method writes no action trail.
                DbUtil.ExecuteSP(SP_fxsp_Msg_IB_Transact_cr.SP_Name, para, _ConnStr);

                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_IB_Transact_cr.pMsgTransactID].Value.ToString()))
                {
                    obj.TransactID = Convert.ToInt64(para[SP_fxsp_Msg_IB_Transact_cr.pMsgTransactID].Value);
                }
            }
            catch (Exception ex)
            {
                // Logged under the outbound-transaction group, the same group CreateOBXsact uses.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_OB_TransactCreate, ErrorLevel.Error);
                throw ex;
            }
            // Returns obj.TransactID, which keeps its incoming value if the output came back
            // empty.
            return obj.TransactID;
        }

        /// <summary>
        /// Creates the transmission row for an inbound call under an existing transaction and
        /// returns the new transmission ID, which is also set on obj.
        /// </summary>
        public long CreateIBXmit(Transmit obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pMsgTransactID, obj.TransactID, DbType.Int64));
                // The called and calling numbers are declared with 225 characters here, against 25
                // in UpdateOBXmit.
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pCalledNumber, obj.CalledNumber, DbType.String, 225));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pCallingNumber, obj.CallingNumber, DbType.String, 225));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pPageCountInit, obj.PageCountInit, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pPortNo, obj.PortNo, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pServerIP, obj.ServerIP, DbType.String, 25));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pAgentID, obj.AgentID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pTransmitSpeed, obj.TransmitSpeed, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pCallDuration, obj.CallDuration, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pTransmitDuration, obj.TransmitDuration, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pRemoteCSID, obj.RemoteCSID, DbType.String, 100));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pRoutingInfo, obj.RoutingInfo, DbType.String, 100));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pTransmitStatus, obj.TransmitStatus, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pCompressionMode, obj.CompressionMode, DbType.String, 50));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pErrorID, obj.ErrorID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pErrorInfo, obj.ErrorInfo, DbType.String, 150));
                para.Add(new InputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pCrDate, obj.CrDate, DbType.DateTime));

                // The only output is the transmission ID; there is no result code, so no action
                // trail is written.
                para.Add(new OutputDataParameter(SP_fxsp_Msg_IB_Transmit_cr.pMsgTransmitID, null, DbType.Int64));

                DbUtil.ExecuteSP(SP_fxsp_Msg_IB_Transmit_cr.SP_Name, para, _ConnStr);
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_IB_Transmit_cr.pMsgTransmitID].Value.ToString()))
                {
                    obj.TransmitID = Convert.ToInt64(para[SP_fxsp_Msg_IB_Transmit_cr.pMsgTransmitID].Value);
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Status_XmitUpd, ErrorLevel.Error);
                throw ex;
            }
            // Returns obj.TransmitID, which keeps its incoming value when the output is empty.
            return obj.TransmitID;
        }

        /// <summary>
        /// Creates an inbound notification shadow record for NotifyUserID, not UserID. The notify
        /// type comes from the AdditionalInfo entry "NotifyType" and is limited to 2 characters.
        /// </summary>
        public void CreateIBShadow(Transact obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Notify_IB_Shadow_Rec_cr.pUserID, obj.NotifyUserID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Notify_IB_Shadow_Rec_cr.pMessageID, obj.MessageID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Notify_IB_Shadow_Rec_cr.pMsgTransactID, obj.TransactID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Notify_IB_Shadow_Rec_cr.pNotifyType, (obj.AdditionalInfo["NotifyType"].Trim()), DbType.String, 2));

                DbUtil.ExecuteSP(SP_fxsp_Notify_IB_Shadow_Rec_cr.SP_Name, para, _ConnStr);
            }
            catch (Exception ex)
            {
                // Logged under the outbound-shadow group, the same group CreateOBShadow uses.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Notify_OB_Shadow_Create, ErrorLevel.Error);
                throw ex;
            }
        }

        /// <summary>
        /// Grants a user ownership of a message and records who granted it, the grant type and the
        /// folder it is placed in.
        /// </summary>
        public void CreateOwner(Owner obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Owner_cr.pUserID, obj.UserID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Owner_cr.pMessageID, obj.MessageID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Owner_cr.pGrantOwnerType, obj.GrantOwnerType, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Owner_cr.pFolderID, obj.FolderID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Owner_cr.pGrantByUserID, obj.GrantByUserID, DbType.Int64));

                // No output is read, so ownership grants write no action trail.
                DbUtil.ExecuteSP(SP_fxsp_Msg_Owner_cr.SP_Name, para, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_OwnerCreate, ErrorLevel.Error);
                throw ex;
            }
        }

        /// <summary>
        /// Removes one user's ownership of a message. When the result code is positive, an action
        /// trail keyed by the message ID is written.
        /// </summary>
        public void RemoveOwner(long userID, long msgID)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Owner_rmv.pUserID, userID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Owner_rmv.pMessageID, msgID, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_Owner_rmv.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Msg_Owner_rmv.SP_Name, para, _ConnStr);
                this._ResultID = Convert.ToInt32(para[SP_fxsp_Msg_Owner_rmv.pResultID].Value);

            }
            catch (Exception ex)
            {
                // Logged at Notify level, unlike CreateOwner (Error) and the read-mark and
                // owner-update methods (Critical).
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_OwnerCreate, ErrorLevel.Notify);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, msgID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Marks a message as read by calling OwnerReadUpdate with mark type 2. The owner lookup
        /// through the retrieval provider runs first, so if that lookup throws, the update is not
        /// made.
        /// </summary>
        public void MarkRead(Owner obj)
        {
            ProviderBL.CreateMsgRetrProvider(this._ConnStr).GetOwnerByMsgAndUser(obj.MessageID, obj.UserID, false);
            OwnerReadUpdate(obj, 2);
        }

        public void MarkUnread(Owner obj)
        {
            // Uses the same procedure as MarkRead, with mark type 3.
            OwnerReadUpdate(obj, 3);
        }

        /// <summary>
        /// Adds a tracking value with a display label to a message under a tracking configuration;
        /// the trail is keyed by the message ID.
        /// </summary>
        public void CreateTrackRec(TrackRec obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Track_Rec_cr.pMessageID, obj.MessageID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Track_Rec_cr.pUserID, obj.UserID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Track_Rec_cr.pTrackCfgID, obj.TrackCfgID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Track_Rec_cr.pDisplayLabel, obj.DisplayLabel, DbType.String, 255));
                // Tracking values may be up to 2000 characters, in both the create and the update
                // methods.
                para.Add(new InputDataParameter(SP_fxsp_Msg_Track_Rec_cr.pTrackValue, obj.TrackValue, DbType.String, 2000));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_Track_Rec_cr.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Msg_Track_Rec_cr.SP_Name, para, _ConnStr);
                this._ResultID = Convert.ToInt32(para[SP_fxsp_Msg_Track_Rec_upd.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_TrackRec_Create, ErrorLevel.Error);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.MessageID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Changes the value of an existing tracking record identified by TrackRecID. The trail is
        /// keyed by that record ID rather than by the message.
        /// </summary>
        public void UpdateTrackRec(TrackRec obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Track_Rec_upd.pTrackRecID, obj.TrackRecID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Track_Rec_upd.pTrackValue, obj.TrackValue, DbType.String, 2000));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Track_Rec_upd.pUserID, obj.UserID, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_Track_Rec_upd.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Msg_Track_Rec_upd.SP_Name, para, _ConnStr);
                this._ResultID = Convert.ToInt32(para[SP_fxsp_Msg_Track_Rec_upd.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Updates are logged at Critical level, and creates of the same records at Error
                // level.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_TrackRec_Create, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.TrackRecID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Creates a notify transaction linked to a parent transaction and template. Returns obj
        /// with the new transaction ID and the procedure's notify flag.
        /// </summary>
        public Transact CreateNotify(Transact obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pUserID, obj.UserID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pMessageID, obj.MessageID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pParentMsgTransactID, obj.ParentTransactID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pTemplateID, obj.TemplateID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pRecpCompName, obj.RecpCompName, DbType.String, 200));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pRecpName, obj.RecpName, DbType.String, 100));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pMsgDisplayAddr, obj.DisplayAddr, DbType.String, 255));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pMsgCanonicalAddr, obj.CanonicalAddr, DbType.String, 255));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pAddressTypeID, obj.AddressTypeID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pDocumentID, obj.DocumentID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pNotifyID, obj.NotifyID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pDomainID, obj.DomainID, DbType.Int64));
                // NotifyByUserID is bound separately from the owning UserID bound first, so both
                // users reach the procedure.
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pNotifyByUserID, obj.NotifyByUserID, DbType.Int64));

                para.Add(new OutputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pMsgTransactID, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_Notify_Transact_cr.pIsNotifyTransaction, null, DbType.Boolean));

                DbUtil.ExecuteSP(SP_fxsp_Msg_Notify_Transact_cr.SP_Name, para, _ConnStr);

                // Both outputs are applied only when they are not empty, as in CreateOBXsact.
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_Notify_Transact_cr.pMsgTransactID].Value.ToString()))
                {
                    obj.TransactID = Convert.ToInt64(para[SP_fxsp_Msg_Notify_Transact_cr.pMsgTransactID].Value);
                }

                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_Notify_Transact_cr.pIsNotifyTransaction].Value.ToString()))
                {
                    obj.IsNotifyTransaction = Convert.ToBoolean(para[SP_fxsp_Msg_Notify_Transact_cr.pIsNotifyTransaction].Value);
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Notify_Transact_Create, ErrorLevel.Error);
                throw ex;
            }
            return obj;
        }

        /// <summary>
        /// Rewrites the display and canonical addresses, document and address type of an existing
        /// notify transaction; nothing is read back.
        /// </summary>
        public void UpdateNotify(Transact obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_upd.pMsgTransactID, obj.TransactID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_upd.pMsgDisplayAddr, obj.DisplayAddr, DbType.String, 255));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_upd.pMsgCanonicalAddr, obj.CanonicalAddr, DbType.String, 255));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_upd.pDocumentID, obj.DocumentID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Notify_Transact_upd.pAddressTypeID, obj.AddressTypeID, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Msg_Notify_Transact_upd.SP_Name, para, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Notify_Transact_Create, ErrorLevel.Critical);
                throw ex;
            }
        }

        /// <summary>
        /// Links a document to a message with its file name, extension, page count, source path and
        /// storage location; IsMerge and IsAdHocAttach are passed as flags.
        /// </summary>
        public void CreateMsgDoc(MessageDoc obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Doc_cr.pDocumentID, obj.DocumentID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Doc_cr.pMessageID, obj.MessageID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Doc_cr.pIsMerge, obj.IsMerge, DbType.Boolean));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Doc_cr.pIsAdHocAttach, obj.IsAdHocAttach, DbType.Boolean));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Doc_cr.pFileName, obj.FileName, DbType.String, 255));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Doc_cr.pFileExt, obj.FileExt, DbType.String, 10));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Doc_cr.pPageCount, obj.PageCount, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Doc_cr.pAttachSourcePath, obj.AttachSourcePath, DbType.String, 1000));
                // StorageID is expected to be the value that CreateOutbound or CreateInbound
                // returned for the message.
                para.Add(new InputDataParameter(SP_fxsp_Msg_Doc_cr.pStorageID, obj.StorageID, DbType.Int32));
                
                DbUtil.ExecuteSP(SP_fxsp_Msg_Doc_cr.SP_Name, para, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Doc_Create, ErrorLevel.Error);
                throw ex;
            }
        }

        /// <summary>
        /// Records a bar code's value and type for a message, together with the page it appears on.
        /// </summary>
        public void CreateBarCode(BarCode obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_BarCode_cr.pMessageID, obj.MessageID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_BarCode_cr.pAppearInPage, obj.AppearInPage, DbType.Int32));
                // Bar code values may be up to 3000 characters.
                para.Add(new InputDataParameter(SP_fxsp_Msg_BarCode_cr.pBarCodeValue, obj.BarCodeValue, DbType.String, 3000));
                para.Add(new InputDataParameter(SP_fxsp_Msg_BarCode_cr.pBarCodeType, obj.BarCodeType, DbType.String, 50));

                DbUtil.ExecuteSP(SP_fxsp_Msg_BarCode_cr.SP_Name, para, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_BarCode_Create, ErrorLevel.Error);
                throw ex;
            }
        }

        /// <summary>
        /// Replaces the fax dial string of a transaction. The size here is 100 characters, against
        /// 50 in CreateOBXsact.
        /// </summary>
        public void UpdateDialString(Transact obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_DialStr_upd.pMsgTransactID, obj.TransactID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_DialStr_upd.pFaxDialString, obj.FaxDialString, DbType.String, 100));

                DbUtil.ExecuteSP(SP_fxsp_Msg_DialStr_upd.SP_Name, para, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_OB_TransactCreate, ErrorLevel.Critical);
                throw ex;
            }
        }

        /// <summary>
        /// Updates a transmission's status while it is in progress. The current page number comes
        /// from the AdditionalInfo entry "CurrentPageNo" as trimmed text bound as Int32, so the
        /// entry must be present and numeric.
        /// </summary>
        public void UpdateXmitStatus(Transmit obj)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Status_Transmit_upd.pMsgTransmitID, obj.TransmitID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Status_Transmit_upd.pTransmitStatus, obj.TransmitStatus, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Status_Transmit_upd.pCurrPageNo, obj.AdditionalInfo["CurrentPageNo"].Trim(), DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Msg_Status_Transmit_upd.SP_Name, para, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Status_XmitUpd, ErrorLevel.Critical);
                throw ex;
            }
        }

        /// <summary>
        /// Execute an msg action
        /// </summary>
        /// <param name="actionID">action type id</param>
        /// <param name="msgID">message id</param>
        /// <param name="executeBy">action taken by</param>
        /// <param name="executeTo">action taken to. In most case, userID if not in behalf of another user</param>
        /// <returns>any return value if it is required</returns>
        public string ExeMsgAction(int actionID, long msgID, long executeBy, long executeTo, long userMsgID)
        {
            string retValue = string.Empty;
            long approverUserID;
            DataTable dt = new DataTable();
            // Delegates to the private overload, which sets approverUserID and _ResultID.
            ExeMsgAction(actionID, msgID, executeBy, executeTo, userMsgID, out dt, out approverUserID);
            if (actionID == (int)MsgAction.Approve)
            {
                // For an Approve action the two values are packed as "approver|result"; for
                // example, approver 42 with result code 7 gives "42|7". Every other action returns
                // an empty string.
                retValue = string.Format("{0}|{1}", approverUserID.ToString(), this._ResultID.ToString());
            }
            return retValue;
        }

        /// <summary>
        /// Runs the send-cancel action for a message and returns the table the procedure produces.
        /// executeTo is passed as 0.
        /// </summary>
        public DataTable ExeCancelMsgAction(long msgID, long executeBy, long userMsgID)
        {
            DataTable retValue = new DataTable();
            long approverUserID;
            // The out table from the worker replaces the empty table created above.
            ExeMsgAction((int)MsgAction.SendCanceled, msgID, executeBy, 0, userMsgID, out retValue, out approverUserID);
            return retValue;
        }

        /// <summary>
        /// Shared worker for both public action methods. It binds the action, message, acting user,
        /// target user and user-message ID, runs the action procedure, and reports the approver ID
        /// and result code through out parameters and _ResultID.
        /// </summary>
        private void ExeMsgAction(int actionID, long msgID, long executeBy, long executeTo, long userMsgID, out DataTable dt, out long approverUserID)
        {
            //return msg when cancel is execute
            dt = new DataTable();
            //return approverUserID while request for approval
            approverUserID = 0;

            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Action_Exe.pMsgActionID, actionID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Action_Exe.pMessageID, msgID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Action_Exe.pExecuteByUserID, executeBy, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Action_Exe.pExecuteToUserID, executeTo, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Action_Exe.pUserMsgID, userMsgID, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_Action_Exe.pApproverUserID, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_Action_Exe.pResultID, null, DbType.Int32));

                // One procedure serves every action ID; only send-cancel reads a result set from
                // it.
                if (actionID == (int)MsgAction.SendCanceled)
                {
                    // For send-cancel the procedure's rows are returned in dt, and the result code
                    // and approver are still read from para afterwards, as for other actions.
                    dt = DbUtil.ExeSPReturnDt(SP_fxsp_Msg_Action_Exe.SP_Name, para, _ConnStr);
                }
                else
                {
                    DbUtil.ExecuteSP(SP_fxsp_Msg_Action_Exe.SP_Name, para, _ConnStr);
                }
                this._ResultID = Convert.ToInt32(para[SP_fxsp_Msg_Action_Exe.pResultID].Value);

                // The approver ID is set only when the procedure returns one; otherwise it stays
                // at the 0 assigned above.
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_Msg_Action_Exe.pApproverUserID].Value.ToString()))
                {
                    approverUserID = Convert.ToInt64(para[SP_fxsp_Msg_Action_Exe.pApproverUserID].Value);
                }

            }
            catch (Exception ex)
            {
                // Failures are logged at Info level and then rethrown.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Task_Execute, ErrorLevel.Info);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The trail's target field is empty when the action was done to the current
                    // user and holds executeTo otherwise. ExeCancelMsgAction passes 0, so a cancel
                    // records "0" unless _UserID is itself 0.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, (executeTo == _UserID ? string.Empty : executeTo.ToString()), msgID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Runs an action on one transaction. For send-cancel the result is the DataTable returned
        /// by the procedure; for any other action it is the boxed Int32 result code. Callers check
        /// the action to know which type to cast to.
        /// </summary>
        public object ExeXsactAction(int actionID, long xsactID)
        {
            object result = null;
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Xsact_Action_exe.pXsactActionID, actionID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Xsact_Action_exe.pMsgTransactID, xsactID, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_Xsact_Action_exe.pResultID, null, DbType.Int32));

                if (actionID == (int)XsactType.SendCanceled)
                {
                    result = DbUtil.ExeSPReturnDt(SP_fxsp_Xsact_Action_exe.SP_Name, para, _ConnStr);
                }
                else
                {
                    DbUtil.ExecuteSP(SP_fxsp_Xsact_Action_exe.SP_Name, para, _ConnStr);
                }
                this._ResultID = Convert.ToInt32(para[SP_fxsp_Xsact_Action_exe.pResultID].Value);
                // The result code replaces result only for non-cancel actions, so a cancel keeps
                // its table.
                if (actionID != (int)XsactType.SendCanceled)
                {
                    result = this._ResultID;
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_OB_TransactCreate, ErrorLevel.Info);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The trail is keyed by the transaction ID.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, xsactID.ToString(), _IPAddr);
                }
            }
            return result;
        }

        /// <summary>
        /// Shared by MarkRead and MarkUnread. markType selects the operation in the procedure, and
        /// UserMsgID is passed together with the user and message IDs.
        /// </summary>
        private void OwnerReadUpdate(Owner obj, int markType)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Read_upd.pUserID, obj.UserID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Read_upd.pMessageID, obj.MessageID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Read_upd.pUserMsgID, obj.UserMsgID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Read_upd.pMarkType, markType, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_Read_upd.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Msg_Read_upd.SP_Name, para, _ConnStr);

                // A positive result code leads to a trail keyed by the message ID.
                this._ResultID = Convert.ToInt32(para[SP_fxsp_Msg_Read_upd.pResultID].Value);

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_OwnerCreate, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.MessageID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Moves a message into a folder for a user. moveType is limited to 3 characters, and its
        /// values are interpreted by the procedure.
        /// </summary>
        public void MoveMessage(long msgID, int folderID, string moveType, long userID, long userMsgID)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Folder_move.pMessageID, msgID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Folder_move.pFolderID, folderID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Folder_move.pMoveType, moveType, DbType.String, 3));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Folder_move.pUserID, userID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Folder_move.pUserMsgID, userMsgID, DbType.Int64));

                para.Add(new OutputDataParameter(SP_fxsp_Msg_Folder_move.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Msg_Folder_move.SP_Name, para, _ConnStr);

                // The result code controls the trail written in finally.
                this._ResultID = Convert.ToInt32(para[SP_fxsp_Msg_Folder_move.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Task_Execute, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, msgID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Resets a transmission in the queue and supplies a dial string together with the agent,
        /// server, board and port to use. Inputs and outputs match the seven-argument
        /// ResetSchedule, which calls a different procedure.
        /// </summary>
        public void ResetQueue(long xmitID, int resetType, string dialString, int agentID, string serverIP, string boardID, int portNo)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_QR_2.pMsgTransmitID, xmitID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_QR_2.pResetType, resetType, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_QR_2.pFaxDialString, dialString, DbType.String, 100));
                para.Add(new InputDataParameter(SP_fxsp_QR_2.pAgentID, agentID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_QR_2.pServerIP, serverIP, DbType.String, 25));
                para.Add(new InputDataParameter(SP_fxsp_QR_2.pBoardID, boardID, DbType.String, 125));
                para.Add(new InputDataParameter(SP_fxsp_QR_2.pPortNo, portNo, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_QR_2.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_QR_2.SP_Name, para, _ConnStr);

                this._ResultID = Convert.ToInt32(para[SP_fxsp_QR_2.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Status_XmitUpd, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, xmitID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Overload that identifies the transmission only by reset type and address type, with no
        /// dial or routing details, and calls a separate procedure.
        /// </summary>
        public void ResetQueue(long xmitID, int resetType, int addrTypeID)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_QR.pMsgTransmitID, xmitID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_QR.pResetType, resetType, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_QR.pAddrTypeID, addrTypeID, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_QR.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_QR.SP_Name, para, _ConnStr);

                this._ResultID = Convert.ToInt32(para[SP_fxsp_QR.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Status_XmitUpd, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, xmitID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Schedule counterpart of the seven-argument ResetQueue: the same inputs, a different
        /// procedure, and a trail keyed by the transmission ID.
        /// </summary>
        public void ResetSchedule(long xmitID, int resetType, string dialString, int agentID, string serverIP, string boardID, int portNo)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_SR_2.pMsgTransmitID, xmitID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_SR_2.pResetType, resetType, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_SR_2.pFaxDialString, dialString, DbType.String, 100));
                para.Add(new InputDataParameter(SP_fxsp_SR_2.pAgentID, agentID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_SR_2.pServerIP, serverIP, DbType.String, 25));
                para.Add(new InputDataParameter(SP_fxsp_SR_2.pBoardID, boardID, DbType.String, 125));
                para.Add(new InputDataParameter(SP_fxsp_SR_2.pPortNo, portNo, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_SR_2.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_SR_2.SP_Name, para, _ConnStr);

                this._ResultID = Convert.ToInt32(para[SP_fxsp_SR_2.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Status_XmitUpd, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, xmitID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Schedule counterpart of the three-argument ResetQueue.
        /// </summary>
        public void ResetSchedule(long xmitID, int resetType, int addrTypeID)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_SR.pMsgTransmitID, xmitID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_SR.pResetType, resetType, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_SR.pAddrTypeID, addrTypeID, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_SR.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_SR.SP_Name, para, _ConnStr);

                this._ResultID = Convert.ToInt32(para[SP_fxsp_SR.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Status_XmitUpd, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, xmitID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Runs the scheduling procedure with no parameters and returns its result table. On
        /// failure it logs at Warning level and rethrows, so the caller does not receive the empty
        /// table created above.
        /// </summary>
        public DataTable Schedule()
        {
            DataTable dt = new DataTable();
            try
            {
                dt = DbUtil.ExeSPReturnDt(SP_fxsp_sp.SP_Name, new DataParameterCollection(), _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Task_Execute, ErrorLevel.Warning);
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Picks the next queued outbound job for one address type and returns it as a QJob, or
        /// null when the procedure returns no transmission ID. All values come back through output
        /// parameters, and which ones are bound depends on whether the address type is Internal.
        /// </summary>
        public QJob GetMsgQueue(int addrTypeID)
        {
            QJob objQJob = null;
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                //OB msg data
                para.Add(new OutputDataParameter(SP_fxsp_QP.pMsgTransmitID, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_QP.pMsgTransactID, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_QP.pCurrAttemptNo, null, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_QP.pFinalFileName, null, DbType.String, 255));
                para.Add(new OutputDataParameter(SP_fxsp_QP.pFinalFilePath, null, DbType.String, 255));
                para.Add(new OutputDataParameter(SP_fxsp_QP.pUserID, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_QP.pStorageID, null, DbType.Int32));

                // Internal recipients get display address, CSID, caller ID, message ID and
                // recipient user ID. Every other type gets canonical address, domain, sender,
                // recipient and priority. The object initialiser below must read only the
                // parameters added in the matching branch.
                if (addrTypeID == (int)AddressType.Internal)
                {
                    //internal recipient
                    para.Add(new OutputDataParameter(SP_fxsp_QP.pMsgDisplayAddr, null, DbType.String, 255)); //xMsgDisplayAddr
                    para.Add(new OutputDataParameter(SP_fxsp_QP.pLocalCSID, null, DbType.String, 100));
                    para.Add(new OutputDataParameter(SP_fxsp_QP.pLocalCallerID, null, DbType.String, 100));
                    para.Add(new OutputDataParameter(SP_fxsp_QP.pMessageID, null, DbType.Int64));
                    para.Add(new OutputDataParameter(SP_fxsp_QP.pRecpUserID, null, DbType.Int64)); //xRecpUserID
                }
                else
                {
                    //external
                    para.Add(new OutputDataParameter(SP_fxsp_QP.pMsgCanonicalAddr, null, DbType.String, 255));
                    para.Add(new OutputDataParameter(SP_fxsp_QP.pDomainID, null, DbType.Int64));
                    para.Add(new OutputDataParameter(SP_fxsp_QP.pSenderName, null, DbType.String, 100));
                    para.Add(new OutputDataParameter(SP_fxsp_QP.pRecpName, null, DbType.String, 100));
                    para.Add(new OutputDataParameter(SP_fxsp_QP.pPrioLevel, null, DbType.Int32));
                }

                // Email is the default, so an address type missing from the switch runs the email
                // procedure while still using the external parameter set.
                string sp_name = SP_fxsp_QP.SP_Name_Email;
                switch (addrTypeID)
                {
                    case (int)AddressType.Email:
                        sp_name = SP_fxsp_QP.SP_Name_Email;
                        break;
                    case (int)AddressType.Http:
                        sp_name = SP_fxsp_QP.SP_Name_Http;
                        break;
                    case (int)AddressType.Ftp:
                        sp_name = SP_fxsp_QP.SP_Name_Ftp;
                        break;
                    case (int)AddressType.File:
                        sp_name = SP_fxsp_QP.SP_Name_File;
                        break;
                    case (int)AddressType.Printer:
                        sp_name = SP_fxsp_QP.SP_Name_Printer;
                        break;
                    case (int)AddressType.Internal:
                        sp_name = SP_fxsp_QP.SP_Name_Internal;
                        break;
                }
                // All job data for these types arrives in output parameters, so ExecuteSP is used
                // and no result set is read.
                DbUtil.ExecuteSP(sp_name, para, _ConnStr);

                // An empty or whitespace transmission ID means nothing was picked up, and null is
                // returned.
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_QP.pMsgTransmitID].Value.ToString().Trim()))
                {
                    // For Internal, CanonicalAddr holds the recipient user ID as text, DomainID is
                    // -1 and MessageID comes from the output. Otherwise the display, CSID and
                    // caller fields are empty, MessageID is 0 and DomainID is converted from the
                    // output. PrioLevel is read only for Email and is 0 for every other type.
                    objQJob = new QJob
                    {
                        CanonicalAddr = addrTypeID == (int)AddressType.Internal ? para[SP_fxsp_QP.pRecpUserID].Value.ToString().Trim() : para[SP_fxsp_QP.pMsgCanonicalAddr].Value.ToString(),
                        CurrentAttempt = Convert.ToInt32(para[SP_fxsp_QP.pCurrAttemptNo].Value),
                        DisplayAddr = addrTypeID == (int)AddressType.Internal ? para[SP_fxsp_QP.pMsgDisplayAddr].Value.ToString() : string.Empty,
                        DomainID = addrTypeID == (int)AddressType.Internal ? -1 : Convert.ToInt64(para[SP_fxsp_QP.pDomainID].Value),
                        FileName = para[SP_fxsp_QP.pFinalFileName].Value.ToString(),
                        FilePath = para[SP_fxsp_QP.pFinalFilePath].Value.ToString(),
                        LocalCallerID = addrTypeID == (int)AddressType.Internal ? para[SP_fxsp_QP.pLocalCallerID].Value.ToString() : string.Empty,
                        LocalCSID = addrTypeID == (int)AddressType.Internal ? para[SP_fxsp_QP.pLocalCSID].Value.ToString() : string.Empty,
                        MessageID = addrTypeID == (int)AddressType.Internal ? Convert.ToInt64(para[SP_fxsp_QP.pMessageID].Value) : 0,
                        PrioLevel = addrTypeID == (int)AddressType.Email ? Convert.ToInt32(para[SP_fxsp_QP.pPrioLevel].Value) : 0,
                        RecpName = addrTypeID == (int)AddressType.Internal ? string.Empty : para[SP_fxsp_QP.pRecpName].Value.ToString(),
                        SenderName = addrTypeID == (int)AddressType.Internal ? string.Empty : para[SP_fxsp_QP.pSenderName].Value.ToString(),
                        StorageID = Convert.ToInt32(para[SP_fxsp_QP.pStorageID].Value),
                        TransactID = Convert.ToInt64(para[SP_fxsp_QP.pMsgTransactID].Value),
                        TransmitID = Convert.ToInt64(para[SP_fxsp_QP.pMsgTransmitID].Value),
                        UserID = Convert.ToInt64(para[SP_fxsp_QP.pUserID].Value)
                    };
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Task_Execute, ErrorLevel.Warning);
                throw ex;
            }
            return objQJob;
        }

        /// <summary>
        /// Picks the next fax job for an agent and module and returns it as an FJob, or null when
        /// no transmission ID comes back. Scalar job data arrives through output parameters;
        /// sender, recipient, paging, header, user, domain, message and time-zone data come from
        /// the first row of the returned table.
        /// </summary>
        public FJob GetFaxQueue(int agentID, string module)
        {
            FJob objFJob = null;
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                // The module text is bound with 125 characters, the same size used for board IDs
                // elsewhere in this class.
                para.Add(new InputDataParameter(SP_fxsp_QP_2.pAgentID, agentID, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_QP_2.pModuleNo, module, DbType.String, 125));
                para.Add(new OutputDataParameter(SP_fxsp_QP_2.pMsgTransmitID, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_QP_2.pMsgTransactID, null, DbType.Int64));
                para.Add(new OutputDataParameter(SP_fxsp_QP_2.pPortNo, null, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_QP_2.pFaxDialString, null, DbType.String, 100));
                para.Add(new OutputDataParameter(SP_fxsp_QP_2.pLocalCSID, null, DbType.String, 100));
                para.Add(new OutputDataParameter(SP_fxsp_QP_2.pFaxResolution, null, DbType.String, 25));
                para.Add(new OutputDataParameter(SP_fxsp_QP_2.pCurrAttemptNo, null, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_QP_2.pFinalFileName, null, DbType.String, 255));
                para.Add(new OutputDataParameter(SP_fxsp_QP_2.pFinalFilePath, null, DbType.String, 255));
                para.Add(new OutputDataParameter(SP_fxsp_QP_2.pStorageID, null, DbType.Int32));
                para.Add(new OutputDataParameter(SP_fxsp_QP_2.pLocalCallerID, null, DbType.String, 100));
                //msg create date
                para.Add(new OutputDataParameter(SP_fxsp_QP_2.pMsgCreateDate, null, DbType.DateTime));
                //retrieve rest of the message data
                DataTable dt = DbUtil.ExeSPReturnDt(SP_fxsp_QP_2.SP_Name, para, _ConnStr);

                // The transmission ID output decides whether a job exists, and the table rows are
                // read only when one does.
                if (!string.IsNullOrWhiteSpace(para[SP_fxsp_QP_2.pMsgTransmitID].Value.ToString().Trim()))
                {
                    // Port, attempt number, transaction ID and create date are converted without
                    // an emptiness check, so these outputs must be set whenever a transmission ID
                    // is returned.
                    objFJob = new FJob
                    {
                        TransmissionID = Convert.ToInt64(para[SP_fxsp_QP_2.pMsgTransmitID].Value),
                        AttemptNo = Convert.ToInt32(para[SP_fxsp_QP_2.pCurrAttemptNo].Value),
                        CSID = para[SP_fxsp_QP_2.pLocalCSID].Value.ToString().Trim(),
                        CallerID = para[SP_fxsp_QP_2.pLocalCallerID].Value.ToString().Trim(),
                        DialString = para[SP_fxsp_QP_2.pFaxDialString].Value.ToString().Trim(),
                        FaxResolution = para[SP_fxsp_QP_2.pFaxResolution].Value.ToString().Trim(),
                        FileName = para[SP_fxsp_QP_2.pFinalFileName].Value.ToString().Trim(),
                        PortNo = Convert.ToInt32(para[SP_fxsp_QP_2.pPortNo].Value),
                        TransactID = Convert.ToInt64(para[SP_fxsp_QP_2.pMsgTransactID].Value),
                        FinalFilePath = para[SP_fxsp_QP_2.pFinalFilePath].Value.ToString().Trim(),
                        CreateDate = Convert.ToDateTime(para[SP_fxsp_QP_2.pMsgCreateDate].Value)
                    };

                    // When the table has no rows, the job is returned with only the
                    // output-parameter fields set.
                    if (dt.Rows.Count > 0)
                    {
                        //sender
                        objFJob.SenderName = dt.Rows[0]["xSenderName"].ToString().Trim();
                        //recipient
                        objFJob.RecipientName = dt.Rows[0]["xRecpName"].ToString().Trim();
                        //is Auto resume
                        objFJob.IsAutoResumeOn = Convert.ToBoolean(dt.Rows[0]["xIsAutoResumeOn"].ToString().Trim());
                        //page start no
                        string startPageNo = dt.Rows[0]["xStartPageNo"].ToString().Trim();
                        // A blank start page leaves PageStartNo at its default.
                        if (!string.IsNullOrWhiteSpace(startPageNo))
                        {
                            objFJob.PageStartNo = Convert.ToInt32(startPageNo);
                        }
                        //custom string
                        objFJob.CustomHeaderString = dt.Rows[0]["xHeaderCustomStr"].ToString().Trim();
                        //userID
                        objFJob.UserID = Convert.ToInt64(dt.Rows[0]["xUserID"].ToString().Trim());
                        //domainID
                        objFJob.DomainID = Convert.ToInt64(dt.Rows[0]["xDomainID"].ToString().Trim());
                        //messageID
                        objFJob.MessageID = Convert.ToInt64(dt.Rows[0]["xMessageID"].ToString().Trim());
                        //parent msgTransactID
                        objFJob.ParentXsactID = Convert.ToInt64(dt.Rows[0]["xParentMsgTransactID"].ToString().Trim());
                        //cleansed Addr
                        objFJob.CleansedAddr = dt.Rows[0]["xFaxCleansedAddr"].ToString().Trim();
                        //TimeZoneID
                        ReadOnlyCollection<TimeZoneInfo> tzCollection = TimeZoneInfo.GetSystemTimeZones();
                        //let find a matchh
                        string timeZoneText = dt.Rows[0]["xTimeZone"].ToString().Trim();
                        //dst time in miniutes
                        int dstTime = 0;
                        // Two time-zone formats are handled: text starting with "(GMT" is treated
                        // as a display label and matched against system display names, and
                        // anything else is treated as a system time-zone ID. For example,
                        // "(GMT-07:00) Mountain Time" becomes "(UTC-07:00) Mountain Time", is cut
                        // to "(UTC-07:00)", and matches every zone whose display name starts with
                        // that prefix.
                        if (timeZoneText.StartsWith("(GMT"))
                        {
                            //change from GMT to UTC format
                            if (timeZoneText.Contains("GMT"))
                            {
                                // System display names use the UTC prefix, so the label is
                                // rewritten to match them.
                                timeZoneText = timeZoneText.Replace("GMT", "UTC");
                            }
                            //the timezone return should be something like "(UTC-07:00)" or "(UTC-07:00) Description"
                            //get first char (
                            timeZoneText = timeZoneText.Substring(0, timeZoneText.IndexOf(")") + 1);
                            //search
                            IEnumerable<TimeZoneInfo> tzMatched = tzCollection.Where(tz => tz.DisplayName.StartsWith(timeZoneText));
                            //return default one if nothing found
                            if (tzMatched.Count() < 1)
                            {
                                // When no zone has the prefix, a fixed zone is used so that the
                                // job still gets a time zone.
                                tzMatched = tzCollection.Where(tz => tz.StandardName == "Pacific Standard Time");
                            }
                            // When several zones share the offset prefix, the first in system
                            // order is chosen, and it is looked up again by its ID.
                            TimeZoneInfo tzInfo = string.IsNullOrWhiteSpace(tzMatched.FirstOrDefault().Id) ? TimeZoneInfo.Utc : TimeZoneInfo.FindSystemTimeZoneById(tzMatched.FirstOrDefault().Id);
                            // For a negative offset, Math.Abs followed by multiplying by -1 gives
                            // the same negative hour count; for example, -07:00 gives 7 and then
                            // -7. TimeSpan.Hours drops minutes, so +05:30 gives 5, and no daylight
                            // shift is applied in this branch.
                            objFJob.TimeZone = tzInfo.BaseUtcOffset >= TimeSpan.Zero ? tzInfo.BaseUtcOffset.Hours : (Math.Abs(tzInfo.BaseUtcOffset.Hours)) * -1;
                        }
                        else
                        {
                            // A blank value falls back to UTC. Otherwise the text must be a system
                            // time-zone ID; an unknown ID makes FindSystemTimeZoneById throw, and
                            // the outer catch logs and rethrows that.
                            TimeZoneInfo tzInfo = string.IsNullOrWhiteSpace(dt.Rows[0]["xTimeZone"].ToString().Trim()) ? TimeZoneInfo.Utc : TimeZoneInfo.FindSystemTimeZoneById(dt.Rows[0]["xTimeZone"].ToString().Trim());
                            // The daylight lookup has its own try, so a failure there is only
                            // logged as a warning, dstTime stays 0 and the job is still returned.
                            try
                            {
                                //if daylight savings is here
                                if (tzInfo.IsDaylightSavingTime(DateTime.UtcNow))
                                {
                                    // Takes the daylight delta of the first adjustment rule in
                                    // whole hours. First throws on an empty rule list, and the
                                    // catch below handles that.
                                    dstTime =
                                        tzInfo.GetAdjustmentRules().First().DaylightDelta.Hours;
                                }
                            }
                            catch (Exception dstEx)
                            {
                                // This LogError overload takes no connection string, unlike the
                                // other calls in this class.
                                LoggerManager.LogError(dstEx, ErrorGroup.Task_Execute, ErrorLevel.Warning);
                            }
                            // The daylight delta is added only for negative offsets. For -08:00 in
                            // daylight time with a one-hour delta, -8 + 1 = -7, Abs gives 7, and
                            // the result is -7. For a positive offset the base hours are used
                            // unchanged and dstTime has no effect.
                            objFJob.TimeZone = tzInfo.BaseUtcOffset >= TimeSpan.Zero ? tzInfo.BaseUtcOffset.Hours : (Math.Abs(tzInfo.BaseUtcOffset.Hours + dstTime)) * -1;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Task_Execute, ErrorLevel.Warning);
                throw ex;
            }
            // Null when no transmission was picked up; otherwise the job built above, with table
            // fields filled when a row came back.
            return objFJob;
        }

        /// <summary>
        /// Runs the external-download procedure for a message and the instance user (_UserID), not
        /// a user supplied by the caller.
        /// </summary>
        public void MarkAsDownloaded(long msgID)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_ExtDownloadCount_upd.pMessageID, msgID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_ExtDownloadCount_upd.pUserID, _UserID, DbType.Int64));
                DbUtil.ExecuteSP(SP_fxsp_Msg_ExtDownloadCount_upd.SP_Name, para, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Status_XmitUpd, ErrorLevel.Critical);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, msgID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Stores the text content of one page of a document. No size is given for the content
        /// parameter, unlike the other string parameters in this class.
        /// </summary>
        public void CreateMsgContent(long docID, int pageNo, string content)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Content_cr.pDocumentID, docID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Content_cr.pPageNo, pageNo, DbType.Int32));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Content_cr.pDocContent, content, DbType.String));
                para.Add(new OutputDataParameter(SP_fxsp_Msg_Content_cr.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Msg_Content_cr.SP_Name, para, _ConnStr);

                // A positive result code leads to a trail keyed by the document ID rather than a
                // message ID.
                this._ResultID = Convert.ToInt32(para[SP_fxsp_Msg_Content_cr.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Content_Create, ErrorLevel.Error);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, docID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Applies an update of type updateType to an owner record identified by user, message and
        /// user-message IDs; no result is read back and no trail is written.
        /// </summary>
        public void UpdateOwner(Owner owner, int updateType)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(SP_fxsp_Msg_Owner_upd.pUserID, owner.UserID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Owner_upd.pMessageID, owner.MessageID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Owner_upd.pUserMsgID, owner.UserMsgID, DbType.Int64));
                para.Add(new InputDataParameter(SP_fxsp_Msg_Owner_upd.pUpdateType, updateType, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Msg_Owner_upd.SP_Name, para, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_OwnerCreate, ErrorLevel.Critical);
                throw ex;
            }
        }

        public void DeleteScheduleTable(long xmitID)
        {
            try
            {
                DataParameterCollection para = new DataParameterCollection();
                para.Add(new InputDataParameter(Sql_Parameter.pParam, xmitID, DbType.Int64));
                // Deleting a row that does not exist affects nothing and raises no error.
                DbUtil.ExecuteQuery("DELETE FROM dbo.fxtb_Schedule_2 WHERE xMsgTransmitID = @xParam;", para, _ConnStr);
            }
            catch (Exception ex)
            {
                // Logged under the transmit-update group at Critical level, like the queue and
                // schedule resets.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Msg_Status_XmitUpd, ErrorLevel.Critical);
                throw ex;
            }
        }
    }
}
