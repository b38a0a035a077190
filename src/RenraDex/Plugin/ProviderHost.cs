using System;
using System.Collections.Specialized;

using WelsaRio.Plugin;

namespace WelsaRio.RenraDex.Plugin
{
    /// <summary>
    /// The PluginHost a provider hands to its PluginInfo, over the host that started it.
    /// </summary>
    internal class ProviderHost : PluginHost
    {
        private IRenraDexHost host;
        private ServiceCollection services = new ServiceCollection();

        internal ProviderHost(IRenraDexHost host)
        {
            this.host = host;
            services.Add(typeof(RegistryService), new RegistryService());
        }

        /// <summary>
        /// The host application's options are its Properties.
        /// </summary>
        public override NameValueCollection Options
        {
            get { return host.Properties; }
        }

        public override void Log(string message)
        {
            host.LogMessage(message);
        }

        /// <summary>
        /// The Quality that the host's "Quality" property names; Max where it names none.
        /// </summary>
        public override Quality Quality
        {
            get
            {
                string name = host.Properties["Quality"];
                if (name == null || !Enum.IsDefined(typeof(Quality), name))
                    return Quality.Max;

                return (Quality)Enum.Parse(typeof(Quality), name);
            }
        }

        public override ServiceCollection Services
        {
            get { return services; }
        }
    }
}
