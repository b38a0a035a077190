using System;

namespace WelsaRio.RenraDex.Plugin
{
    /// <summary>
    /// Associates a director plugin type with a settings type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class DirectorAttribute : Attribute
    {
        private Type settingsType;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectorAttribute"/> class with the
        /// specified settings type.
        /// </summary>
        /// <param name="settingsType">The settings type.</param>
        public DirectorAttribute(Type settingsType)
        {
            this.settingsType = settingsType;
        }

        /// <summary>
        /// Gets the settings type that this attribute is associated with.
        /// </summary>
        /// <value>The settings type.</value>
        public Type SettingsType
        {
            get { return settingsType; }
        }

        /// <summary>
        /// Looks up the DirectorAttribute declared on the type, including any inherited through the
        /// base chain. The type must carry the attribute: with none, indexing the empty array
        /// throws IndexOutOfRangeException.
        /// </summary>
        internal static DirectorAttribute Create(Type providerType)
        {
            // Passing true asks for inherited attributes, but Inherited = false on the usage means
            // a base class's attribute is still not returned for a subclass.
            object[] attributes = providerType.GetCustomAttributes(typeof(DirectorAttribute), true);
            return (DirectorAttribute)attributes[0];
        }
    }

    /// <summary>
    /// Associates a provider plugin type with a settings type and optionally a director type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ProviderAttribute : Attribute
    {
        private Type settingsType;
        /// <summary>
        /// Stays null when the single-argument constructor is used, so callers must handle a
        /// provider with no director type.
        /// </summary>
        private Type directorType;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProviderAttribute"/> class with the
        /// specified settings type.
        /// </summary>
        /// <param name="settingsType">The settings type.</param>
        public ProviderAttribute(Type settingsType)
            : this(settingsType, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProviderAttribute"/> class with the specified
        /// settings and director types.
        /// </summary>
        /// <param name="settingsType">The settings type.</param>
        /// <param name="directorType">The director type.</param>
        public ProviderAttribute(Type settingsType, Type directorType)
        {
            this.settingsType = settingsType;
            this.directorType = directorType;
        }

        /// <summary>
        /// Gets the settings type this attribute is associated with.
        /// </summary>
        public Type SettingsType
        {
            get { return settingsType; }
        }

        /// <summary>
        /// Gets the director type this attribute is associated with.
        /// </summary>
        public Type DirectorType
        {
            get { return directorType; }
        }

        /// <summary>
        /// Looks up the ProviderAttribute on a provider type. The type must carry the attribute, or
        /// indexing the empty result throws IndexOutOfRangeException.
        /// </summary>
        internal static ProviderAttribute Create(Type providerType)
        {
            object[] attributes = providerType.GetCustomAttributes(typeof(ProviderAttribute), true);
            // AllowMultiple = false guarantees at most one match, so the first element is the only
            // one.
            return (ProviderAttribute)attributes[0];
        }
    }

    /// <summary>
    /// Declares a plugin associated with a settings class and supplies plugin descriptive information.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class SettingsAttribute : Attribute
    {
        /// <summary>
        /// The name of the plugin.
        /// </summary>
        public string Name;

        /// <summary>
        /// The ID of the plugin.
        /// </summary>
        public string ID;

        /// <summary>
        /// The description of the plugin.
        /// </summary>
        public string Description;

        /// <summary>
        /// A link related to the plugin.
        /// </summary>
        public string Link;

        /// <summary>
        /// The resource name of an embedded image for the plugin.
        /// </summary>
        public string Image;

        /// <summary>
        /// <b>true</b> if the plugin can be logged into like a website; otherwise, <b>false</b>.
        /// </summary>
        public bool Login;

        /// <summary>
        /// The type of the plugin's options.
        /// </summary>
        public Type OptionsType;

        /// <summary>
        /// <b>true</b> if the plugin is legacy; otherwise, <b>false</b>.
        /// </summary>
        public bool Legacy;

        /// <summary>
        /// Builds the ID used when only a name is given. Example: "My Video-Site Plugin" becomes
        /// "my_video_site_plugin", then is cut to its first 15 characters, "my_video_site_p". A
        /// null name throws NullReferenceException.
        /// </summary>
        internal static string GetDefaultID(string name)
        {
            string defaultID = name.ToLowerInvariant().Replace(' ', '_').Replace('-', '_');
            // Only longer IDs are trimmed; shorter ones are kept as they are, and an empty name
            // gives an empty ID.
            if (defaultID.Length > 15)
            {
                // Remove(15) drops everything from index 15 on, leaving exactly 15 characters.
                defaultID = defaultID.Remove(15);
            }
            return defaultID;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsAttribute"/> class with the specified name.
        /// </summary>
        /// <param name="name">The name of the plugin.</param>
        public SettingsAttribute(string name)
            : this(name, GetDefaultID(name))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsAttribute"/> class with the specified name and ID.
        /// </summary>
        /// <param name="name">The name of the plugin.</param>
        /// <param name="id">The ID of the plugin.</param>
        public SettingsAttribute(string name, string id)
            : this(name, id, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsAttribute"/> class with the specified
        /// name, ID, and description.
        /// </summary>
        /// <param name="name">The name of the plugin.</param>
        /// <param name="id">The ID of the plugin.</param>
        /// <param name="description">The description of the plugin.</param>
        public SettingsAttribute(string name, string id, string description)
            : this(name, id, description, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsAttribute"/> class with the specified
        /// name, ID, description, and image.
        /// </summary>
        /// <param name="name">The name of the plugin.</param>
        /// <param name="id">The ID of the plugin.</param>
        /// <param name="description">The description of the plugin.</param>
        /// <param name="image">The resource name of an image embedded in the plugin assembly.</param>
        public SettingsAttribute(string name, string id, string description, string image)
            : this(name, id, description, image, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsAttribute"/> class with the specified
        /// name, ID, description, image, and link.
        /// </summary>
        /// <param name="name">The name of the plugin.</param>
        /// <param name="id">The ID of the plugin.</param>
        /// <param name="description">The description of the plugin.</param>
        /// <param name="image">The resource name of an image embedded in the plugin assembly.</param>
        /// <param name="link">A link related to the plugin.</param>
        public SettingsAttribute(string name, string id, string description, string image, string link)
            : this(name, id, description, image, link, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsAttribute"/> class with the specified
        /// name, ID, description, image, link, and login status.
        /// </summary>
        /// <param name="name">The name of the plugin.</param>
        /// <param name="id">The ID of the plugin.</param>
        /// <param name="description">The description of the plugin.</param>
        /// <param name="image">The resource name of an image embedded in the plugin assembly.</param>
        /// <param name="link">A link related to the plugin.</param>
        /// <param name="login"><b>true</b> if the plugin can be logged into like a website; otherwise, <b>false</b>.</param>
        public SettingsAttribute(string name, string id, string description, string image, string link, bool login)
            : this(name, id, description, image, link, login, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsAttribute"/> class with the specified
        /// name, ID, description, image, link, login status, and options type.
        /// </summary>
        /// <param name="name">The name of the plugin.</param>
        /// <param name="id">The ID of the plugin.</param>
        /// <param name="description">The description of the plugin.</param>
        /// <param name="image">The resource name of an image embedded in the plugin assembly.</param>
        /// <param name="link">A link related to the plugin.</param>
        /// <param name="login"><b>true</b> if the plugin can be logged into like a website; otherwise, <b>false</b>.</param>
        /// <param name="optionsType">The type of the plugin's options.</param>
        public SettingsAttribute(string name, string id, string description, string image, string link, bool login, Type optionsType)
        {
            // Legacy is not assigned here, so it keeps its default of false for every constructor
            // in this chain.
            this.Name = name;
            this.ID = id;
            this.Description = description;
            this.Image = image;
            this.Link = link;
            this.Login = login;
            this.OptionsType = optionsType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsAttribute"/> class with the specified
        /// name, ID, description, image, link, login status, options type, and legacy status.
        /// </summary>
        /// <param name="name">The name of the plugin.</param>
        /// <param name="id">The ID of the plugin.</param>
        /// <param name="description">The description of the plugin.</param>
        /// <param name="image">The resource name of an image embedded in the plugin assembly.</param>
        /// <param name="link">A link related to the plugin.</param>
        /// <param name="login"><b>true</b> if the plugin can be logged into like a website; otherwise, <b>false</b>.</param>
        /// <param name="optionsType">The type of the plugin's options.</param>
        /// <param name="legacy"><b>true</b> if the plugin is legacy; otherwise <b>false</b>.</param>
        public SettingsAttribute(string name, string id, string description, string image, string link, bool login, Type optionsType, bool legacy)
        {
            this.Name = name;
            this.ID = id;
            this.Description = description;
            this.Image = image;
            this.Link = link;
            this.Login = login;
            this.OptionsType = optionsType;
            this.Legacy = legacy;
        }

        /// <summary>
        /// Copy constructor used by PluginInfo so each PluginInfo holds its own attribute instance.
        /// Field changes on the copy do not reach the attribute returned by reflection. OptionsType
        /// is a shared Type reference.
        /// </summary>
        internal SettingsAttribute(SettingsAttribute settingsAttribute)
        {
            Name = settingsAttribute.Name;
            ID = settingsAttribute.ID;
            Description = settingsAttribute.Description;
            Image = settingsAttribute.Image;
            Link = settingsAttribute.Link;
            Login = settingsAttribute.Login;
            OptionsType = settingsAttribute.OptionsType;
            Legacy = settingsAttribute.Legacy;
        }

        /// <summary>
        /// Needs a settings type that carries SettingsAttribute; with none, indexing the empty
        /// array throws IndexOutOfRangeException.
        /// </summary>
        internal static SettingsAttribute Create(Type settingsType)
        {
            object[] attributes = settingsType.GetCustomAttributes(typeof(SettingsAttribute), true);
            return (SettingsAttribute)attributes[0];
        }
    }
}
