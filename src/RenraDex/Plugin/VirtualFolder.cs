/*
 * Folder node of the virtual file system. Each folder owns three collections: its list of children
 * (items), the map from key to child (keys), and the LostAndFound map of detached children that
 * may be revived. VirtualFileSystem keeps all three in step. Dynamic, ReloadInterval (in seconds)
 * and LastLoad decide when PluginProvider reloads the folder. Id and Title cannot be set, OwnerId
 * can only be set to "-1", and Count always reflects Items. Serialization stores the extra fields
 * in one block named "VirtualFolder".
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using WelsaRio.Plugin;
using WelsaRio.Util;
using SharedMediaFolderInfo = WelsaRio.Plugin.SharedMediaFolderInfo;

namespace WelsaRio.RenraDex.Plugin
{
    [Serializable()]
    public class VirtualFolder : SharedMediaFolderInfo
    {
        private string sourceUrl;
        private bool dynamic;
        /// <summary>
        /// Set when the folder is detached or its parent's contents are deleted. It is not
        /// serialized, so it is false after deserialization.
        /// </summary>
        private bool stale = false;
        private VirtualList items;
        private VirtualNodes keys;
        private VirtualNodes lostAndFound;
        /// <summary>
        /// 60 seconds is the default for folders made by CreateFolder. VirtualFileSystem sets the
        /// root to 10800.
        /// </summary>
        private uint reloadInterval = 60;
        /// <summary>
        /// DateTime.MinValue makes the first request to a dynamic folder reload it, since the
        /// elapsed time is then far above any interval.
        /// </summary>
        private DateTime lastLoad = System.DateTime.MinValue;

        protected VirtualFolder(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            SerializationReader reader = SerializationReader.GetReader(info,"VirtualFolder");
            
            // Fields are read back in the order GetObjectData writes them, so changing one order
            // without the other misreads the block. A value of the wrong type becomes null through
            // the as casts.
            sourceUrl       = reader.ReadString();
            dynamic         = reader.ReadBoolean();
            reloadInterval  = reader.ReadUInt32();
            items           = reader.ReadObject() as VirtualList;
            keys            = reader.ReadObject() as VirtualNodes;
            lostAndFound    = reader.ReadObject() as VirtualNodes;
            lastLoad        = reader.ReadDateTime();
        }

        [SecurityPermission(SecurityAction.LinkDemand,Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, then this class's block under the same name the
            // deserializing constructor reads.
            base.GetObjectData(info, context);
            
            SerializationWriter writer = SerializationWriter.GetWriter();
            
            writer.Write(sourceUrl);
            writer.Write(dynamic);
            writer.Write(reloadInterval);
            writer.WriteObject(items);
            writer.WriteObject(keys);
            writer.WriteObject(lostAndFound);
            writer.Write(lastLoad);
            
            writer.AddToInfo(info,"VirtualFolder");
        }

        /// <summary>
        /// Used for the root: the source URL is empty, and the folder is not dynamic until
        /// VirtualFileSystem sets Dynamic.
        /// </summary>
        internal VirtualFolder(string id, string ownerId, string title) : base(id, ownerId, title, 0)
        {
            initialize(string.Empty, false, new VirtualList(), new VirtualNodes(), new VirtualNodes());
        }

        internal VirtualFolder(string id, string ownerId, string title, string url, bool dynamic) : base(id, ownerId, title, 0)
        {
            initialize(url, dynamic, new VirtualList(), new VirtualNodes(), new VirtualNodes());
        }
    
        /// <summary>
        /// Revival constructor. The collections are the old folder's instances, not copies, so its
        /// children, keys and lost entries carry over. Copying Stale lets the next addition reset
        /// them.
        /// </summary>
        internal VirtualFolder(VirtualFolder vf, string ownerId, string title, string url, bool dynamic) : base(vf.Id, ownerId, title, 0)
        {
            Stale = vf.Stale;
            initialize(url, dynamic, vf.Items, vf.Keys, vf.LostAndFound);
        }

        private void initialize(string sourceUrl, bool dynamic, VirtualList items, VirtualNodes keys, VirtualNodes lostAndFound)
        {
            this.sourceUrl = sourceUrl;
            this.dynamic = dynamic;
            this.items = items;
            this.keys = keys;
            this.lostAndFound = lostAndFound;
        }

        public override string Id
        {
            get { return base.Id; }
            set {throw new NotSupportedException("Cannot change the Id of a " + typeof(VirtualFolder).Name + " after it has been created."); }
        }

        public override string OwnerId
        {
            get { return base.OwnerId; }
            set
            {
                // "-1" marks the folder as detached, and any other owner change is refused.
                if(value != "-1")
                    throw new NotSupportedException("Cannot change the OwnerId of a " + typeof(VirtualFolder).Name + " after it has been created.");
            
                base.OwnerId = value; 
            }
        }

        public override int Count
        {
            // Count is derived from Items, so the 0 passed to the base constructor does not affect
            // this getter.
            get { return Items.Count; }
            set {throw new NotSupportedException("Cannot change the Count of a " + typeof(VirtualFolder).Name + " directly."); }
        }

        internal VirtualList Items
        {
            get{ return items; }
        }

        internal VirtualNodes Keys
        {
            get { return keys; }
        }

        internal VirtualNodes LostAndFound
        {
            get{ return lostAndFound; }
        }

        internal bool Stale
        {
            get { return stale; }
            set { stale = value; }					
        }

        public DateTime LastLoad
        {
            get { return lastLoad; }
            set { lastLoad = value; }					
        }
    
        public string SourceURL
        {
            get { return sourceUrl; }
            set{ sourceUrl = value; }
        }
    
        public bool Dynamic
        {
            get { return dynamic; }
            set{ dynamic = value; }
        }
    
        public uint ReloadInterval
        {
            get{ return reloadInterval; }
            set {reloadInterval = value; }
        }

        public override string Title
        {
            // Title is this folder's key in its parent's Keys and LostAndFound, so it cannot
            // change. The getter is inherited.
            set { VirtualExceptions.ThrowFolderTitleChangesNotSupportedException(); }
        }
    }
}
