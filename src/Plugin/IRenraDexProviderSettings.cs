using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace WelsaRio.Plugin
{
    /// <summary>
    /// This allows us to pass a control into the plugin to edit any X of the options that each plugin could have.  
    /// This makes it so that the host process does not need to know anything about how to render the options at all.
    /// 
    /// Please note these methods will be called by threads that are not the user interface thread so please
    /// treat all method calls as asynchronous operations.
    /// </summary>
    public interface IRenraDexProviderSettings
    {
        /// <summary>
        /// The image that the settings dialog uses for the link icon.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// The link to the plugin's web site.  This link should of course have a logo built into it.
        /// </summary>
        string Link { get; }

        /// <summary>
        /// The friendly name of the plugin.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// An internal name for the plugin.
        /// </summary>
        string ID { get; }
        
        /// <summary>
        /// A reasonably concise description of this provider.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Does this require login?
        /// </summary>
        bool RequiresLogin { get; }

        /// <summary>
        /// Test the login by returning true or false.  
        /// </summary>
        /// <param name="username">The username or email address used for the account.</param>
        /// <param name="password">The password.</param>
        /// <returns>True if the login test was successful or false if otherwise.</returns>
        bool TestLogin(string username, string password);
            
        /// <summary>
        /// Checks to see if there is a new version of the plugin available.
        /// </summary>
        string CheckForUpdate();

        /// <summary>
        /// Does this provider have options that needs to be set by the host application?
        /// </summary>
        bool HasOptions { get; }

        /// <summary>
        /// Gets the user interface control that shows the user interface to configure settings.
        /// </summary>
        /// <param name="options">A hash-table like store of option values which can come either as an empty, null, or pre-populated object.</param>
        /// <returns>An instance of the user interface for configuring settings.</returns>
        Control ConfigureOptions(NameValueCollection options, EventHandler changeHandler);
    }
}
