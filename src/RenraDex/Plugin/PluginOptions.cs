using System;
using System.ComponentModel;

namespace WelsaRio.RenraDex.Plugin
{
    /// <summary>
    /// Stores the username and password for remote content.
    /// </summary>
    public class PluginOptions : MarshalByRefObject
    {
        /// <inheritdoc />
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Gets or sets the last username used by the user for this plugin.
        /// </summary>
        /// <value>Saved username.</value>
        [Browsable(false)]
        public virtual string Username
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
            }
        }

        /// <summary>
        /// Gets or sets the last password used by the user for this plugin.
        /// </summary>
        /// <value>Saved password.</value>
        [Browsable(false)]
        public virtual string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        private string username;
        private string password;
    }
}
