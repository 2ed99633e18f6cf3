/*
 * Declares operations for fax agents, their channels, channel groups and licence assignment.
 * Agents and channel groups get int IDs on creation, and later calls refer to them by those IDs.
 */
using System.Collections.Generic;

using BRIRONIX.Entity.Fax;

namespace BRIRONIX.BL.IF.Fax {
    /// <summary>
    /// This interface contains all function signatures for the operations of fax agent component.
    /// </summary>
    public interface IFaxAgentBL {
        #region FaxAgent
        int CreateAgent(FaxAgent obj);
        void UpdateAgentIntv(FaxAgent obj, bool isStarted);
        void UpdateAgentNorm(FaxAgent obj);
        void UpdateAgentConfig(FaxAgent obj);
        void DeleteAgent(int agentID);
        /// <summary>
        /// Checks one agent against a licensed port count passed in by the caller.
        /// </summary>
        void LicenseCheck(int agentID, int licPortCount);
        #endregion //FaxAgent

        #region FaxChannel
        /// <summary>
        /// Channels are created from an agent ID, a module number string and a port count, not from
        /// a FaxChannel object.
        /// </summary>
        void CreateChannel(int agentID, string moduleNo, int portCount);
        void UpdateChannelIntv(FaxChannel obj);
        void UpdateChannelConfig(FaxChannel obj, bool isUpdateAll);
        /// <summary>
        /// Takes the same isUpdateAll flag as UpdateChannelConfig.
        /// </summary>
        void UpdateChannelPermission(FaxChannel obj, bool isUpdateAll);
        void UpdateDialRule(DialingRule obj);
        #endregion //FaxChannel

        #region FaxChannelGroup
        /// <summary>
        /// The group ID comes before the channel ID, and both are int.
        /// </summary>
        void AssignChannelGroup(int channelGrpID, int channelID);
        int CreateChannelGroup(FaxChannelGroup obj);
        void UpdateChannelGroup(FaxChannelGroup obj);
        void DeleteChannelGroup(int channelGrpID);
        /// <summary>
        /// Ties a message ID and sequence number to an agent together with a preset type and value.
        /// </summary>
        void CreatePresetAgent(long msgID, int seq, int agentID, int presetType, int presetValue);
        void AssignLicChannelList(List<LicChannel> licChannelList);
        /// <summary>
        /// Links one agent to a list of secondary agent IDs.
        /// </summary>
        void CreateAgentGroup(int agentID, List<int> secAgentList);
        #endregion //FaxChannelGroup
    }
}
