/*
 * Describes a shared folder by adding an item count and an optional folder image string to the
 * base media data. Like the file variant, it serializes the base section first and then its own
 * section under "SharedMediaFolderInfo".
 */
using System;
using System.Runtime.Serialization;

namespace WelsaRio.Util {

	[Serializable]
	public class SharedMediaFolderInfo : AbstractSharedMediaInfo, ISerializable {

		private int count;
		private string folderImage;

		public SharedMediaFolderInfo(SerializationInfo info, StreamingContext context):base(info,context) {
			SerializationReader reader = SerializationReader.GetReader(info, "SharedMediaFolderInfo");
			this.count = reader.ReadInt32();
			this.folderImage = reader.ReadString();
		}

		/// <summary>
		/// Leaves folderImage null.
		/// </summary>
		public SharedMediaFolderInfo(string id, string ownerId, string title, int count):this(id,ownerId,title,count,null) {
		}
 
		public SharedMediaFolderInfo(string id,string ownerId, string title, int count, string folderImage):base(id,ownerId,title) 
		{
			this.count = count;
			this.folderImage = folderImage;
        }

		public int Count {
			get { return this.count; }
		}

		public string FolderImage {
			get { return this.folderImage; }
		}
		

		/// <summary>
		/// base.GetObjectData must run so that the base entry exists for the base serialization
		/// constructor to read.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData (info, context);
			SerializationWriter writer = SerializationWriter.GetWriter();
			writer.Write(this.count);
			writer.Write(this.folderImage);
			writer.AddToInfo(info, "SharedMediaFolderInfo");
		}

	}
}
