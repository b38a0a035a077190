using System;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;

namespace WelsaRio.RenraDex.Plugin
{
    /// <summary>
    /// Indexes registry data for plugins.
    /// </summary>
    public class PluginInfo : MarshalByRefObject
    {
        /// <summary>
        /// Reads the version and embedded image from the assembly. Options are loaded last because
        /// LoadOptions reads through host and this plugin's identity, which must already be set.
        /// </summary>
        internal PluginInfo(PluginHost host, string module, Assembly assembly, SettingsAttribute settingsAttribute)
        {
            this.host = host;
            this.module = module;
            this.settingsAttribute = settingsAttribute;
            version = assembly.GetName().Version.ToString();
            image = new PluginImage(assembly, settingsAttribute.Name, settingsAttribute.Image);
            options = LoadOptions();
        }

        internal PluginInfo(PluginHost host, string module, string version, SettingsAttribute settingsAttribute, PluginImage image)
        {
            this.host = host;
            this.module = module;
            this.settingsAttribute = settingsAttribute;
            this.version = version;
            this.image = image;
            options = LoadOptions();
        }

        /// <summary>
        /// The attribute is copied, while image and options are shared references with the source.
        /// A later StoreOptions or option change on one is seen by the other.
        /// </summary>
        internal PluginInfo(PluginInfo info)
        {
            host = info.host;
            module = info.module;
            settingsAttribute = new SettingsAttribute(info.settingsAttribute);
            version = info.version;
            image = info.image;
            options = info.options;
        }

        #region Plugin Interface

        /// <summary>
        /// Gets the unique name of this plugin.
        /// </summary>
        /// <value>The name of this plugin.</value>
        public string Name
        {
            get
            {
                return settingsAttribute.Name;
            }
        }

        /// <summary>
        /// Gets the unique ID of this plugin.
        /// </summary>
        /// <value>The ID of this plugin.</value>
        public string ID
        {
            get
            {
                return settingsAttribute.ID;
            }
        }

        /// <summary>
        /// Gets the unique description of this plugin.
        /// </summary>
        /// <value>The description of this plugin.</value>
        public string Description
        {
            get
            {
                return settingsAttribute.Description;
            }
        }

        /// <summary>
        /// Gets a link related to this plugin.
        /// </summary>
        /// <value>A link related to this plugin.</value>
        public string Link
        {
            get
            {
                return settingsAttribute.Link;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this is a website plugin.
        /// </summary>
        /// <value><b>true</b> if this plugin can log in like a website; otherwise, <b>false</b>.</value>
        public bool Login
        {
            get
            {
                return settingsAttribute.Login;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this is a legacy plugin.
        /// </summary>
        /// <value><b>true</b> if this plugin is legacy; otherwise, <b>false</b>.</value>
        public bool Legacy
        {
            get
            {
                return settingsAttribute.Legacy;
            }
        }

        /// <summary>
        /// Gets an image for this plugin.
        /// </summary>
        /// <value>An image for this plugin.</value>
        public PluginImage Image
        {
            get
            {
                return image;
            }
        }

        /// <summary>
        /// Gets the version of this plugin.
        /// </summary>
        /// <value>The version of this plugin.</value>
        public string Version
        {
            get
            {
                return version;
            }
        }

        /// <summary>
        /// Gets or sets the options used by this plugin.
        /// </summary>
        /// <value>The options used by this plugin.</value>
        /// <remarks>These options are from the most recent request made by the user.</remarks>
        public PluginOptions Options
        {
            get
            {
                return options;
            }
            internal set
            {
                options = value;
            }
        }

        #endregion

        /// <inheritdoc />
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService()
        {
            return null;
        }

        internal string Module
        {
            get
            {
                return module;
            }
            set
            {
                module = value;
            }
        }

        internal PluginHost Host
        {
            get
            {
                return host;
            }
            set
            {
                host = value;
            }
        }

        protected internal Type OptionsType
        {
            get
            {
                return settingsAttribute.OptionsType;
            }
        }

        protected internal bool HasOptions
        {
            get
            {
                return settingsAttribute.OptionsType != null;
            }
        }

        protected internal SettingsAttribute Attribute
        {
            get { return settingsAttribute; }
        }

        /// <summary>
        /// Reading defaults to enabled when the registry service is missing or the value cannot be
        /// read or cast to int; only a stored 0 disables.
        /// </summary>
        internal virtual bool Enabled
        {
            get
            {
                try
                {
                    return ((int)Host.GetService<RegistryService>().Read(this, "enabled") != 0);
                }
                catch
                {
                    return true;
                }
            }

            // A write that fails is silently dropped, so a later read may still report the old
            // value.
            set
            {
                try
                {
                    Host.GetService<RegistryService>().Write(this, "enabled", value ? 1 : 0);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Falls back to a fresh instance of the options type when the XML is empty or cannot be
        /// deserialized. Returns null only if that instance cannot be created either.
        /// </summary>
        private PluginOptions optionsFromString(string options)
        {
            // Plugins that declare no OptionsType use the base PluginOptions.
            Type optionsType = OptionsType ?? typeof(PluginOptions);
            if (!string.IsNullOrEmpty(options))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(optionsType);
                    using (StringReader reader = new StringReader(options))
                    {
                        return (PluginOptions)serializer.Deserialize(reader);
                    }
                }
                catch
                {
                }
            }
            try
            {
                return (PluginOptions)Activator.CreateInstance(optionsType);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// The serializer is built for the declared options type, so the argument must be an
        /// instance that type can serialize.
        /// </summary>
        private string optionsToString(PluginOptions options)
        {
            Type optionsType = OptionsType ?? typeof(PluginOptions);
            XmlSerializer serializer = new XmlSerializer(optionsType);
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, options);
                writer.Flush();
                return writer.ToString();
            }
        }

        /// <summary>
        /// Any registry failure is treated as no stored config, which yields default options.
        /// </summary>
        internal virtual PluginOptions LoadOptions()
        {
            string config = null;
            try
            {
                config = Host.GetService<RegistryService>().Read(this, "config") as string;
            }
            catch
            {
            }
            return optionsFromString(config);
        }

        /// <summary>
        /// Serialization and registry errors are both swallowed; a failed store leaves the previous
        /// config in place.
        /// </summary>
        internal virtual void StoreOptions(PluginOptions options)
        {
            try
            {
                Host.GetService<RegistryService>().Write(this, "config", optionsToString(options));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Makes a deep copy through an XML round trip. Only members that XmlSerializer writes
        /// survive the copy.
        /// </summary>
        internal virtual PluginOptions CopyOptions(PluginOptions options)
        {
            return optionsFromString(optionsToString(options));
        }

        private SettingsAttribute settingsAttribute;
        private string version;
        private PluginImage image;
        private PluginOptions options;
        private string module;
        private PluginHost host;

    }
}
