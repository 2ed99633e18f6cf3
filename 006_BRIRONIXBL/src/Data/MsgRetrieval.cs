/*
 * Looks up messages, transactions, transmissions, track records, documents, barcodes, approvals,
 * failed render jobs and token values, and returns each as an entity, a list, a DataTable, a
 * NameValueCollection or a single value. Most public methods build a DataParameterCollection of
 * typed inputs, run one named query or function through DbUtil with the stored connection string,
 * and map the result. Most failures are logged through LoggerManager under an error group and then
 * rethrown. The grid and search methods hand a NameValueCollection of criteria to
 * Retrieval.GetGridTable and do not catch errors themselves. The only shared state is the
 * connection string, so calls need no order, apart from the token chain in which GetTokenList
 * drives GetTokenValue and GetTokenValue drives LookupTokenValue.
 */
using BRIRONIX.DL.DC;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.DL.Lib.Function;
using BRIRONIX.DL.Lib.Query;
using BRIRONIX.Entity.Job;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Sdk;
using BRIRONIX.Log;
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace BRIRONIX.BL.Data
{
	/// <summary>
	/// Holds nothing but the connection string, so its methods can be called in any order and
	/// repeatedly without affecting each other.
	/// </summary>
	public class MsgRetrieval : IMsgRetrieval
	{
		/// <summary>
		/// The same string goes to every DbUtil and Retrieval call and to LoggerManager.LogError on
		/// every logged failure.
		/// </summary>
		private DbConnectionString _ConnStr;

		public MsgRetrieval(DbConnectionString connStr)
		{
			// Stored as given; nothing here checks it, so a bad value only shows up when the first
			// query runs.
			_ConnStr		= connStr;
		}

		#region IMPLEMENT IF.DATA.IMSG

		//by ID
		public OBMessage GetOBMessageByID(long msgID)
		{
			// The single-object lookups share one shape: the ID is bound as Int64 under
			// Sql_Parameter.pParam, DbUtil.RetrieveObject maps the result of the named query onto
			// the entity, and whatever it returns is passed back to the caller.
			OBMessage msg	= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				msg				= DbUtil.RetrieveObject<OBMessage>(Sql_Message.Sql_Get_Message_ByID, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				// The failure is recorded under the MsgRetrieval group here, and the exception
				// still reaches the caller.
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return msg;
		}

		public Message GetMessageByXsact(long xsactID)
		{
			Message msg		= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
				// The lookup is by transaction ID rather than message ID; the query decides which
				// message belongs to that transaction.
				msg				= DbUtil.RetrieveObject<Message>(Sql_Message.Sql_Get_Message_ByXsact, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return msg;
		}

        public MsgDetails GetMessageInfoByID(long msgID)
        {
            MsgDetails msg = null;
            try
            {
                DataParameterCollection pcol = new DataParameterCollection();
                pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
                // Runs Sql_Get_MessageInfo_ByID, a different query from the one GetMsgDetailsByID
                // runs, even though both fill MsgDetails, so the two methods can return different
                // field sets.
                msg = DbUtil.RetrieveObject<MsgDetails>(Sql_Message.Sql_Get_MessageInfo_ByID, pcol, _ConnStr);
            }
            catch (System.Exception e)
            {
                LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
                throw e;
            }
            return msg;
        }

		public MsgDetails GetMsgDetailsByID(long msgID)
		{
			MsgDetails msg	= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				// Sql_Get_MessageDetails_ByID also feeds GetMessageDetailsByID, which maps the
				// same rows onto MessageDetails, so a change to the query reaches both methods.
				msg				= DbUtil.RetrieveObject<MsgDetails>(Sql_Message.Sql_Get_MessageDetails_ByID, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return msg;
		}

		//SDK wrapper
		public MessageDetails GetMessageDetailsByID(long msgID)
		{
			MessageDetails msgDtl	= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				// Same query as GetMsgDetailsByID, mapped onto the Sdk MessageDetails type.
				msgDtl				= DbUtil.RetrieveObject<MessageDetails>(Sql_Message.Sql_Get_MessageDetails_ByID, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return msgDtl;
		}

		public string GetMessageStatusByID(long msgID)
		{
			// An empty string comes back when the status query yields no row. Otherwise the
			// xMsgStatus column of the first row is turned into text and trimmed, and a DBNull
			// value becomes an empty string through ToString.
			string msgStatus = string.Empty;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				// The parameter name comes from FN_fxfn_Msg_Status_get rather than Sql_Parameter,
				// so it has to match that query's placeholder.
				pcol.Add(new InputDataParameter(FN_fxfn_Msg_Status_get.pMsgID, msgID, DbType.Int64));
				// The using block disposes the connector even when Read or the column access
				// throws.
				using (DataConnector connector = DbUtil.ExecuteReader(FN_fxfn_Msg_Status_get.Sql, pcol, _ConnStr))
				{
					if (connector.DataReader.Read())
					{
						msgStatus	= connector.DataReader["xMsgStatus"].ToString().Trim();
					}
				}
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return msgStatus;
		}

		public MessageDetails2 GetMessageDetailsByMIDnUID(long msgID, long userID)
		{
			MessageDetails2 msg	= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				// The message ID binds to pParam and the user ID to pParam1; the query's
				// placeholders expect that order.
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, userID, DbType.Int64));
				msg				= DbUtil.RetrieveObject<MessageDetails2>(Sql_Message.Sql_Get_MsgDetails_ByMsgIDUID, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return msg;
		}

		//by Xsact
		public List<Component> GetComponentListByXsact(long xsactID)
		{
			// Failures here are logged under the MsgComponent group. The returned list is
			// whichever one DbUtil.RetrieveObjectList produces, which replaces the empty starting
			// list.
			List<Component> cList	= new List<Component>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
				cList					= DbUtil.RetrieveObjectList<Component>(Sql_Message.Sql_Get_Component_ByXsact, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgComponent, ErrorLevel.Error);
				throw e;
			}
			return cList;
		}

		public List<OBRecipient> GetRecpListByMsg(long msgID)
		{
			List<OBRecipient> rList	= new List<OBRecipient>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				// GetRecpListByMsg, GetXsactDetailsListByMsg, GetXsactListByMsg and
				// GetXsactDtByMsg all run Sql_Get_XsactList_ByMsg and differ only in how its rows
				// are shaped, so editing that query changes all four.
				rList					= DbUtil.RetrieveObjectList<OBRecipient>(Sql_Message.Sql_Get_XsactList_ByMsg, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
				throw e;
			}
			return rList;
		}

		public List<TransactionDetails> GetXsactDetailsListByMsg(long msgID)
		{
			List<TransactionDetails> xList	= new List<TransactionDetails>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				// Same rows as GetRecpListByMsg, mapped onto TransactionDetails.
				xList					= DbUtil.RetrieveObjectList<TransactionDetails>(Sql_Message.Sql_Get_XsactList_ByMsg, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
				throw e;
			}
			return xList;
		}

		public List<XsactDetails> GetXsactListByMsg(long msgID)
		{
			List<XsactDetails> xList	= new List<XsactDetails>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				// Same rows again, mapped onto XsactDetails.
				xList					= DbUtil.RetrieveObjectList<XsactDetails>(Sql_Message.Sql_Get_XsactList_ByMsg, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
				throw e;
			}
			return xList;
		}

		public DataTable GetXsactDtByMsg(long msgID)
		{
			DataTable xDt	= new DataTable();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				// Same query returned as a raw DataTable, which keeps every column the query
				// selects.
				xDt				= DbUtil.RetrieveDt(Sql_Message.Sql_Get_XsactList_ByMsg, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
				throw e;
			}
			return xDt;
		}

		public Transact GetXsactByID(long xsactID)
		{
			Transact xsact	= new Transact();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
				// The fresh Transact is replaced by whatever RetrieveObject returns.
				xsact			= DbUtil.RetrieveObject<Transact>(Sql_Message.Sql_Get_Xsact_ByID, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
				throw e;
			}
			return xsact;
		}

		public long GetXsactIDByMsgAndSeq(long msgID, int seq)
		{
			// 0 stands for "no row": it is returned when no transaction matches the message and
			// sequence number.
			long xsactID		= 0;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
                // The sequence number is bound as Int32 and the message ID as Int64. The first
                // column of the first row is read with GetInt64, so the query must return a 64-bit
                // integer there.
                pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, seq, DbType.Int32));
				using (DataConnector connector = DbUtil.ExecuteReader(Sql_Message.Sql_Get_XsactID_BySeq_And_Msg, pcol, _ConnStr))
				{
					if (connector.DataReader.Read())
					{
						xsactID	= connector.DataReader.GetInt64(0);
					}
				}
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
				throw e;
			}
			return xsactID;
		}

		public List<Transact> GetNotifyListByParent(long xsactID)
		{
			List<Transact> xList	= new List<Transact>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
				// Transactions under a parent transaction; the same query feeds
				// GetNotifyDtByParent as a DataTable.
				xList					= DbUtil.RetrieveObjectList<Transact>(Sql_Message.Sql_Get_NotifyXsactList_ByParent, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
				throw e;
			}
			return xList;
		}

		public DataTable GetNotifyDtByParent(long xsactID)
		{
			DataTable xDt	= new DataTable();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
				xDt				= DbUtil.RetrieveDt(Sql_Message.Sql_Get_NotifyXsactList_ByParent, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
				throw e;
			}
			return xDt;
		}

        public long Get1stXsactIDByMsg(long msgID)
        {
            // Same single-value pattern as GetXsactIDByMsgAndSeq: 0 when the query yields no row
            // for the message.
            long xsactID = 0;
            try
            {
                DataParameterCollection pcol = new DataParameterCollection();
                pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
                using (DataConnector connector = DbUtil.ExecuteReader(Sql_Message.Sql_Get_1stXsactID_ByMsg, pcol, _ConnStr))
                {
                    if (connector.DataReader.Read())
                    {
                        xsactID = connector.DataReader.GetInt64(0);
                    }
                }
            }
            catch (System.Exception e)
            {
                LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
                throw e;
            }
            return xsactID;
        }

        public List<Transact> GetXsactListByEvoke(long evokeSourceID, int evokeType)
        {
            List<Transact> xsactList = new List<Transact>();
            try
            {
                DataParameterCollection pcol = new DataParameterCollection();
                // The source ID binds as Int64 to pParam and the type code as Int32 to pParam1.
                pcol.Add(new InputDataParameter(Sql_Parameter.pParam, evokeSourceID, DbType.Int64));
                pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, evokeType, DbType.Int32));
                xsactList = DbUtil.RetrieveObjectList<Transact>(Sql_Message.Sql_Get_XsactList, pcol, _ConnStr);
            }
            catch (System.Exception e)
            {
                LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
                throw e;
            }
            return xsactList;
        }

		public List<Transact> GetIBNotifyList(long xsactID, int xmitStatus)
		{
			List<Transact> xList	= new List<Transact>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				// The IB and OB notify lists take the same two inputs, a transaction ID and a
				// transmit status, and differ only in the query they run. Failures from both are
				// logged under OBNotify.
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, xmitStatus, DbType.Int32));
				xList					= DbUtil.RetrieveObjectList<Transact>(Sql_Message.Sql_Get_IBNotify_List, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBNotify, ErrorLevel.Error);
				throw e;
			}
			return xList;
		}

		public List<Transact> GetOBNotifyList(long xsactID, int xmitStatus)
		{
			List<Transact> xList	= new List<Transact>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, xmitStatus, DbType.Int32));
				xList					= DbUtil.RetrieveObjectList<Transact>(Sql_Message.Sql_Get_OBNotify_List, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBNotify, ErrorLevel.Error);
				throw e;
			}
			return xList;
		}

		public List<Transact> GetAFNotifyList(long msgID, long xsactID)
		{
			List<Transact> xList	= new List<Transact>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				// Both IDs are Int64: the message ID binds to pParam and the transaction ID to
				// pParam1.
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, xsactID, DbType.Int64));
				xList					= DbUtil.RetrieveObjectList<Transact>(Sql_Message.Sql_Get_AFNotify_List, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBNotify, ErrorLevel.Error);
				throw e;
			}
			return xList;
		}

		public XsactDetails GetXsactDetailsByID(long xsactID)
		{
			XsactDetails xsactDtls	= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
				xsactDtls				= DbUtil.RetrieveObject<XsactDetails>(Sql_Message.Sql_Get_XsactDetails_ByID, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
				throw e;
			}
			return xsactDtls;
		}

		public List<OBNotify> GetRecpNotifyList(long xsactID)
		{
			List<OBNotify> notifyList = new List<OBNotify>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
				// Notify records for one transaction, mapped onto OBNotify; failures are logged
				// under OBNotify.
				notifyList			= DbUtil.RetrieveObjectList<OBNotify>(Sql_Message.Sql_Get_NotifyList_ByXsact, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBNotify, ErrorLevel.Error);
				throw e;
			}
			return notifyList;
		}

		public string GetXsactFilePath(long xsactID)
		{
			string filePath			= string.Empty;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				// The path comes back through a ReturnValueDataParameter of DbType.String with a
				// declared size of 1000, not through a result set.
				pcol.Add(new InputDataParameter(FN_fxfn_XsactDocFilePath_get_byXsactID.pMsgTransactID, xsactID, DbType.Int64));
				pcol.Add(new ReturnValueDataParameter(FN_fxfn_XsactDocFilePath_get_byXsactID.pFilePath, null, DbType.String, 1000));
				// ExecuteSP fills the return-value parameter inside pcol, so the path can only be
				// read from the same collection after this call.
				DbUtil.ExecuteSP(FN_fxfn_XsactDocFilePath_get_byXsactID.FN_Name, pcol, _ConnStr);
				// Read back by the name FN_fxfn_XsactDocFilePath_get_byXsactID.pFilePath and
				// trimmed of surrounding whitespace.
				filePath				= pcol[FN_fxfn_XsactDocFilePath_get_byXsactID.pFilePath].Value.ToString().Trim();
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
				throw e;
			}
			return filePath;
		}

		public List<Transmit> GetXmitListByXsact(long xsactID)
		{
			List<Transmit> xList		= new List<Transmit>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
				// Transmissions of one transaction, logged under Transmission; the same query
				// feeds GetXmitDtByXsact as a DataTable.
				xList					= DbUtil.RetrieveObjectList<Transmit>(Sql_Message.Sql_Get_XmitList_ByXsact, pcol, _ConnStr);
			}
			catch (System.Exception e)
			{
                LoggerManager.LogError(_ConnStr, e, ErrorGroup.Transmission, ErrorLevel.Error);
				throw e;
			}
			return xList;
		}

		public DataTable GetXmitDtByXsact(long xsactID)
		{
			DataTable xDt		= new DataTable();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
				xDt				= DbUtil.RetrieveDt(Sql_Message.Sql_Get_XmitList_ByXsact, pcol, _ConnStr);
			}
			catch (System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.Transmission, ErrorLevel.Error);
				throw e;
			}
			return xDt;
		}

		//SDK wrapper
		public Transmit GetXmitByIDAndAddrType(long xmitID, int addrTypeID)
		{
			// GetXmitByIDAndAddrType, GetXmitDetailsByIDAndAddrType and GetXmitDetailsByID all run
			// Sql_Get_Xmit_ByID_And_AddrType with the transmit ID (Int64) and address type
			// (Int32). They map the rows onto Transmit, TransmissionDetails and XmitDetails
			// respectively.
			Transmit xmit	= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xmitID, DbType.Int64));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, addrTypeID, DbType.Int32));
				xmit				= DbUtil.RetrieveObject<Transmit>(Sql_Message.Sql_Get_Xmit_ByID_And_AddrType, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.Transmission, ErrorLevel.Error);
				throw e;
			}
			return xmit;
		}

		public TransmissionDetails GetXmitDetailsByIDAndAddrType(long xmitID, int addrTypeID)
		{
			TransmissionDetails xmit	= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xmitID, DbType.Int64));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, addrTypeID, DbType.Int32));
				xmit				= DbUtil.RetrieveObject<TransmissionDetails>(Sql_Message.Sql_Get_Xmit_ByID_And_AddrType, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.Transmission, ErrorLevel.Error);
				throw e;
			}
			return xmit;
		}

		public XmitDetails GetXmitDetailsByID(long xmitID, int addrTypeID)
		{
			XmitDetails xmit	= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xmitID, DbType.Int64));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, addrTypeID, DbType.Int32));
				// Takes the address type as well and binds it exactly as the two methods above do.
				xmit				= DbUtil.RetrieveObject<XmitDetails>(Sql_Message.Sql_Get_Xmit_ByID_And_AddrType, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.Transmission, ErrorLevel.Error);
				throw e;
			}
			return xmit;
		}

		public DataTable GetMsgHistory(long msgID)
		{
			DataTable msgDt	= new DataTable();
			try
			{
				// History comes from the shared grid code rather than a direct query. The message
				// ID, as text under xMessageID, is the only criterion.
				int totalRows					= 0;
				NameValueCollection nmvCollect	= new NameValueCollection();
				nmvCollect.Add("xMessageID", msgID.ToString());

				// Zeros and empty strings are passed for page number, page size, order field and
				// order type, and no culture is given. The row total reported through totalRows is
				// not used.
				msgDt = Retrieval.GetGridTable(GetGridType.MessageHistory,
										       ErrorGroup.Message, 
											   0, 0, string.Empty, string.Empty, nmvCollect,
											   out totalRows, null, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.Message, ErrorLevel.Error);
				throw e;
			}
			return msgDt;
		}

		public Owner GetOwnerByUserMsg(long userMsgID)
		{
			Owner owner		= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, userMsgID, DbType.Int64));
				// The key is a user-message ID, not a message ID, and failures are logged under
				// Owner.
				owner			= DbUtil.RetrieveObject<Owner>(Sql_Message.Sql_Get_Owner_ByUserMsg, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.Owner, ErrorLevel.Error);
				throw e;
			}
			return owner;
		}

		public Owner GetOwnerByMsgAndUser(long msgID, long userID, bool forViewer = false)
		{
			Owner owner		= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, userID, DbType.Int64));
				// forViewer chooses between two queries that take the same two parameters. When it
				// is false, the default, the by-message-and-user query runs.
				owner			= DbUtil.RetrieveObject<Owner>(forViewer ? Sql_Message.Sql_Get_Owner_For_Viewer : Sql_Message.Sql_Get_Owner_ByMsg_And_User, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.Owner, ErrorLevel.Error);
				throw e;
			}
			return owner;
		}

		public List<TrackRec> GetTrackRecListByMsg(long msgID)
		{
			List<TrackRec> recList	= new List<TrackRec>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				// The same query feeds GetTrackRecDtByMsg as a DataTable.
				recList					= DbUtil.RetrieveObjectList<TrackRec>(Sql_Message.Sql_Get_TrackRecList_ByMsg, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.TrackRecord, ErrorLevel.Error);
				throw e;
			}
			return recList;
		}

		public DataTable GetTrackRecDtByMsg(long msgID)
		{
			DataTable recDt	= new DataTable();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				recDt			= DbUtil.RetrieveDt(Sql_Message.Sql_Get_TrackRecList_ByMsg, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.TrackRecord, ErrorLevel.Error);
				throw e;
			}
			return recDt;
		}

		public int GetCountTrackRec(long msgID)
		{
			// 0 when the query yields no row. Otherwise the first column is read with GetInt32, so
			// the query must return a 32-bit integer there.
			int recCount	= 0;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				using (DataConnector connector = DbUtil.ExecuteReader(Sql_Message.Sql_Get_CountTrackRec_ByMsg, pcol, _ConnStr))
				{
					if (connector.DataReader.Read())
					{
						recCount	= connector.DataReader.GetInt32(0);
					}
				}
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.TrackRecord, ErrorLevel.Error);
				throw e;
			}
			return recCount;
		}

		public TrackRec GetTrackRecByID(long trackRecID)
		{
			TrackRec rec	= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, trackRecID, DbType.Int64));
				// Single track record by its own ID; failures are logged under TrackRecord.
				rec				= DbUtil.RetrieveObject<TrackRec>(Sql_Message.Sql_Get_TrackRec_ByID, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.TrackRecord, ErrorLevel.Error);
				throw e;
			}
			return rec;
		}

		public List<OBDocument> GetDocListByMsg(long msgID)
		{
			List<OBDocument> docList	= new List<OBDocument>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				docList					= DbUtil.RetrieveObjectList<OBDocument>(Sql_Message.Sql_Get_DocList_ByMsg, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBDocument, ErrorLevel.Error);
				throw e;
			}
			return docList;
		}

		public List<BarCode> GetBarCodeListByMsg(long msgID)
		{
			List<BarCode> bcList	= new List<BarCode>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				// Same query as GetBarcodeListByMsg, which maps the rows onto the Sdk Barcode type
				// instead of BarCode.
				bcList					= DbUtil.RetrieveObjectList<BarCode>(Sql_Message.Sql_Get_BarCodeList_ByMsg, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.BarCode, ErrorLevel.Error);
				throw e;
			}
			return bcList;
		}

		//SDK wrapper
		public List<BRIRONIX.Entity.Sdk.Barcode> GetBarcodeListByMsg(long msgID)
		{
			// The fully qualified name separates the Sdk Barcode type from the BarCode type used
			// by GetBarCodeListByMsg.
			List<BRIRONIX.Entity.Sdk.Barcode> bcList	= new List<BRIRONIX.Entity.Sdk.Barcode>();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				bcList					= DbUtil.RetrieveObjectList<BRIRONIX.Entity.Sdk.Barcode>(Sql_Message.Sql_Get_BarCodeList_ByMsg, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.BarCode, ErrorLevel.Error);
				throw e;
			}
			return bcList;
		}

		public bool IsMsgAccessibleBy(long userID, long msgID)
		{
			// False when the query yields no row. The user ID binds first (pParam) and the message
			// ID second (pParam1), in the method's own parameter order.
			bool isOwner		= false;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, msgID, DbType.Int64));
				using (DataConnector connector = DbUtil.ExecuteReader(Sql_Message.Sql_Is_Msg_Owner, pcol, _ConnStr))
				{
					if (connector.DataReader.Read())
					{
						// The first column is turned into text and parsed by Convert.ToBoolean.
						// That accepts only "True" or "False" in any letter case, so a numeric 1
						// or 0, or a DBNull that becomes an empty string, throws FormatException,
						// which is logged and rethrown.
						isOwner	= Convert.ToBoolean(connector.DataReader[0].ToString().Trim());
					}
				}
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.Owner, ErrorLevel.Error);
				throw e;
			}
			return isOwner;
		}

		public bool IsMessageDeleted(long msgID, long userID)
		{
			// The parameters arrive as (msgID, userID) but bind user first and message second, the
			// same order as IsMsgAccessibleBy and IsMessagePermitted, because the query's
			// placeholders expect the user ID in pParam.
			bool result	= false;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, msgID, DbType.Int64));
				using (DataConnector connector = DbUtil.ExecuteReader(Sql_Message.Sql_Is_Msg_Deleted, pcol, _ConnStr))
				{
					if (connector.DataReader.Read())
					{
						// Read with GetBoolean, so the first column must be a boolean column; no
						// text conversion is done, unlike IsMsgAccessibleBy. False when there is
						// no row.
						result	= connector.DataReader.GetBoolean(0);
					}
				}
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return result;
		}

		public bool IsMessagePermitted(long userID, long msgID)
		{
			// Same binding order and no-row default (false) as IsMessageDeleted, with its own
			// query.
			bool result	= false;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, msgID, DbType.Int64));
				using (DataConnector connector = DbUtil.ExecuteReader(Sql_Message.Sql_Is_Msg_Permitted, pcol, _ConnStr))
				{
					if (connector.DataReader.Read())
					{
						result	= connector.DataReader.GetBoolean(0);
					}
				}
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return result;
		}

		public NameValueCollection GetPathStorageByMsg(long msgID)
		{
			// DbUtil.RetrieveInColl turns the path-storage query result for the message into a
			// NameValueCollection; GetPathStorageByXsact does the same keyed by transaction.
			NameValueCollection pathStorage	= new NameValueCollection();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				pathStorage		= DbUtil.RetrieveInColl(Sql_Message.Sql_Get_PathStorage_ByMsg, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return pathStorage;
		}

		public NameValueCollection GetPathStorageByXsact(long xsactID)
		{
			NameValueCollection pathStorage	= new NameValueCollection();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
				pathStorage		= DbUtil.RetrieveInColl(Sql_Message.Sql_Get_PathStorage_ByXsact, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return pathStorage;
		}

		public bool IsMsgConvertionFit(long msgID)
		{
			// The starting true is replaced when the function call succeeds. On failure the
			// exception is rethrown, so the start value is never returned.
			bool result	= true;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(FN_fxfn_IsMsgConvertionFit.pMessageID, msgID, DbType.Int64));
				pcol.Add(new ReturnValueDataParameter(FN_fxfn_IsMsgConvertionFit.pResult, null, DbType.Int32));
				DbUtil.ExecuteSP(FN_fxfn_IsMsgConvertionFit.FN_Name, pcol, _ConnStr);
				// The integer return value becomes a bool: zero gives false and any nonzero value
				// gives true, so 2 gives true. A DBNull return value cannot be converted and
				// throws InvalidCastException.
				result		= Convert.ToBoolean(Convert.ToInt32(pcol[FN_fxfn_IsMsgConvertionFit.pResult].Value));
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return result;
		}

		public DataTable GetMessageInSchedule(int addrTypeID)
		{
			DataTable mDt		= new DataTable();
			try
			{
				// The address type is put into the SQL text built by Sql_Get_Msg_In_Schedule
				// rather than bound as a parameter, so the collection passed to RetrieveDt is
				// empty.
				string sql			= Sql_Message.Sql_Get_Msg_In_Schedule(addrTypeID.ToString());
				DataParameterCollection pcol = new DataParameterCollection();
				mDt					= DbUtil.RetrieveDt(sql, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgSchedule, ErrorLevel.Error);
				throw e;
			}
			return mDt;
		}

		public DataTable GetMessageInQueue(int addrTypeID)
		{
			DataTable mDt		= new DataTable();
			try
			{
				// Same as the schedule variant but with the queue SQL; failures are also logged
				// under MsgSchedule.
				string sql			= Sql_Message.Sql_Get_Msg_In_Queue(addrTypeID.ToString());
				DataParameterCollection pcol = new DataParameterCollection();
				mDt					= DbUtil.RetrieveDt(sql, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgSchedule, ErrorLevel.Error);
				throw e;
			}
			return mDt;
		}

		//-- Data Grid --
		public DataTable GetUserMsgDt(long userID, int folderID, string quickSearch, int pageNum, int pageSize, string orderByField, string orderByType, out int itemCount)
		{
			// The grid methods do not catch: errors from Retrieval.GetGridTable reach the caller
			// without being logged here. itemCount is filled by that call through its out
			// parameter. The criteria keys are passed on as written, so renaming one changes what
			// GetGridTable receives.
			itemCount			= 0;
			NameValueCollection nmvCollect	= new NameValueCollection();
			nmvCollect.Add("xUserID", userID.ToString());
			nmvCollect.Add("xFolderID", folderID.ToString());
			// quickSearch is added even when it is null or empty; NameValueCollection accepts a
			// null value.
			nmvCollect.Add("xSrchStr", quickSearch);

			return Retrieval.GetGridTable(GetGridType.UserMsgList, 
										  ErrorGroup.MsgRetrieval, 
										  pageNum, pageSize, orderByField, orderByType, nmvCollect, 
										  out itemCount, null, _ConnStr);
		}

		public DataTable SearchUserMsgDt(long userID, string fromDate, string toDate,
										 string msgNo, string trackValue, string recpName,
										 string faxAddr, string email, string localCSID,
										 string subject, string status, string msgType,
										 string isFailed, string isHeld, string routingInfo, 
										 string keywords, bool fixMsgNo, bool fixSubject,
										 bool fixTrackValue, bool fixRecpName, bool fixFaxAddr,
										 bool fixEmail, bool fixLocalCSID, bool fixRoutingInfo,
										 string isPrinted, string isSave,
										 int pageNum, int pageSize, string orderByField, string orderByType, 
										 out int itemCount, System.Globalization.CultureInfo ci)
		{
			// Every criterion is added as a string. The bool flags become "True" or "False"
			// through ToString, and null strings are stored as null values. status goes under
			// xStatusState and msgType under xMsgTypeID, and ci is passed on, whereas the plain
			// grid lists pass null.
			itemCount			= 0;
			NameValueCollection nmvCollect	= new NameValueCollection();
			nmvCollect.Add("xUserID", userID.ToString());
			nmvCollect.Add("xFromDate", fromDate);
			nmvCollect.Add("xToDate", toDate);
			nmvCollect.Add("xMsgNo", msgNo);
			nmvCollect.Add("xTrackValue", trackValue);
			nmvCollect.Add("xRecpName", recpName);
			nmvCollect.Add("xFaxAddr", faxAddr);
			nmvCollect.Add("xEmail", email);
			nmvCollect.Add("xLocalCSID", localCSID);
			nmvCollect.Add("xSubject", subject);
			nmvCollect.Add("xStatusState", status);
			nmvCollect.Add("xMsgTypeID", msgType);
			nmvCollect.Add("xIsFailed", isFailed);
			nmvCollect.Add("xIsHeld", isHeld);
			nmvCollect.Add("xRoutingInfo", routingInfo);
			nmvCollect.Add("xKeywords", keywords);
			nmvCollect.Add("xFixMsgNo", fixMsgNo.ToString());
			nmvCollect.Add("xFixSubject", fixSubject.ToString());
			nmvCollect.Add("xFixTrackValue", fixTrackValue.ToString());
			nmvCollect.Add("xFixRecpName", fixRecpName.ToString());
			nmvCollect.Add("xFixFaxAddr", fixFaxAddr.ToString());
			nmvCollect.Add("xFixEmail", fixEmail.ToString());
			nmvCollect.Add("xFixLocalCSID", fixLocalCSID.ToString());
			nmvCollect.Add("xFixRoutingInfo", fixRoutingInfo.ToString());
			nmvCollect.Add("xIsPrinted", isPrinted);
			nmvCollect.Add("xIsSave", isSave);

			return Retrieval.GetGridTable(GetGridType.SearchUserMsg, 
										  ErrorGroup.MsgRetrieval, 
										  pageNum, pageSize, orderByField, orderByType, nmvCollect, 
										  out itemCount, ci, _ConnStr);
		}

		public DataTable SearchDomainMsgDt(long domainID, bool inclSubDomain, string userName, bool fixUserName,
										   string fromDate, string toDate,
										   string msgNo, string trackValue, string recpName,
										   string faxAddr, string email, string localCSID,
										   string subject, string status, string msgType,
										   string isFailed, string isHeld, string routingInfo, 
										   string keywords, bool fixMsgNo, bool fixSubject,
										   bool fixTrackValue, bool fixRecpName, bool fixFaxAddr,
										   bool fixEmail, bool fixLocalCSID, bool fixRoutingInfo,
										   string isPrinted, string isSave,
										   int pageNum, int pageSize, string orderByField, string orderByType, 
										   out int itemCount, System.Globalization.CultureInfo ci)
		{
			// Same criteria set as SearchUserMsgDt, scoped by domain rather than by user. It has
			// four extra keys: the domain ID, the sub-domain switch, the user name and that name's
			// fix flag.
			itemCount			= 0;
			NameValueCollection nmvCollect	= new NameValueCollection();
			nmvCollect.Add("xDomainID", domainID.ToString());
			nmvCollect.Add("xIncludeSubDomain", inclSubDomain.ToString());
			nmvCollect.Add("xUserName", userName);
			nmvCollect.Add("xFixUserName", fixUserName.ToString());
			nmvCollect.Add("xFromDate", fromDate);
			nmvCollect.Add("xToDate", toDate);
			nmvCollect.Add("xMsgNo", msgNo);
			nmvCollect.Add("xTrackValue", trackValue);
			nmvCollect.Add("xRecpName", recpName);
			nmvCollect.Add("xFaxAddr", faxAddr);
			nmvCollect.Add("xEmail", email);
			nmvCollect.Add("xLocalCSID", localCSID);
			nmvCollect.Add("xSubject", subject);
			nmvCollect.Add("xStatusState", status);
			nmvCollect.Add("xMsgTypeID", msgType);
			nmvCollect.Add("xIsFailed", isFailed);
			nmvCollect.Add("xIsHeld", isHeld);
			nmvCollect.Add("xRoutingInfo", routingInfo);
			nmvCollect.Add("xKeywords", keywords);
			nmvCollect.Add("xFixMsgNo", fixMsgNo.ToString());
			nmvCollect.Add("xFixSubject", fixSubject.ToString());
			nmvCollect.Add("xFixTrackValue", fixTrackValue.ToString());
			nmvCollect.Add("xFixRecpName", fixRecpName.ToString());
			nmvCollect.Add("xFixFaxAddr", fixFaxAddr.ToString());
			nmvCollect.Add("xFixEmail", fixEmail.ToString());
			nmvCollect.Add("xFixLocalCSID", fixLocalCSID.ToString());
			nmvCollect.Add("xFixRoutingInfo", fixRoutingInfo.ToString());
			nmvCollect.Add("xIsPrinted", isPrinted);
			nmvCollect.Add("xIsSave", isSave);

			return Retrieval.GetGridTable(GetGridType.SearchDomainMsg, 
										  ErrorGroup.MsgRetrieval, 
										  pageNum, pageSize, orderByField, orderByType, nmvCollect, 
										  out itemCount, ci, _ConnStr);
		}

		public DataTable GetReplyGrid(long userID, int pageNum, int pageSize, string orderByField, string orderByType, out int itemCount)
		{
			itemCount				= 0;
			NameValueCollection nmvCollect	= new NameValueCollection();
			nmvCollect.Add("xUserID", userID.ToString());
			// The folder is a fixed value rather than a parameter, so this grid always asks for
			// that one folder for the user. Errors are not caught here.
			nmvCollect.Add("xFolderID", "1001");
			return Retrieval.GetGridTable(GetGridType.Custom_Reply, 
										  ErrorGroup.ReplyGrid, 
										  pageNum, pageSize, orderByField, orderByType, nmvCollect, 
										  out itemCount, null, _ConnStr);
		}

		public DataTable GetApprovalGrid(long userID, int appFilter, string quickSearch, int pageNum, int pageSize, string orderByField, string orderByType, out int itemCount)
		{
			itemCount				= 0;
			NameValueCollection nmvCollect	= new NameValueCollection();
			nmvCollect.Add("xUserID", userID.ToString());
			// appFilter is passed as its integer text under xFilterType, next to the quick search
			// string.
			nmvCollect.Add("xFilterType", appFilter.ToString());
			nmvCollect.Add("xSrchStr", quickSearch);
			return Retrieval.GetGridTable(GetGridType.Approval, 
										  ErrorGroup.MsgApproval, 
										  pageNum, pageSize, orderByField, orderByType, nmvCollect, 
										  out itemCount, null, _ConnStr);
		}

		public Approval GetApprovalByID(long approvalReqID)
		{
			Approval approval	= null;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, approvalReqID, DbType.Int64));
				// Uses Sql_Approval rather than Sql_Message, and failures are logged under
				// MsgApproval.
				approval				= DbUtil.RetrieveObject<Approval>(Sql_Approval.Sql_Get_Approval_ByID, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgApproval, ErrorLevel.Error);
				throw e;
			}
			return approval;
		}

		public NameValueCollection GetApprovalCountByApprover(long userID)
		{
			NameValueCollection approvalCount	= new NameValueCollection();
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
				// Same query as GetTotalApprovalCount. Here the whole result goes into a
				// NameValueCollection, while that method reads only one value.
				approvalCount		= DbUtil.RetrieveInColl(Sql_Approval.Sql_Get_ApprovalCount_ByApprover, pcol, _ConnStr);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgApproval, ErrorLevel.Error);
				throw e;
			}
			return approvalCount;
		}

		public int GetTotalApprovalCount(long userID)
		{
			int approvalCount	= 0;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
				using (DataConnector connector = DbUtil.ExecuteReader(Sql_Approval.Sql_Get_ApprovalCount_ByApprover, pcol, _ConnStr))
				{
					if (connector.DataReader.Read())
					{
						// Only the first column of the first row is read, as Int32, and any
						// further rows or columns are ignored. 0 is returned when the query yields
						// no row.
						approvalCount	= connector.DataReader.GetInt32(0);
					}
				}
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgApproval, ErrorLevel.Error);
				throw e;
			}
			return approvalCount;
		}

        public List<WFRenderJob> GetFailedRenderByJob(long jobID)
        {
			List<WFRenderJob> wrjList	= new List<WFRenderJob>();
            try
            {
                DataParameterCollection pcol = new DataParameterCollection();
                pcol.Add(new InputDataParameter(Sql_Parameter.pParam, jobID, DbType.Int64));
				// Uses Sql_Render, and failures are logged under RenderJob.
				wrjList						= DbUtil.RetrieveObjectList<WFRenderJob>(Sql_Render.Sql_Get_FailedRender_ByJob, pcol, _ConnStr);
            }
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.RenderJob, ErrorLevel.Error);
				throw e;
			}
			return wrjList;
        }

		public string[] GetMessageIDList(long userID, int folderID, int isRead, string startDate, string endDate, bool sortDesc, int maxResults, int downloadOption)
		{
			string[] msgIDs			= null;
			// Declared outside the try so the finally block can close and dispose it whichever of
			// the two queries ran, including when reading stops partway.
			DataConnector connector	= null;
			try
			{
				// Date strings must match one of these exact forms. Anything else makes ParseExact
				// throw FormatException, which is logged and rethrown. The null provider means the
				// current culture is used for any culture-dependent parts.
				string[] dateFormats		= new string[]{"yyyyMMdd.HHmmss","yyyyMMdd.HHmm","yyyyMMdd"};
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam1, folderID, DbType.Int32));
				// The parameters bind in this order: user, folder, maxResults, isRead, start, end,
				// downloadOption, as pParam to pParam6. maxResults goes before isRead, the reverse
				// of the method signature, because the queries read them by these names.
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam2, maxResults, DbType.Int32));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam3, isRead, DbType.Int32));
				// A null or empty start date falls back to the fixed lower bound written here, so
				// no lower limit comes from the caller.
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam4, string.IsNullOrEmpty(startDate) ? new DateTime(1900,1,1) : DateTime.ParseExact(startDate, dateFormats, null, System.Globalization.DateTimeStyles.None), DbType.DateTime));
				// An end date of exactly eight characters is taken as a bare day and gets
				// ".235959" appended, so a yyyyMMdd value becomes yyyyMMdd.235959, the last second
				// of that day. Longer values are parsed as given, and null or empty falls back to
				// the fixed upper bound.
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam5, string.IsNullOrEmpty(endDate) ? new DateTime(2999,1,1) : DateTime.ParseExact(endDate.Length == 8 ? string.Format("{0}.235959", endDate) : endDate, dateFormats, null, System.Globalization.DateTimeStyles.None), DbType.DateTime));
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam6, downloadOption, DbType.Int32));
				// sortDesc only picks between two queries that take the same seven parameters.
				if (sortDesc)
				{
					connector		= DbUtil.ExecuteReader(Sql_Message.Sql_Get_UserMsg_List_Desc, pcol, _ConnStr);
				}
				else
				{
					connector		= DbUtil.ExecuteReader(Sql_Message.Sql_Get_UserMsg_List_Asc, pcol, _ConnStr);
				}
				ArrayList msgList		= new ArrayList();
				while (connector.DataReader.Read())
				{
					// The ID is taken from the second column (index 1), read as Int64 and stored
					// as text.
					msgList.Add(connector.DataReader.GetInt64(1).ToString());
				}
				// With no rows msgIDs stays null rather than becoming an empty array, so callers
				// must check for null; three rows give a three-element array in reader order.
				if (msgList.Count > 0)
				{
					msgIDs				= new string[msgList.Count];
					msgList.CopyTo(msgIDs, 0);
				}
			}
			catch (System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			finally
			{
				// Only a connector that was created is released. If date parsing throws before a
				// query runs, connector is still null and nothing is closed.
				if (connector != null)
				{
					connector.CloseReader();
					connector.CloseConnection();
					connector.Dispose();
				}
			}
			return msgIDs;
		}

		public int GetNewMsgCount(long userID, int folderID)
		{
			int msgCount			= 0;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				// The count comes back as a return-value parameter named by
				// FN_fxfn_New_MsgCount2_get. It is read from pcol after ExecuteSP and converted
				// with Convert.ToInt32.
				pcol.Add(new InputDataParameter(FN_fxfn_New_MsgCount2_get.pUserID, userID, DbType.Int64));
				pcol.Add(new InputDataParameter(FN_fxfn_New_MsgCount2_get.pFolderID, folderID, DbType.Int32));
				pcol.Add(new ReturnValueDataParameter(FN_fxfn_New_MsgCount2_get.pCount, null, DbType.Int32));
				DbUtil.ExecuteSP(FN_fxfn_New_MsgCount2_get.FN_Name, pcol, _ConnStr);
				msgCount				= Convert.ToInt32(pcol[FN_fxfn_New_MsgCount2_get.pCount].Value);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return msgCount;
		}

		public string GetMsgStatus(long msgID)
		{
			string msgStatus		= string.Empty;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(Sql_Parameter.pParam, msgID, DbType.Int64));
				// Runs a different query from GetMessageStatusByID, reads the first column with
				// GetString without trimming, and returns an empty string when there is no row.
				using (DataConnector connector = DbUtil.ExecuteReader(Sql_Message.Sql_Get_MsgStatus, pcol, _ConnStr))
				{
					if (connector.DataReader.Read())
					{
						msgStatus		= connector.DataReader.GetString(0);
					}
				}
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgRetrieval, ErrorLevel.Error);
				throw e;
			}
			return msgStatus;
		}

		public string GetTokenValue(string tokenID, string delimiter, IDictionary tokenSetValues)
		{
			// Resolves one token with up to two queries. The first fetches the token's tag and
			// lookup SQL by ID. The second runs that SQL against a reference value taken from
			// tokenSetValues. An unknown token ID or blank lookup SQL returns an empty string.
			string finalValue = string.Empty;

			try
			{
				DataParameterCollection pcol				= new DataParameterCollection();
				pcol.Add(new InputDataParameter(FN_fxfn_Token_Query_get.pTokenID, tokenID, DbType.String, 100));

				using (DataConnector connector = DbUtil.ExecuteReader(FN_fxfn_Token_Query_get.Sql, pcol, _ConnStr))
				{
					if (connector.DataReader.Read())
					{
						// Column 0 holds the tag to look for among the tokenSetValues keys, and
						// column 1 holds the lookup SQL; both are read with GetString.
						string tokenTag	= connector.DataReader.GetString(0);
						string tokenSql	= connector.DataReader.GetString(1);
						string tokenProcValue = string.Empty;
						// Keys are compared by their ToString text with a case-sensitive ordinal
						// Equals, and the first match wins. If no key matches, tokenProcValue
						// stays empty and the lookup still runs with an empty reference value.
						foreach (DictionaryEntry de in tokenSetValues)
						{
							if (de.Key.ToString().Equals(tokenTag))
							{
								// Special case for MESSAGE.XSACT_PAGE_COUNT: a matched value
								// exactly four characters long is not used. The value under the
								// XSACT_INTR key is used instead, or an empty string if that key
								// is absent.
								if (tokenID == "MESSAGE.XSACT_PAGE_COUNT" && de.Value.ToString().Length == 4)
								{
									foreach (DictionaryEntry xsactIntrToken in tokenSetValues)
									{
										if (xsactIntrToken.Key.ToString().Equals("XSACT_INTR"))
										{
											tokenProcValue = xsactIntrToken.Value.ToString().Trim();
											break;
										}
									}
									// This break leaves the outer loop after the substitution,
									// whether or not XSACT_INTR was found.
									break;
								}
								else
								{
									tokenProcValue = de.Value.ToString().Trim();
									break;
								}
							}
						}

						// Every occurrence of delimiter is removed and the result trimmed again;
						// with delimiter "-", the already-trimmed "12-34" becomes "1234".
						// string.Replace throws when delimiter is null or empty, so callers must
						// pass a non-empty delimiter.
						tokenProcValue	= tokenProcValue.Replace(delimiter, string.Empty).Trim();

						// Every "?" in the stored SQL becomes the trimmed name of the
						// reference-value parameter that LookupTokenValue binds, so all
						// placeholders receive the same single value.
						tokenSql		= tokenSql.Replace("?", FN_fxfn_Token_Query_get.pRefValue.Trim());

						// A blank lookup SQL leaves the result empty and skips the second query.
						if (!string.IsNullOrWhiteSpace(tokenSql))
						{
							finalValue	= LookupTokenValue(tokenProcValue, tokenSql);
						}
					}
				}
			}
			catch(System.Exception e)
			{
				// Failures here are rethrown without being logged; when GetTokenList is the caller
				// it logs them under FunctionQuery.
				throw e;
			}
			return finalValue;
		}

		private string LookupTokenValue(string refValue, string sql)
		{
			// Runs the token's lookup SQL with refValue bound as a string of up to 1000
			// characters. It joins the first column of every row with no separator, in reader
			// order. DBNull values, which become empty text, and whitespace-only values are
			// skipped; other values are appended untrimmed, so rows "A", " ", "B " give "AB ".
			System.Text.StringBuilder token = new System.Text.StringBuilder();
			try
			{
				DataParameterCollection pcol	= new DataParameterCollection();
				pcol.Add(new InputDataParameter(FN_fxfn_Token_Query_get.pRefValue, refValue, DbType.String, 1000));

				using (DataConnector connector = DbUtil.ExecuteReader(sql, pcol, _ConnStr))
				{
					while (connector.DataReader.Read())
					{
						if (!string.IsNullOrWhiteSpace(connector.DataReader.GetValue(0).ToString().Trim()))
						{
							token.Append(connector.DataReader.GetValue(0).ToString());
						}
					}
				}
			}
			catch(System.Exception e)
			{
				throw e;
			}
			return token.ToString();
		}

		public List<KeyValuePair<string,string>> GetTokenList(string delimiter, IDictionary tokenSetValues)
		{
			List<KeyValuePair<string,string>> tokenList	= new List<KeyValuePair<string,string>>();

			try
			{
				DataParameterCollection pcol				= new DataParameterCollection();
				using (DataConnector connector = DbUtil.ExecuteReader(Sql_Data_Retrieval.Sql_Get_TokenList, pcol, _ConnStr))
				{
					while (connector.DataReader.Read())
					{
						// Each token ID is trimmed and resolved while this reader is still open.
						// Every row therefore runs up to two more queries through GetTokenValue,
						// so N tokens cost up to 2N + 1 queries. The same delimiter and
						// tokenSetValues are used for every token, and pairs keep the order of the
						// token list query.
						string key		= connector.DataReader["xTokenID"].ToString().Trim();
						string val		= GetTokenValue(key, delimiter, tokenSetValues);
						KeyValuePair<string,string> pair	= new KeyValuePair<string, string>(key, val);
						tokenList.Add(pair);
					}
				}
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.FunctionQuery, ErrorLevel.Error);
				throw e;
			}
			return tokenList;
		}

        public DataTable GetMessageContent(long xsactID)
        {
            DataTable msgDt = new DataTable();
            try
            {
                DataParameterCollection pcol = new DataParameterCollection();
                pcol.Add(new InputDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
                // Content rows for one transaction are returned as a DataTable, and failures are
                // logged under OBRecipient.
                msgDt = DbUtil.RetrieveDt(Sql_Message.Sql_Get_Xsact_Msg_Content, pcol, _ConnStr);
            }
            catch (System.Exception e)
            {
                LoggerManager.LogError(_ConnStr, e, ErrorGroup.OBRecipient, ErrorLevel.Error);
                throw e;
            }
            return msgDt;
        }

		public string GetApprovalReqList(long messageID)
		{
			string approvalReqLst			= string.Empty;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(FN_fxfn_ApprovalReqList_get.pMessageID, messageID, DbType.Int64));
				// This lookup goes through DbUtil.ExecuteFunction rather than ExecuteSP. Its
				// string result is declared with size 1000 and trimmed after it is read back from
				// pcol.
				pcol.Add(new ReturnValueDataParameter(FN_fxfn_ApprovalReqList_get.pReturnVal, null, DbType.String, 1000));
				DbUtil.ExecuteFunction(FN_fxfn_ApprovalReqList_get.FN_Name, pcol, _ConnStr);
				approvalReqLst				= pcol[FN_fxfn_ApprovalReqList_get.pReturnVal].Value.ToString().Trim();
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgApproval, ErrorLevel.Error);
				throw e;
			}
			return approvalReqLst;
		}

		public int IsNotifySuccess(long xsactID)
		{
			int results		= 0;
			try
			{
				DataParameterCollection pcol = new DataParameterCollection();
				pcol.Add(new InputDataParameter(FN_fxfn_Notify_IsSuccess.pMsgTransactID, xsactID, DbType.Int64));
				// The return value is declared as a string and then converted with
				// Convert.ToInt32, so it must come back as an integer or integer text such as "1".
				// Non-numeric text throws FormatException, which is logged and rethrown.
				pcol.Add(new ReturnValueDataParameter(FN_fxfn_Notify_IsSuccess.pReturnVal, null, DbType.String, 1000));
				DbUtil.ExecuteFunction(FN_fxfn_Notify_IsSuccess.FN_Name, pcol, _ConnStr);
				results			= Convert.ToInt32(pcol[FN_fxfn_Notify_IsSuccess.pReturnVal].Value);
			}
			catch(System.Exception e)
			{
				LoggerManager.LogError(_ConnStr, e, ErrorGroup.MsgApproval, ErrorLevel.Error);
				throw e;
			}
			return results;
		}
		#endregion
	}
}
