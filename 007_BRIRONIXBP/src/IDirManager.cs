/*
 * Declares the business layer's directory and message operations. These cover user settings,
 * external address books, delegation profiles, contacts, documents, message-list actions and
 * action logging. Messages are passed as lists of Owner entries, while contacts, documents,
 * profiles and users are passed by numeric ID.
 */
using System.Collections.Generic;
using System.Data;

using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Uti;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Log;

namespace BRIRONIX.BP
{
	public interface IDirManager
	{
		void SaveUserConfigList(List<UserConfig> configList);

        /// <summary>
        /// Every implementation must assign the out parameter, so errorMsg holds a value whichever
        /// bool is returned.
        /// </summary>
        bool TestExtConnection(AddrBook addrBook, out string errorMsg);

        DataTable ReadExtSource(AddrBook addrBook, string userName, string filter);

		#region Delegation
		int SaveDelgProfile(DelgProfile profile);
		void DeleteDelgProfile(int profileID);
		void DeleteDelgProfileList(List<int> profileList);
		void AssignDelegateeList(int profileID, long delegatorID, List<long> assignList);
		void UnassignDelegatee(long assignID);
		#endregion

		#region AddrBook
		/// <summary>
		/// Contacts and groups are returned as long IDs, the same type the delete and move methods
		/// accept in their lists.
		/// </summary>
		long SaveContact(Contact contact, List<ContactAddress> addressList);
        ContactAddress SaveGenericContact(Contact contact, List<ContactAddress> addressList);
		long SaveContactGrp(Contact group, List<ContactAddress> contactList);

		void DeleteContactList(List<long> contactList);
		void MoveContactList(List<long> contactList, int addrBookID);
		DataTable ImportContact(ImportContact import);
	    #endregion

		#region DocStore
		void SaveDocument(Document doc);
		void DeleteDocList(List<long> docList);
		void MoveDocList(List<long> docList, int folderID);
		#endregion

		#region BL
		void DeleteMsgListPermanently(List<Owner> msgList);
		void DeleteMsgList(List<Owner> msgList);
		void ForwardMsgListToUser(List<Owner> msgList, List<long> userList);
		/// <summary>
		/// This is the only message action that returns data, a list of strings; the other actions
		/// return nothing.
		/// </summary>
		List<string> CancelMsgList(List<Owner> msgList);
		void PauseMsgList(List<Owner> msgList);
		void ResumeMsgList(List<Owner> msgList);
		void ResendMsgList(List<Owner> msgList);
		void RetryFailedMsgList(List<Owner> msgList);
        void AssignMsgList(List<Owner> msgList, List<long> userList);
        void RetryMsgFailedNotifyList(List<Owner> msgList);
        #endregion

        void LogAction(LogType logType, string sourceID, string secUserID);
	}
}
