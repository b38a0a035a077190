/*
 * Image entry of the virtual file system, created only by VirtualFileSystem.CreateImageFile
 * through its internal constructor. Id and SourceId cannot be set afterwards. OwnerId accepts only
 * "-1", which marks the image as detached from its folder.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using WelsaRio.Plugin;
using WelsaRio.Util;

namespace WelsaRio.RenraDex.Plugin
{
    [Serializable()]
    public class VirtualImageFile : ImageResource
    {
        /// <summary>
        /// Deserialization constructor. All state lives in the base class.
        /// </summary>
        protected VirtualImageFile(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    
        internal VirtualImageFile(string id, string ownerId, string title, string path, string description, string thumbnailUrl, DateTime date, string sourceId, NameValueCollection mediaProperties, string dimensions) : base(id, ownerId, title, path, description, thumbnailUrl, date, sourceId, mediaProperties, dimensions)
        {
        }

        public override string Id
        {
            get { return base.Id; }
            set {throw new NotSupportedException("Cannot change the Id of a " + typeof(VirtualImageFile).Name + " after it has been created."); }
        }

        public override string OwnerId
        {
            get { return base.OwnerId; }
            set
            {
                // VirtualFileSystem writes "-1" when the image leaves the index, and any other
                // owner change is refused.
                if(value != "-1")
                    throw new NotSupportedException("Cannot change the OwnerId of a " + typeof(VirtualImageFile).Name + " after it has been created.");
            
                base.OwnerId = value; 
            }
        }

        public override string SourceId
        {
            // The folder finds the image by SourceId in Keys and LostAndFound, so this key must
            // stay fixed.
            set { VirtualExceptions.ThrowFileSourceIdChangesNotSupportedException(); }
        }
    }
}
