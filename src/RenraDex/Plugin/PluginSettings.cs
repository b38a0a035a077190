using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

using WelsaRio.Plugin;

namespace WelsaRio.RenraDex.Plugin
{
    /// <summary>
    /// Base for the settings class of a plugin, which carries its SettingsAttribute. It answers the
    /// host's settings screen from the plugin's PluginInfo.
    /// </summary>
    public abstract class PluginSettings : IRenraDexProviderSettings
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

        Image IRenraDexProviderSettings.Image
        {
            get { return info.Image.Image; }
        }

        string IRenraDexProviderSettings.Link
        {
            get { return info.Link; }
        }

        string IRenraDexProviderSettings.Name
        {
            get { return info.Name; }
        }

        string IRenraDexProviderSettings.ID
        {
            get { return info.ID; }
        }

        string IRenraDexProviderSettings.Description
        {
            get { return info.Description; }
        }

        bool IRenraDexProviderSettings.RequiresLogin
        {
            get { return info.Login; }
        }

        bool IRenraDexProviderSettings.HasOptions
        {
            get { return info.HasOptions; }
        }

        /// <summary>
        /// A login that passes CheckLogin is kept in a stored copy of the options.
        /// </summary>
        bool IRenraDexProviderSettings.TestLogin(string username, string password)
        {
            if (!CheckLogin(username, password))
                return false;

            PluginOptions options = info.CopyOptions(info.Options);
            options.Username = username;
            options.Password = password;
            info.StoreOptions(options);
            info.Options = options;
            return true;
        }

        /// <summary>
        /// The plugin's own check of a login; the base knows no site and refuses every login.
        /// </summary>
        protected virtual bool CheckLogin(string username, string password)
        {
            return false;
        }

        /// <summary>
        /// Returns null: the base knows of no newer version.
        /// </summary>
        public virtual string CheckForUpdate()
        {
            return null;
        }

        /// <summary>
        /// A PropertyGrid on a copy of the plugin's options; each change stores the copy, with the
        /// login that the plugin's options hold then, and makes it the plugin's options.
        /// </summary>
        Control IRenraDexProviderSettings.ConfigureOptions(NameValueCollection options, EventHandler changeHandler)
        {
            PluginOptions copy = info.CopyOptions(info.Options);
            PropertyGrid grid = new PropertyGrid();
            grid.SelectedObject = copy;
            grid.PropertyValueChanged += delegate
            {
                copy.Username = info.Options.Username;
                copy.Password = info.Options.Password;
                info.StoreOptions(copy);
                info.Options = copy;
                changeHandler(grid, EventArgs.Empty);
            };
            return grid;
        }
    }
}
