/*
 * Keeps an in-memory tree of one provider's folders and media files, with a flat id index (nodes)
 * beside each folder's Items list and Keys map. Folders are keyed by title and files by SourceId.
 * Deleting an entry moves it into its parent's LostAndFound under the same key instead of dropping
 * it. A later Create call with the same key and type takes the old id back, so ids stay stable
 * when a dynamic folder is rebuilt, and DeleteFolderLostAndFound purges whatever was not
 * recreated. The public lookup, create and delete methods take the sync lock, and the lowercase
 * private helpers assume it is already held.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

using WelsaRio.Util;
using WelsaRio.Plugin;
using SharedMediaFileInfo = WelsaRio.Plugin.SharedMediaFileInfo;
using SharedMediaFolderInfo = WelsaRio.Plugin.SharedMediaFolderInfo;

namespace WelsaRio.RenraDex.Plugin
{
    /// <summary>
    /// Shared throw helpers for the setters that the Virtual* types refuse.
    /// </summary>
    internal static class VirtualExceptions
    {
        internal static void ThrowFileSourceIdChangesNotSupportedException()
        {
            throw new NotSupportedException("File source ids cannot change after creation!");
        }
    
        internal static void ThrowFolderTitleChangesNotSupportedException()
        {
            throw new NotSupportedException("Folder titles cannot change after creation!");
        }
    }
    
    [Serializable]
    internal class VirtualList : List<AbstractSharedMediaInfo>
    {
        internal VirtualList()
        {
        }

        internal VirtualList(VirtualList list) : base(list)
        {
        }
    }
    
    /// <summary>
    /// The protected constructor lets Dictionary's serialization-based deserialization rebuild the
    /// map, as it must for any derived Dictionary marked Serializable.
    /// </summary>
    [Serializable()]
    internal class VirtualNodes : Dictionary<string, AbstractSharedMediaInfo>
    {
        protected VirtualNodes(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    
        internal VirtualNodes()
        {
        }

        internal VirtualNodes(VirtualNodes nodes) : base(nodes)
        {
        }
    }
    
    public class VirtualFileSystem
    {
        private VirtualFolder rootFolder;
        private VirtualNodes nodes = new VirtualNodes();
        private object sync = new object();

        internal VirtualFileSystem(string id, string name)
        {
            // The root's owner id is "0". It is dynamic, reloads at most every 10800 seconds
            // (three hours), and is registered in nodes like any other entry so that lookups by
            // its id find it.
            rootFolder             = new VirtualFolder(id, "0", name);
            rootFolder.Dynamic     = true;
            rootFolder.ReloadInterval = 10800;
            nodes.Add(rootFolder.Id, rootFolder);
        }

        public VirtualFolder Root
        {
            get { return rootFolder; }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AbstractSharedMediaInfo this[string id]
        {
            get {return GetItem(id); }
        }

        public AbstractSharedMediaInfo GetItem(string id)
        {
            lock(sync)
            {
                return getItemInternal(id);
            }
        }

        private AbstractSharedMediaInfo getItemInternal(string id)
        {
            AbstractSharedMediaInfo sharedMediaInfo = null;
            // A null or empty id returns null instead of reaching TryGetValue, which throws on
            // null.
            if(!string.IsNullOrEmpty(id))
                nodes.TryGetValue(id, out sharedMediaInfo);

            return sharedMediaInfo;
        }
     
        /// <summary>
        /// An id is the root id, a dash, and a GUID written as 32 hex digits without separators.
        /// </summary>
        private string createId()
        {
            return rootFolder.Id + "-" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// A stale folder still holds the children it had before it was detached. They are moved to
        /// its LostAndFound on the first addition, so the rebuilt folder starts empty but can still
        /// reclaim their ids.
        /// </summary>
        private void prepareFolderForModification(VirtualFolder folder)
        {
            if (folder.Stale)
            {
                DeleteFolderContents(folder);
                folder.Stale = false;
            }
        }
    
        private void addFileToFolder(VirtualFolder folder, SharedMediaFileInfo smfi)
        {
            addToFolder(folder, smfi, smfi.SourceId);
        }

        private void addFolderToFolder(VirtualFolder folder, SharedMediaFolderInfo smfi)
        {
            addToFolder(folder, smfi, smfi.Title);
        }

        private void addToFolder(VirtualFolder folder, AbstractSharedMediaInfo asmi, string key)
        {
            // Keys.Add runs first, so a duplicate title or SourceId throws ArgumentException
            // before the index or Items are changed.
            folder.Keys.Add(key, asmi);
            nodes.Add(asmi.Id, asmi);
            folder.Items.Add(asmi);
        }

        public VirtualFolder CreateFolder(VirtualFolder parent, string title, string url, bool dynamic)
        {
            if(parent == null)
                throw new ArgumentException("Parent VirtualFolder is null", "parent");

            VirtualFolder vf;

            lock(sync)
            {
                prepareFolderForModification(parent);

                AbstractSharedMediaInfo asmi;
                // A folder with this title found in LostAndFound is revived. The new VirtualFolder
                // keeps the old id and shares its Items, Keys, LostAndFound and Stale flag.
                parent.LostAndFound.TryGetValue(title, out asmi);
                if(asmi is VirtualFolder)
                {
                    vf = new VirtualFolder(asmi as VirtualFolder, parent.Id, title, url, dynamic);
                    parent.LostAndFound.Remove(title);
                }
                else
                {
                    vf = new VirtualFolder(createId(), parent.Id, title, url, dynamic);
                }

                try
                {
                    addFolderToFolder(parent, vf);
                }
                catch(ArgumentException)
                {
                    throw new ArgumentException("A folder with this title already exists", "title");
                }
            }
            return vf;
        }
    
        public VirtualImageFile CreateImageFile(VirtualFolder parent, string title, string path, string description, string thumbnailUrl, DateTime date, string sourceId, NameValueCollection mediaProperties, string dimensions)
        {
            VirtualImageFile vif;

            lock(sync)
            {
                prepareFolderForModification(parent);
            
                AbstractSharedMediaInfo asmi;
                parent.LostAndFound.TryGetValue(sourceId, out asmi);
            
                // Only a lost entry of the same type gives its id back. A lost entry of another
                // type under this SourceId stays in LostAndFound, and the new image gets a fresh
                // id.
                string id = (asmi is VirtualImageFile) ? asmi.Id : createId();
                if (asmi is VirtualImageFile)
                    parent.LostAndFound.Remove(sourceId);

                vif = new VirtualImageFile(id, parent.Id, title, path, description, thumbnailUrl, date, sourceId, mediaProperties, dimensions);

                addFileToFolder(parent, vif);
            }

            return vif;
        }

        public VirtualAudioFile CreateAudioFile(VirtualFolder parent, string title, string path, string description, string thumbnailUrl, DateTime date, string sourceId, NameValueCollection mediaProperties, long duration, int bitrate, string genre, string album, string artist, int trackNumber)
        {
            VirtualAudioFile vaf;
            
            lock(sync)
            {
                prepareFolderForModification(parent);
                
                AbstractSharedMediaInfo asmi;
                parent.LostAndFound.TryGetValue(sourceId, out asmi);
                
                // Same reuse rule as for images, matched on VirtualAudioFile.
                string id = (asmi is VirtualAudioFile) ? asmi.Id : createId();
                if (asmi is VirtualAudioFile)
                    parent.LostAndFound.Remove(sourceId);
                
                vaf = new VirtualAudioFile(id, parent.Id, title, path, description, thumbnailUrl, date, sourceId, mediaProperties, duration, bitrate, genre, album, artist, trackNumber);

                addFileToFolder(parent, vaf);
            }

            return vaf;
        }

        public VirtualVideoFile CreateVideoFile(VirtualFolder parent, string title, string path, string description, string thumbnailUrl, DateTime date, string sourceId, NameValueCollection mediaProperties, long duration, int bitrate, string resolution, string genre)
        {
            VirtualVideoFile vvf;
            
            lock(sync)
            {
                prepareFolderForModification(parent);

                AbstractSharedMediaInfo asmi;
                parent.LostAndFound.TryGetValue(sourceId, out asmi);
                
                // Same reuse rule again, matched on VirtualVideoFile.
                string id = (asmi is VirtualVideoFile) ? asmi.Id : createId();
                if (asmi is VirtualVideoFile)
                    parent.LostAndFound.Remove(sourceId);
                
                vvf = new VirtualVideoFile(id, parent.Id, title, path, description, thumbnailUrl, date, sourceId, mediaProperties, duration, bitrate, resolution, genre);
                
                addFileToFolder(parent, vvf);
            }

            return vvf;
        }

        public void DeleteFolder(VirtualFolder folder)
        {
            if(folder == null || object.ReferenceEquals(folder, Root))
                throw new ArgumentException("VirtualFolder is Root or is null", "folder");

            lock(sync)
            {
                // Stale makes a later revival through CreateFolder clear the old contents on its
                // first addition.
                delete(folder, folder.Title);

                folder.Stale = true;
            }
        }

        public void DeleteFolderContents(VirtualFolder folder)
        {
            lock(sync)
            {
                // Every child goes to this folder's LostAndFound under its key and leaves the
                // index. A child folder is marked stale, but its own descendants stay indexed
                // until DeleteFolderLostAndFound purges them.
                foreach(AbstractSharedMediaInfo asmi in folder.Items)
                {
                    string key;
                    
                    if(asmi is VirtualFolder)
                    {
                        VirtualFolder vf = asmi as VirtualFolder;
                        vf.Stale = true;
                        key = vf.Title;
                    }
                    else
                    {
                        key = (asmi as SharedMediaFileInfo).SourceId;
                    }

                    addToLostAndFound(folder, asmi, key);
                    removeFromNodes(asmi);

                }
                // Keys and Items are cleared after the loop because changing Items inside the
                // foreach would throw InvalidOperationException.
                folder.Keys.Clear();
                folder.Items.Clear();
            }
        }

        public void DeleteFile(AbstractSharedMediaInfo asmi)
        {
            if(asmi == null || asmi is VirtualFolder)
                throw new ArgumentException("AbstractSharedMediaInfo is not a VirtualFolder or is null", "asmi");

            lock(sync)
            {
                delete(asmi, (asmi as SharedMediaFileInfo).SourceId);
            }
        }

        private void delete(AbstractSharedMediaInfo asmi, string key)
        {
            // The owner is looked up before removeFromNodes sets OwnerId to "-1". In the other
            // order, the lookup would find nothing and the entry would stay in its folder's Items.
            // If the owner is no longer indexed, only the index entry is removed.
            VirtualFolder owner = (VirtualFolder) getItemInternal(asmi.OwnerId);

            if (owner != null)
            {
                addToLostAndFound(owner, asmi, key);
                owner.Keys.Remove(key);
                owner.Items.Remove(asmi);
            }
            removeFromNodes(asmi);
        }

        private static void addToLostAndFound(VirtualFolder folder, AbstractSharedMediaInfo asmi, string key)
        {
            folder.LostAndFound.Add(key, asmi);
        }

        private void removeFromNodes(AbstractSharedMediaInfo asmi)
        {
            // "-1" is the only OwnerId the Virtual* setters accept, and it marks the entry as
            // detached.
            asmi.OwnerId = "-1";
            nodes.Remove(asmi.Id);
        }

        internal void DeleteFolderLostAndFound(VirtualFolder vf)
        {
            lock(sync)
            {
                deleteFolderLostAndFoundInternal(vf);
            }
        }

        private void deleteFolderLostAndFoundInternal(VirtualFolder vf)
        {
            // For each lost folder, the whole subtree leaves the index and is emptied, and then
            // its own LostAndFound is purged the same way. Lost files need no work here, since
            // they left the index when they were detached.
            foreach(AbstractSharedMediaInfo asmi in vf.LostAndFound.Values)
            {
                VirtualFolder vfchild = asmi as VirtualFolder;
                
                if(vfchild != null)
                {
                    deleteFolderRecursively(vfchild);
                    
                    deleteFolderLostAndFoundInternal(vfchild);
                }
            }

            // Live child folders are visited too, because their LostAndFound may hold entries
            // detached from them.
            foreach(AbstractSharedMediaInfo asmi in vf.Items)
            {
                VirtualFolder vfchild = asmi as VirtualFolder;
                
                if(vfchild != null)
                {
                    deleteFolderLostAndFoundInternal(vfchild);
                }
            }
	
            vf.LostAndFound.Clear();
        }
    
        private void deleteFolderRecursively(VirtualFolder vf)
        {
            // Works depth first: descendants leave the index and get OwnerId "-1", and Keys and
            // Items are cleared after the loop.
            foreach(AbstractSharedMediaInfo asmi in vf.Items)
            {
                if(asmi is VirtualFolder)
                    deleteFolderRecursively(asmi as VirtualFolder);

                removeFromNodes(asmi);
            }
            vf.Keys.Clear();
            vf.Items.Clear();
        }
    }
}
