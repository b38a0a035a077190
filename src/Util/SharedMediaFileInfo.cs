/*
 * Describes one shared file, adding a path, an integer type and its own property collection to the
 * base media data. Serialization first runs the base so its "AbstractSharedMediaInfo" entry is
 * stored, then writes this class's fields under "SharedMediaFileInfo". The serialization
 * constructor restores both sections in that order.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Specialized;

namespace WelsaRio.Util {

	[Serializable]
	public class SharedMediaFileInfo : AbstractSharedMediaInfo, ISerializable {
		/// <summary>
		/// This field and its property hide the base class's; the six-argument constructor fills
		/// only this one and leaves the base copy null, so a caller typed as
		/// AbstractSharedMediaInfo gets null from MediaProperties.
		/// </summary>
		private NameValueCollection mediaProperties = new NameValueCollection();
		private string path;
		private int type;

		public SharedMediaFileInfo(SerializationInfo info, StreamingContext context):base(info,context) {
			SerializationReader reader = SerializationReader.GetReader(info, "SharedMediaFileInfo");
			this.mediaProperties = reader.ReadNameValueCollection();
			this.path = reader.ReadString();
			this.type = reader.ReadInt32();
		}
		
		public SharedMediaFileInfo(string id,string ownerId, string title, string path, int type, NameValueCollection mediaProperties):base(id,ownerId,title) {
			this.mediaProperties = mediaProperties;
			this.path = path;
			this.type = type;
		}


		public NameValueCollection MediaProperties {
			get { return this.mediaProperties; }
		}

		public string Path {
			get { return this.path; }
		}

		public int Type {
			get { return this.type; }
		}

		
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData (info, context);
			SerializationWriter writer = SerializationWriter.GetWriter();
			writer.Write(this.mediaProperties);
			writer.Write(this.path);
			writer.Write(this.type);
			writer.AddToInfo(info, "SharedMediaFileInfo");
		}
	}
}
