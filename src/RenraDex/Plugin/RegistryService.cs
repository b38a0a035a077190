using System;
using Microsoft.Win32;

namespace WelsaRio.RenraDex.Plugin
{
    /// <summary>
    /// Keeps plugin values in the current user's registry, under a key of their own per plugin ID.
    /// </summary>
    public class RegistryService
    {
        private const string PluginsKey = @"Software\WelsaRio\RenraDex\Plugins\";

        /// <summary>
        /// Returns null where nothing is stored under the name.
        /// </summary>
        public object Read(PluginInfo info, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(PluginsKey + info.ID))
            {
                return key == null ? null : key.GetValue(name);
            }
        }

        public void Write(PluginInfo info, string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PluginsKey + info.ID))
            {
                key.SetValue(name, value);
            }
        }
    }
}
