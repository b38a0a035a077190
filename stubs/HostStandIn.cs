// A plain stand-in for the media server (the host), which is not rebuilt here: the host's side of
// IRenraDexHost, enough to start a plug-in and let its code run. It logs to the console, reports no
// bitrate limit and carries the properties it is given.
using System;
using System.Collections.Specialized;

using WelsaRio.Plugin;

namespace WelsaRio.Stubs
{
    public class HostStandIn : IRenraDexHost
    {
        private NameValueCollection properties;

        public HostStandIn(NameValueCollection properties)
        {
            this.properties = properties;
        }

        public void LogMessage(string message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Zero: no limit.
        /// </summary>
        public double MaximumAllowedBitrate
        {
            get { return 0; }
        }

        public NameValueCollection Properties
        {
            get { return properties; }
        }
    }
}
