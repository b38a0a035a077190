using System;
using System.Collections.Generic;

namespace WelsaRio.RenraDex.Plugin
{
    #region Item Classes

    /// <summary>
    /// Represents a basic media item with a URL and format.
    /// </summary>
    [Serializable]
    public class MediaItem
    {
        private string url;
        private MediaFormat mediaFormat;

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaItem"/> class with the specified URL and format.
        /// </summary>
        /// <param name="url">The URL of the media item.</param>
        /// <param name="mediaFormat">The media format of the item.</param>
        public MediaItem(string url, MediaFormat mediaFormat)
        {
            this.url = url;
            this.mediaFormat = mediaFormat;
        }

        /// <summary>
        /// Gets or sets the URL of the media item.
        /// </summary>
        /// <value>The URL of the media item.</value>
        public string URL
        {
            get { return this.url; }
            set { this.url = value; }
        }

        /// <summary>
        /// Gets or sets the format of the media item.
        /// </summary>
        /// <value>The format of the media item.</value>
        public MediaFormat Format
        {
            get { return this.mediaFormat; }
            set { this.mediaFormat = value; }
        }
    }

    /// <summary>
    /// Represents an ad media item.
    /// </summary>
    /// <remarks>AdItems describe properties of the ad itself. Use <see cref="AdCollection"/> to group ads together.</remarks>
    [Serializable]
    public class AdItem : MediaItem
    {
        /// <summary>
        /// Milliseconds from the start of the main content. The ad's end is TimeStamp plus the ad's
        /// own length.
        /// </summary>
        private long timeStamp;
        private int volume;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdItem"/> class with the specified URL,
        /// format, and timestamp.
        /// </summary>
        /// <param name="url">The URL of the ad.</param>
        /// <param name="mediaFormat">The media format of the ad.</param>
        /// <param name="timeStamp">The offset in milliseconds from the beginning of the main content.</param>
        public AdItem(string url, MediaFormat mediaFormat, long timeStamp)
            : this(url, mediaFormat, timeStamp, 256)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdItem"/> class with the specified URL,
        /// format, timestamp, and volume.
        /// </summary>
        /// <param name="url">The URL of the ad.</param>
        /// <param name="mediaFormat">The media format of the ad.</param>
        /// <param name="timeStamp">The offset in milliseconds from the beginning of the main content.</param>
        /// <param name="volume">The volume of the ad.</param>
        /// <remarks>The end of the AdItem, in milliseconds from the beginning of the main content,
        /// will be calculated thus: TimeStamp + length_of_ad.</remarks>
        public AdItem(string url, MediaFormat mediaFormat, long timeStamp, int volume)
            : base(url, mediaFormat)
        {
            this.timeStamp = timeStamp;
            this.volume = volume;
        }

        /// <summary>
        /// Gets or sets the offset in milliseconds from the beginning of the main content.
        /// </summary>
        /// <value>The offset in milliseconds from the beginning of the main content.</value>
        public long TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        /// <summary>
        /// Gets or sets the volume of the ad item.
        /// </summary>
        /// <value>The volume of the ad item.</value>
        public int Volume
        {
            get { return volume; }
            set { volume = value; }
        }
    }

    /// <summary>
    /// Represents a collection of ad items.
    /// </summary>
    [Serializable]
    public class AdCollection : List<AdItem>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdCollection"/> class.
        /// </summary>
        public AdCollection()
        {
        }
    }

    /// <summary>
    /// Represents a playback item that can hold ads.
    /// </summary>
    [Serializable]
    public class PlaybackItem : MediaItem
    {
        /// <summary>
        /// Created with the item and exposed only through a getter, so Ads is never null and
        /// callers add to it in place.
        /// </summary>
        private AdCollection adCollection = new AdCollection();

        /// <summary>
        /// Initializes a new instance of the <see cref="PlaybackItem"/> class with the specified
        /// URL and format.
        /// </summary>
        /// <param name="url">The URL of the media item.</param>
        /// <param name="mediaFormat">The format of the media item.</param>
        public PlaybackItem(string url, MediaFormat mediaFormat)
            : base(url, mediaFormat)
        {
        }

        /// <summary>
        /// Gets the ads for this playback item.
        /// </summary>
        /// <value>The ads for this playback item.</value>
        public AdCollection Ads
        {
            get { return adCollection; }
        }
    }

    /// <summary>
    /// Represents a collection of playback items.
    /// </summary>
    [Serializable]
    public class PlaybackCollection : List<PlaybackItem>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlaybackCollection"/> class.
        /// </summary>
        public PlaybackCollection()
        {
        }
    }

    /// <summary>
    /// Represents a collection of url to cache cookies from.
    /// </summary>
    [Serializable]
    public class CookieUrlCollection : List<string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CookieUrlCollection"/> class.
        /// </summary>
        public CookieUrlCollection()
        {
        }
    }

    /// <summary>
    /// Represents a collection of player options.
    /// </summary>
    [Serializable]
    public class OptionsCollection : Dictionary<string, string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OptionsCollection"/> class.
        /// </summary>
        public OptionsCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionsCollection"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected OptionsCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets or sets the value of the specified option.
        /// </summary>
        /// <value>The value of the specified option.</value>
        public new string this[string key]
        {
            // Unlike the base Dictionary indexer, a missing key returns null instead of throwing
            // KeyNotFoundException. A stored null and a missing key read the same.
            get
            {
                string value;
                // TryGetValue still throws ArgumentNullException for a null key.
                if (TryGetValue(key, out value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            // Adds the key or overwrites an existing value; it never throws on a duplicate key.
            set
            {
                base[key] = value;
            }
        }
    }

    /// <summary>
    /// Describes how to play a generated playback item with options to send to the player.
    /// </summary>
    /// <remarks>
    /// Use <see cref="PlaybackDescriptor"/> to:
    /// <list type="bullet">
    /// <item><description>Generate a single playback item</description></item>
    /// <item><description>Divide a feed into a playlist of playback items</description></item>
    /// </list>
    /// </remarks>
    [Serializable]
    public class PlaybackDescriptor
    {
        /// <summary>
        /// These collections are created eagerly and have no setters, so callers always fill the
        /// existing instances.
        /// </summary>
        private PlaybackCollection items = new PlaybackCollection();
        private OptionsCollection options = new OptionsCollection();
        private CookieUrlCollection cookieUrls = new CookieUrlCollection();
        /// <summary>
        /// Default 90 for audio and 30 for video. No unit is applied in this class; the player
        /// reads the raw number.
        /// </summary>
        private long audioAbortInterval = 90;
        private long videoAbortInterval = 30;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlaybackDescriptor"/> class.
        /// </summary>
        /// <remarks>See <see cref="Items"/>.</remarks>
        public PlaybackDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlaybackDescriptor"/> class with the
        /// specified URL and format.
        /// </summary>
        /// <param name="url">The URL of the playback item.</param>
        /// <param name="mediaFormat">The media format of the playback item.</param>
        /// <remarks>See <see cref="Items"/>.</remarks>
        public PlaybackDescriptor(string url, MediaFormat mediaFormat)
        {
            // This constructor starts the playlist with exactly one item; the parameterless
            // constructor leaves it empty.
            items.Add(new PlaybackItem(url, mediaFormat));
        }

        /// <summary>
        /// Gets the playback items associated with this <see cref="PlaybackDescriptor"/>.
        /// </summary>
        /// <value>The playback items.</value>
        public PlaybackCollection Items
        {
            get
            {
                return items;
            }
        }

        /// <summary>
        /// Gets or sets the audio abort interval when playing a playlist of audio items (RenraDex-specific).
        /// </summary>
        /// <value>Time to wait before skipping an audio track that fails to open.</value>
        /// <remarks>If you're not sure what value to set, use the default (90).</remarks>
        public long AudioAbortInterval
        {
            get
            {
                return audioAbortInterval;
            }
            set
            {
                audioAbortInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets the video abort interval when playing a playlist of video items (RenraDex-specific).
        /// </summary>
        /// <value>Time to wait before skipping a video track that fails to open.</value>
        /// <remarks>If you're not sure what value to set, use the default (30).</remarks>
        public long VideoAbortInterval
        {
            get
            {
                return videoAbortInterval;
            }
            set
            {
                videoAbortInterval = value;
            }
        }

        /// <summary>
        /// Gets the options for this <see cref="PlaybackDescriptor"/>.
        /// </summary>
        /// <value>The options for this <see cref="PlaybackDescriptor"/>.</value>
        public OptionsCollection Options
        {
            get
            {
                return options;
            }
        }

        /// <summary>
        /// Gets the urls to cache cookies from for this <see cref="PlaybackDescriptor"/>.
        /// </summary>
        /// <remarks>Cookies from these urls will be cached prior to starting playback, and available to the player</remarks>
        /// <value>The urls to cache cookies from for this <see cref="PlaybackDescriptor"/>.</value>
        public CookieUrlCollection CookieUrls
        {
            get
            {
                return cookieUrls;
            }
        }
    }

    #endregion

    #region Service Classes

    /// <summary>
    /// Represents a list of PluginHost services.
    /// </summary>
    [Serializable]
    public class ServiceCollection : Dictionary<Type, object>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceCollection"/> class.
        /// </summary>
        public ServiceCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceCollection"/> class that
        /// contains copies of the elements of the specified source list.
        /// </summary>
        /// <param name="services">The source list.</param>
        public ServiceCollection(ServiceCollection services)
            : base(services)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceCollection"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected ServiceCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Provides services for a <see cref="PluginControl"/>.
    /// </summary>
    /// <remarks>
    /// A <see cref="PluginHost"/> instance is available to a <see cref="PluginControl"/> instance via its <see cref="PluginControl.Host"/> property.
    /// Use the <see cref="GetService"/> method to get a service from the host.
    /// </remarks>
    public abstract class PluginHost : MarshalByRefObject
    {
        /// <summary>
        /// Gets the options passed in by the host application.
        /// </summary>
        /// <value>The options passed in by the host application.</value>
        public abstract System.Collections.Specialized.NameValueCollection Options
        {
            get;
        }

        /// <inheritdoc />
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService()
        {
            // A null lease keeps this remoted object alive with no expiry, so the host proxy stays
            // valid across AppDomains for as long as the plugin uses it.
            return null;
        }

        /// <summary>
        /// Writes a message to the RenraDex log file.
        /// </summary>
        /// <param name="message">The message to write.</param>
        public abstract void Log(string message);

        /// <summary>
        /// Gets the player quality used by the player MDI parent
        /// </summary>
        /// <value>The player quality used by the player MDI parent</value>
        public abstract Quality Quality
        {
            get;
        }

        /// <summary>
        /// Gets the collection of services available in this instance.
        /// </summary>
        /// <value>The collection of services available in this instance.</value>
        public abstract ServiceCollection Services
        {
            get;
        }

        /// <summary>
        /// Gets a service available in this instance.
        /// </summary>
        /// <typeparam name="T">Type of service to get.</typeparam>
        /// <returns>The service of type <b>T</b> registered in this instance.</returns>
        public T GetService<T>()
        {
            return (T)Services[typeof(T)];
        }
    }

    #endregion
}
