/*
 * Video entry of the virtual file system, created only by VirtualFileSystem.CreateVideoFile. Its
 * Id and SourceId are fixed after construction. OwnerId can only be set to "-1", the marker
 * VirtualFileSystem uses when it drops an entry from its index.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using WelsaRio.Plugin;
using WelsaRio.Util;

namespace WelsaRio.RenraDex.Plugin
{
    [Serializable()]
    public class VirtualVideoFile : VideoResource
    {
        /// <summary>
        /// Restores a serialized video. The class has no fields of its own, so the base constructor
        /// reads everything.
        /// </summary>
        protected VirtualVideoFile(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    
        internal VirtualVideoFile(string id, string ownerId, string title, string path, string description, string thumbnailUrl, DateTime date, string sourceId, NameValueCollection mediaProperties, long duration, int bitrate, string resolution, string genre) : base(id, ownerId, title, path, description, thumbnailUrl, date, sourceId, mediaProperties, duration, bitrate, resolution, genre)
        {
        }
    
        public override string Id
        {
            get { return base.Id; }
            set {throw new NotSupportedException("Cannot change the Id of a " + typeof(VirtualVideoFile).Name + " after it has been created."); }
        }

        public override string OwnerId
        {
            get { return base.OwnerId; }
            set
            {
                // Only the detach marker "-1" passes. Any other value would point the file at a
                // folder whose Items do not list it.
                if(value != "-1")
                    throw new NotSupportedException("Cannot change the OwnerId of a " + typeof(VirtualVideoFile).Name + " after it has been created.");
            
                base.OwnerId = value; 
            }
        }

        public override string SourceId
        {
            // SourceId keys this file in its folder's Keys and LostAndFound, so it cannot change.
            // Reads use the inherited getter.
            set { VirtualExceptions.ThrowFileSourceIdChangesNotSupportedException(); }
        }
    }
}
