using System;

namespace WelsaRio.RenraDex.Plugin
{
    /// <summary>
    /// Base for plugins: keeps the plugin's PluginInfo and gives subclasses its PluginHost.
    /// </summary>
    public abstract class Plugin
    {
        private PluginInfo info;

        protected Plugin()
        {
        }

        /// <summary>
        /// Gets the host services (log, options, quality, registry) of this plugin.
        /// </summary>
        protected PluginHost Host
        {
            get { return info.Host; }
        }

        internal void Initialize(PluginInfo info)
        {
            this.info = info;
        }
    }
}
