/*
 * Declares the calls made for a fax agent. It covers registering the agent and its channels,
 * updating status and config, and fetching a channel config or job queue by agent id and module
 * string, plus a byte-in, byte-out image call.
 */
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Job;

namespace BRIRONIX.BP.IF.Fax
{
    public interface IFAManager
    {
        FaxChannel GetChannelConfig(int agentID, string module);
        string RegisterFA(FaxAgent agent, string licStatus, string evalInfo);
        void UpdateFAConfig(int agentID, string configPath, string servicePath);
        void RegisterChannels(int agentID, string module, int channels);
        void UpdateChannel(FaxAgent agent, FaxChannel channel, bool isStarted);
        void UpdateFAStatus(FaxAgent agent, bool isStarted);
        void InvokeFA(int agentID, string licStatus, string evalInfo, string plk, string bc);
        string InvokeChannel(int agentID);
        FaxJobQ GetFaxQueue(int agentID, string module);        
        byte[] GetFaxImage(byte[] input);
    }
}
