/*
 * Adapts a plugin's VirtualFileSystem to the IRenraDexProvider interface the host calls. The host
 * must call SetRenraDexHost first, because it builds the settings object and the file system.
 * Until then Name, ID, Image and GetSharedMedia throw NullReferenceException. GetSharedMedia looks
 * an id up in the file system and reloads a dynamic folder through the LoadDynamicVirtualFolder
 * hook once its interval has passed. It then returns one page of the folder's children. Resolve
 * maps a file to a playback URL through the typed CreatePlaybackDescriptor hooks, which subclasses
 * override.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

using WelsaRio.Plugin;
using WelsaRio.Util;
using SharedMediaFileInfo = WelsaRio.Plugin.SharedMediaFileInfo;
using IRenraDexHost = WelsaRio.Plugin.IRenraDexHost;
using IRenraDexProvider = WelsaRio.Plugin.IRenraDexProvider;

namespace WelsaRio.RenraDex.Plugin
{
    public abstract class PluginProvider : Plugin, IRenraDexProvider
    {
        private PluginSettings settings;
        private VirtualFileSystem virtualFileSystem;

        public PluginProvider() : base()
        {
        }

        public PluginSettings Settings
        {
            get { return settings;}
        }

        public VirtualFileSystem VFS
        {
            get { return virtualFileSystem; }
        }

        /// <summary>
        /// Returns one page of a folder's items, and a requestCount of 0 means "to the end". For 10
        /// items, startIndex 8 and requestCount 5, the page is Math.Min(5, 10 - 8) = 2 items. A
        /// startIndex of 10 passes the check and yields an empty range, and a startIndex of 11
        /// returns a new empty list.
        /// </summary>
        private static List<AbstractSharedMediaInfo> getRange(List<AbstractSharedMediaInfo> list, int startIndex, int requestCount)
        {
            if (requestCount == 0)
                requestCount = int.MaxValue;

            if (startIndex > list.Count)
                return new List<AbstractSharedMediaInfo>(0);

            return list.GetRange(startIndex, Math.Min(requestCount, list.Count - startIndex));
        }

        internal virtual Payload GetSharedMedia(string id, bool includeChildren, int startIndex, int requestCount)
        {
            // Locking on the provider makes concurrent GetSharedMedia calls run one at a time. A
            // reload in one call therefore cannot change a folder's items while another call is
            // copying a page from them.
            lock(this)
            {
                AbstractSharedMediaInfo info = virtualFileSystem[id];

                if (info == null)
                {
                    // An unknown id gives a placeholder payload rather than an exception: id and
                    // owner "-1", title "[Unknown]", and no children.
                    return new Payload("-1", "-1", "[Unknown]", 0, new List<AbstractSharedMediaInfo>(0));
                }

                if (info is SharedMediaFileInfo)
                    return new Payload(id, info.OwnerId, info.Title, info as SharedMediaFileInfo);

                VirtualFolder vf = (VirtualFolder)info;

                // Reloading only on the request for the first page means later pages of a listing
                // read the same list that page 0 came from. The first request always reloads,
                // because LastLoad starts at DateTime.MinValue.
                if (vf.Dynamic && startIndex == 0)
                {
                    if ((DateTime.Now - vf.LastLoad).TotalSeconds >= vf.ReloadInterval)
                    {
                        // An exception from the loader is discarded. LastLoad is still stamped
                        // below, so a failed load is tried again only after another full
                        // ReloadInterval.
                        try
                        {
                            LoadDynamicVirtualFolder(vf);
                        }
                        catch{}
					
                        vf.LastLoad = DateTime.Now;

                        // Entries that the loader left in the folder's LostAndFound without
                        // recreating them are removed for good here, along with their descendants.
                        virtualFileSystem.DeleteFolderLostAndFound(vf);
                    }                
                }

                // The payload count is the folder's full item count, not the size of the page.
                // Without includeChildren, only that count is sent.
                if (includeChildren)
                    return new Payload(id, vf.OwnerId, vf.Title, vf.Items.Count, getRange(vf.Items, startIndex, requestCount));

                return new Payload(id, vf.OwnerId, vf.Title, vf.Items.Count, new List<AbstractSharedMediaInfo>(0));
            }
        }

        /// <summary>
        /// Called under the provider lock when a dynamic folder is due for a reload. The default
        /// does nothing, so the folder keeps its items.
        /// </summary>
        protected virtual void LoadDynamicVirtualFolder(VirtualFolder vf)
        {
	
        }

        /// <summary>
        /// These typed hooks sit behind Resolve. Each default returns null, so Resolve returns null
        /// until a subclass overrides the hook for its media type.
        /// </summary>
        protected virtual PlaybackDescriptor CreatePlaybackDescriptor(VirtualAudioFile vaf)
        {
            return null;
        }

        protected virtual PlaybackDescriptor CreatePlaybackDescriptor(VirtualImageFile vif)
        {
            return null;
        }

        protected virtual PlaybackDescriptor CreatePlaybackDescriptor(VirtualVideoFile vvf)
        {
            return null;
        }
    
        /// <summary>
        /// Checks for video first, then audio, then image. Any other SharedMediaFileInfo throws
        /// ArgumentException.
        /// </summary>
        internal virtual PlaybackDescriptor CreatePlaybackDescriptor(SharedMediaFileInfo fileInfo)
        {
            if (fileInfo is VirtualVideoFile)
                return CreatePlaybackDescriptor((VirtualVideoFile)fileInfo);
            else if (fileInfo is VirtualAudioFile)
                return CreatePlaybackDescriptor((VirtualAudioFile)fileInfo);
            else if (fileInfo is VirtualImageFile)
                return CreatePlaybackDescriptor((VirtualImageFile)fileInfo);
            else
                throw new ArgumentException("Argument 'fileInfo' couldn't be mapped to a Virtual type.");
        }

        private ProviderAttribute MyProviderAttribute
        {
            // Reads the ProviderAttribute from the concrete type or its base types. A provider
            // class without one throws IndexOutOfRangeException at the [0] index.
            get{ return (ProviderAttribute) GetType().GetCustomAttributes(typeof(ProviderAttribute), true)[0]; }
        }

        internal string DirectorTypeName
        {
            get{ return MyProviderAttribute.DirectorType.FullName; }
        }

        /// <summary>
        /// Settings and VFS are assigned before the base Initialize runs, so both are set by the
        /// time it does. The root folder takes the plugin ID as its id, and that id also prefixes
        /// every id the file system creates.
        /// </summary>
        internal virtual void Initialize(PluginSettings settings)
        {
            this.settings = settings;
            virtualFileSystem = new VirtualFileSystem(settings.Info.ID, settings.Info.Name);
            
            Initialize(settings.Info);
        }

        #region IRenraDexProvider

        string IRenraDexProvider.Name
        {
            get { return settings.Info.Name; }
        }

        string IRenraDexProvider.ID
        {
            get { return settings.Info.ID; }
        }

        Image IRenraDexProvider.Image
        {
            get { return settings.Info.Image.Image; }
        }

        /// <summary>
        /// Starts the plugin: creates the settings type named by the ProviderAttribute, gives it the
        /// PluginInfo of this provider's assembly and makes the file system.
        /// </summary>
        void IRenraDexProvider.SetRenraDexHost(IRenraDexHost host)
        {
            // The settings type needs a public parameterless constructor for
            // Activator.CreateInstance. It must also derive from PluginSettings, or the cast below
            // throws InvalidCastException.
            Type settingsType = ProviderAttribute.Create(GetType()).SettingsType;
            SettingsAttribute settingsAttribute = SettingsAttribute.Create(settingsType);
            PluginSettings pluginSettings = (PluginSettings)Activator.CreateInstance(settingsType);
            Assembly assembly = GetType().Assembly;
            pluginSettings.Info = new PluginInfo(new ProviderHost(host), assembly.Location, assembly, settingsAttribute);
            Initialize(pluginSettings);
        }

        /// <summary>
        /// A null or empty id asks for the root.
        /// </summary>
        Payload IRenraDexProvider.GetSharedMedia(string id, bool includeChildren, int startIndex, int requestCount)
        {
            return GetSharedMedia(string.IsNullOrEmpty(id) ? VFS.Root.Id : id, includeChildren, startIndex, requestCount);
        }

        /// <summary>
        /// The URL of the first item of the file's PlaybackDescriptor, or null where there is none.
        /// </summary>
        string IRenraDexProvider.Resolve(SharedMediaFileInfo fileInfo)
        {
            PlaybackDescriptor descriptor = CreatePlaybackDescriptor(fileInfo);
            if (descriptor == null || descriptor.Items.Count == 0)
                return null;

            return descriptor.Items[0].URL;
        }

        #endregion
    }
}
