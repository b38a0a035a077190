/*
 * Holds the identity and descriptive data shared by media items, and serializes it through
 * ISerializable instead of default field serialization. GetObjectData writes the five fields into
 * one writer and stores it in the SerializationInfo under the name "AbstractSharedMediaInfo". The
 * serialization constructor fetches that same named entry and reads the fields back. Derived
 * classes call the base constructor and base GetObjectData first, then keep their own fields in
 * separately named entries, so the sections don't collide.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace WelsaRio.Util {
	[Serializable]
	public abstract class AbstractSharedMediaInfo : ISerializable {
        private string id;
		private string ownerId;
        private string title;
        private string thumbnailUrl;
        private NameValueCollection mediaProperties;

        public AbstractSharedMediaInfo(SerializationInfo info, StreamingContext context) {
            // Reads must follow the exact order of the writes in GetObjectData: id, ownerId,
            // title, thumbnailUrl, then mediaProperties; reordering one side without the other
            // puts values into the wrong fields.
            SerializationReader reader = SerializationReader.GetReader(info, "AbstractSharedMediaInfo");
            this.id = reader.ReadString();
			this.ownerId = reader.ReadString();
            this.title = reader.ReadString();
            this.thumbnailUrl = reader.ReadString();
            this.mediaProperties = reader.ReadNameValueCollection();
        }

        /// <summary>
        /// Leaves thumbnailUrl and mediaProperties null; the five-argument constructor builds on
        /// this one to set them.
        /// </summary>
        public AbstractSharedMediaInfo(string id, string ownerId, string title) {
            this.id = id;
            this.ownerId = ownerId;
			this.title = title;
        }

        public AbstractSharedMediaInfo(string id, string ownerId, string title, string thumbnailUrl, NameValueCollection mediaProperties) : this(id, ownerId, title) {
            this.thumbnailUrl = thumbnailUrl;
            this.mediaProperties = mediaProperties;
        }

		
		public virtual string Id{
			get { return id; }
			set { id = value; }
		}

        public virtual string OwnerId
        {
            get { return ownerId; }
            set { ownerId= value; }
        }

		public virtual string Title {
			get { return title; }
			set { title = value; }
		}

		public string ThumbnailUrl {
			get { return thumbnailUrl; }
		}

		public NameValueCollection MediaProperties {
			get { return mediaProperties; }
		}


        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            SerializationWriter writer = SerializationWriter.GetWriter();
            writer.Write(id);
			writer.Write(ownerId);
            writer.Write(title);
            writer.Write(thumbnailUrl);
            writer.Write(mediaProperties);
            writer.AddToInfo(info, "AbstractSharedMediaInfo");
        }

	}

}
