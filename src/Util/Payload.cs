/*
 * Carries one result of a GetSharedMedia call: an id, its parent id, a title, a total count, a
 * list of items and whether the result is a container. Every public constructor other than the
 * serialization one chains into the six-argument constructor. The ArrayList and List forms mark
 * the result as a container, and the single-file form does not. Serialization stores all fields in
 * one writer saved under the name "Payload", and the serialization constructor reads them back in
 * the same order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace WelsaRio.Util {
	[Serializable]
    public class Payload : ISerializable {
        private ArrayList items;
        private string title;
		private int totalCount;
        private string id;
        private string parentId;
		private bool isContainer;

        
        public Payload(SerializationInfo info, StreamingContext context) {
            // Reads follow the write order in GetObjectData, so a change to one must be mirrored
            // in the other.
            SerializationReader reader = SerializationReader.GetReader(info, "Payload");
            this.id = reader.ReadString();
            this.parentId = reader.ReadString();
            this.title = reader.ReadString();
			this.totalCount = reader.ReadInt32();
            this.items = reader.ReadArrayList();
			this.isContainer = reader.ReadBoolean();
        }

        /// <summary>
        /// Defaults isContainer to true and keeps the passed ArrayList as is, without copying it.
        /// </summary>
        public Payload(string id, string parentId, string title, int totalCount , ArrayList items):this(id,parentId,title, totalCount,items,true)
        {

        }

        /// <summary>
        /// Copies the typed list into a new ArrayList, so later changes to the list don't reach
        /// this payload.
        /// </summary>
        public Payload(string id, string parentId, string title, int totalCount, List<AbstractSharedMediaInfo> items):this(id,parentId,title,totalCount,new ArrayList(items))
        {
        }

        /// <summary>
        /// A payload for one file: the file is its only item, and it is not a container.
        /// </summary>
        public Payload(string id, string parentId, string title, WelsaRio.Plugin.SharedMediaFileInfo fileInfo):this(id,parentId,title,1,new ArrayList(new object[] { fileInfo }),false)
        {
        }

        /// <summary>
        /// totalCount is stored as given and isn't checked against items.Count.
        /// </summary>
        public Payload(string id, string parentId, string title, int totalCount , ArrayList items,bool isContainer) {
            this.id = id;
            this.parentId = parentId;
            this.title = title;
            this.items = items;
			this.totalCount = totalCount;
			this.isContainer = isContainer;
        }
        
        public ArrayList Items {
            get { return this.items; }
        }
        
        public string Id {
            get { return this.id; }
        }

        public string ParentId {
            get { return this.parentId; }
        }

        public string Title {
            get { return this.title; }
        }

        

		public int TotalCount{
			get { return this.totalCount; }
		}

		public bool IsContainer{
			get { return this.isContainer; }
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			SerializationWriter writer = SerializationWriter.GetWriter();
            writer.Write(this.id);
            writer.Write(this.parentId);
            writer.Write(this.title);
			writer.Write(this.totalCount);
			writer.Write(this.items);
			writer.Write(this.isContainer);
			writer.AddToInfo(info, "Payload");
		}
    }

}
