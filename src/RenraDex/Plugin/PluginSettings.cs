using System;

namespace WelsaRio.RenraDex.Plugin
{
    /// <summary>
    /// Base for the settings class of a plugin, which carries its SettingsAttribute.
    /// </summary>
    public abstract class PluginSettings
    {
        private PluginInfo info;

        /// <summary>
        /// Gets the information of the plugin these settings belong to.
        /// </summary>
        public PluginInfo Info
        {
            get { return info; }
            internal set { info = value; }
        }
    }
}
