/*
 * Audio entry of the virtual file system whose identity is fixed once it is created. Setting Id or
 * SourceId throws, and OwnerId can only be set to "-1", the value VirtualFileSystem writes when it
 * detaches an entry. The constructor is internal, so instances come from
 * VirtualFileSystem.CreateAudioFile.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using WelsaRio.Plugin;
using WelsaRio.Util;

namespace WelsaRio.RenraDex.Plugin
{
    [Serializable()]
    public class VirtualAudioFile : AudioResource
    {
        /// <summary>
        /// Used for deserialization. The class adds no fields, so the base constructor restores all
        /// state.
        /// </summary>
        protected VirtualAudioFile(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    
        internal VirtualAudioFile(string id, string ownerId, string title, string path, string description, string thumbnailUrl, DateTime date, string sourceId, NameValueCollection mediaProperties, long duration, int bitrate, string genre, string album, string artist, int trackNumber) : base(id, ownerId, title, path, description, thumbnailUrl, date, sourceId, mediaProperties, duration, bitrate, genre, album, artist, trackNumber)
        {
        }

        public override string Id
        {
            get { return base.Id; }
            set {throw new NotSupportedException("Cannot change the Id of a " + typeof(VirtualAudioFile).Name + " after it has been created."); }
        }

        public override string OwnerId
        {
            get { return base.OwnerId; }
            set
            {
                // Any other value would move the file to another folder without updating that
                // folder's Items and Keys.
                if(value != "-1")
                    throw new NotSupportedException("Cannot change the OwnerId of a " + typeof(VirtualAudioFile).Name + " after it has been created.");
            
                base.OwnerId = value; 
            }
        }

        public override string SourceId
        {
            // SourceId is this file's key in its folder's Keys and LostAndFound, so changing it
            // would leave those dictionaries under the old key. The getter is inherited.
            set { VirtualExceptions.ThrowFileSourceIdChangesNotSupportedException(); }
        }
    }
}
