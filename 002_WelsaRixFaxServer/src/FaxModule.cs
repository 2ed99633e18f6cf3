using System;
using System.Collections.Generic;

namespace WelsaRix.FaxServer
{
    /// <summary>
    /// One module of the fax board, with the channel wrappers the server assigns to it.
    /// </summary>
    public class FaxModule
    {
        private int module = -1;
        private int channels;

        /// <summary>
        /// channels of this module, filled by the server in driver order
        /// </summary>
        public List<FaxChannel> FaxChannels = new List<FaxChannel>();

        public FaxModule(FaxDriver faxDriver, int module)
        {
            this.module = module;
            channels = faxDriver.GetModuleChannelCount(module);
        }

        /// <summary>
        /// number of channels the driver reports for this module
        /// </summary>
        public int Channels
        {
            get
            {
                return channels;
            }
        }

        public override string ToString()
        {
            return module.ToString();
        }
    }
}
