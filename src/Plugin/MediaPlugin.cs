using System;
using System.Collections.Specialized;
using System.Security.Permissions;
using System.Runtime.Serialization;
using WelsaRio.Util;

namespace WelsaRio.Plugin
{
  #region Media Resource

  #region VideoResource
  /// <summary>
  /// All necessary information about a Video Media Resource.
  /// </summary>
  [Serializable] 
  public class VideoResource : SharedMediaFileInfo, ISerializable {
    #region Constructors and Destructors
    /// <summary>
    /// All properties initialization.
    /// </summary>
    /// <param name="title">Title of the media</param>
    /// <param name="path">Physical path of the media</param>
    /// <param name="description">Description of the media</param>
    /// <param name="thumbnailUrl">URL of the thumbnail image</param>
    /// <param name="date">Date of the media</param>
    /// <param name="sourceId">ID is the shared source</param>
    /// <param name="mediaProperties">Associative name/value media properties</param>
    public VideoResource (string id, string ownerId, string title, string path, string description, string thumbnailUrl, DateTime date, string sourceId, NameValueCollection mediaProperties, long duration, int bitrate, string resolution, string genre) 
      : base (id, ownerId, title, path, description, thumbnailUrl, date, sourceId, mediaProperties) 
    {
      this.duration = duration;
      this.bitrate = bitrate;
      this.resolution = resolution;
      this.genre = genre;
    }
    #endregion

    #region Public Functions and Properties
    private long duration;
    private int bitrate;
    private string resolution;
    private string genre;

    public long Duration {
      get {
        return duration;
      }
      set {
        duration = value;
      }
    }

    public int Bitrate {
      get {
        return bitrate;
      }
      set {
        bitrate = value;
      }
    }

    public string Genre {
      get {
        return genre;
      }
      set {
        genre = value;
      }
    }

    public string Resolution {
      get {
        return resolution;
      }
      set {
        resolution = value;
      }
    }

    #region Serialization and Deserialization
    /// <summary>
    /// The base constructor reads its own "SharedMediaFileInfo" blob first. This level then reads a
    /// separate "VideoResource" blob, so the order here must match GetObjectData exactly: Int64,
    /// Int32, string, string.
    /// </summary>
    protected VideoResource (SerializationInfo info, StreamingContext context) 
      : base (info, context) 
    {
      // The key must equal the one passed to AddToInfo below, or no data is found for this level.
      SerializationReader reader = SerializationReader.GetReader(info, "VideoResource");
      duration = reader.ReadInt64();
      bitrate = reader.ReadInt32();
      resolution = reader.ReadString();
      genre = reader.ReadString();
    }

    /// <summary>
    /// Code that links to this method needs the SerializationFormatter permission.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand,Flags=SecurityPermissionFlag.SerializationFormatter)] 
    public override void GetObjectData (SerializationInfo info, StreamingContext context) {
      // Each level of the hierarchy stores its fields under its own key, so a field added here
      // only needs to be matched in the constructor above.
      base.GetObjectData (info, context);

      var writer = SerializationWriter.GetWriter();
      writer.Write(duration);
      writer.Write(bitrate);
      writer.Write(resolution);
      writer.Write(genre);
      // This key is read back by the deserialization constructor; renaming it breaks data that was
      // already stored.
      writer.AddToInfo(info, "VideoResource");
    }
    #endregion
    #endregion
  }
  #endregion

  #region AudioMediaResource
  /// <summary>
  /// All necessary information about an Audio Media Resource.
  /// </summary>
  [Serializable] 
  public class AudioResource : SharedMediaFileInfo, ISerializable {
    #region Constructors and Destructors
    /// <summary>
    /// All properties initialization.
    /// </summary>
    /// <param name="title">Title of the media</param>
    /// <param name="path">Physical path of the media</param>
    /// <param name="description">Description of the media</param>
    /// <param name="thumbnailUrl">URL of the thumbnail image</param>
    /// <param name="date">Date of the media</param>
    /// <param name="sourceId">ID is the shared source</param>
    /// <param name="mediaProperties">Associative name/value media properties</param>
    public AudioResource (string id, string ownerId, string title, string path, string description, string thumbnailUrl, DateTime date, string sourceId, NameValueCollection mediaProperties, long duration, int bitrate, string genre, string album, string artist, int trackNumber) 
      : base (id, ownerId, title, path, description, thumbnailUrl, date, sourceId, mediaProperties) 
    {
      this.duration = duration;
      this.bitrate = bitrate;
      this.genre = genre;
      this.album = album;
      this.artist = artist;
      this.trackNumber = trackNumber;
    }
    #endregion

    #region Public Functions and Properties
    private long duration;
    private int bitrate;
    private string genre;
    private string album;
    private string artist;
    private int trackNumber;

    public long Duration {
      get {
        return duration;
      }
      set {
        duration = value;
      }
    }

    public int Bitrate {
      get {
        return bitrate;
      }
      set {
        bitrate = value;
      }
    }

    public string Genre {
      get {
        return genre;
      }
      set {
        genre = value;
      }
    }

    public string Album {
      get {
        return album;
      }
      set {
        album = value;
      }
    }

    public string Artist {
      get {
        return artist;
      }
      set {
        artist = value;
      }
    }

    public int TrackNumber {
      get {
        return trackNumber;
      }
      set {
        trackNumber = value;
      }
    }

    #region Serialization and Deserialization
    /// <summary>
    /// Fields are read in the order they are written below: Int64, Int32, three strings, then
    /// Int32. Reordering either side shifts every later value.
    /// </summary>
    protected AudioResource (SerializationInfo info, StreamingContext context) 
      : base (info, context) 
    {
      // This key must match the one used in AddToInfo.
      SerializationReader reader = SerializationReader.GetReader(info, "AudioResource");
      duration = reader.ReadInt64();
      bitrate = reader.ReadInt32();
      genre = reader.ReadString();
      album = reader.ReadString();
      artist = reader.ReadString();
      trackNumber = reader.ReadInt32();
    }

    [SecurityPermission(SecurityAction.LinkDemand,Flags=SecurityPermissionFlag.SerializationFormatter)] 
    public override void GetObjectData (SerializationInfo info, StreamingContext context) 
    {
      // Base levels write their own blobs first, under their own keys.
      base.GetObjectData (info, context);

      var writer = SerializationWriter.GetWriter();
      writer.Write(duration);
      writer.Write(bitrate);
      writer.Write(genre);
      writer.Write(album);
      writer.Write(artist);
      writer.Write(trackNumber);
      // This key is read back by the deserialization constructor; renaming it breaks data that was
      // already stored.
      writer.AddToInfo(info, "AudioResource");
    }
    #endregion
    #endregion
  }
  #endregion

  #region ImageMediaResource
  /// <summary>
  /// All necessary information about an Image Media Resource.
  /// </summary>
  [Serializable] 
  public class ImageResource : SharedMediaFileInfo, ISerializable {
    #region Constructors and Destructors
    /// <summary>
    /// All properties initialization.
    /// </summary>
    /// <param name="title">Title of the media</param>
    /// <param name="path">Physical path of the media</param>
    /// <param name="description">Description of the media</param>
    /// <param name="thumbnailUrl">URL of the thumbnail image</param>
    /// <param name="date">Date of the media</param>
    /// <param name="sourceId">ID is the shared source</param>
    /// <param name="mediaProperties">Associative name/value media properties</param>
    public ImageResource (string id, string ownerId, string title, string path, string description, string thumbnailUrl, DateTime date, string sourceId, NameValueCollection mediaProperties, string dimensions) 
      : base (id, ownerId, title, path, description, thumbnailUrl, date, sourceId, mediaProperties) 
    {
      this.dimensions = dimensions;
    }
    #endregion

    #region Public Functions and Properties
    private string dimensions;

    public string Dimensions {
      get {
        return dimensions;
      }
      set {
        dimensions = value;
      }
    }

    #region Serialization and Deserialization
    /// <summary>
    /// There is a single string after the base data. Adding a field means appending it here and in
    /// GetObjectData at the same position.
    /// </summary>
    protected ImageResource (SerializationInfo info, StreamingContext context) 
      : base (info, context) 
    {
      SerializationReader reader = SerializationReader.GetReader(info, "ImageResource");
      dimensions = reader.ReadString();
    }

    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)] 
    public override void GetObjectData (SerializationInfo info, StreamingContext context) 
    {
      base.GetObjectData (info, context);

      // The write order must mirror the reads in the constructor above.
      var writer = SerializationWriter.GetWriter();
      writer.Write(dimensions);
      writer.AddToInfo(info, "ImageResource");
    }
    #endregion
    #endregion
  }
  #endregion

  #region SharedFileMediaResource
  /// <summary>
  /// All necessary information about a Shared File Media Resource.
  /// </summary>
  [Serializable] 
  public abstract class SharedMediaFileInfo : AbstractSharedMediaInfo, ISerializable {
    #region Constructors and Destructors
    /// <summary>
    /// All properties initialization.
    /// </summary>
    /// <param name="title">Title of the media</param>
    /// <param name="path">Physical path of the media</param>
    /// <param name="description">Description of the media</param>
    /// <param name="thumbnailUrl">URL of the thumbnail image</param>
    /// <param name="date">Date of the media</param>
    /// <param name="sourceId">ID is the shared source</param>
    /// <param name="mediaProperties">Associative name/value media properties</param>
    public SharedMediaFileInfo (string id, string ownerId, string title, string path, string description, string thumbnailUrl, DateTime date, string sourceId, NameValueCollection mediaProperties) 
      : base(id, ownerId, title, thumbnailUrl, mediaProperties) 
    {
      // Only the shared fields go to the base. Path, description, date and source ID are kept and
      // serialized at this level.
      this.path = path;
      this.description = description;
      this.date = date;
      this.sourceId = sourceId;
    }
    #endregion

    #region Public Functions and Properties
    private string path;
    private string description;
    private DateTime date;
    private string sourceId;
    /// <summary>
    /// No constructor sets this, so it stays 0 until FileSize is assigned. It is still always
    /// serialized and restored.
    /// </summary>
    private ulong size;

    public string Path {
      get {
        return path;
      }
      set {
        path = value;
      }
    }

    public string Description {
      get {
        return description;
      }
      set {
        description = value;
      }
    }

    public DateTime Date {
      get {
        return date;
      }
      set {
        date = value;
      }
    }

    public virtual string SourceId {
      get {
        return sourceId;
      }
      set {
        sourceId = value;
      }
    }

    public ulong FileSize {
      get {
        return size;
      }
      set {
        size = value;
      }
    }
    #endregion

    #region Serialization and Deserialization
    /// <summary>
    /// The order is string, string, DateTime, string, UInt64 and must match GetObjectData. The date
    /// is rebuilt from an Int64 tick count, so it comes back with DateTimeKind.Unspecified.
    /// </summary>
    protected SharedMediaFileInfo (SerializationInfo info, StreamingContext context) 
      : base (info, context) 
    {
      var reader = SerializationReader.GetReader(info, "SharedMediaFileInfo");
      path = reader.ReadString();
      description = reader.ReadString();
      date = reader.ReadDateTime();
      sourceId = reader.ReadString();
      size = reader.ReadUInt64();
    }

    [SecurityPermission(SecurityAction.LinkDemand,Flags=SecurityPermissionFlag.SerializationFormatter)] 
    public override void GetObjectData (SerializationInfo info, StreamingContext context) 
    {
      base.GetObjectData (info, context);

      // This blob sits under "SharedMediaFileInfo", apart from the derived classes' keys, so
      // subclasses can change their layout without touching this one.
      var writer = SerializationWriter.GetWriter();
      writer.Write(path);
      writer.Write(description);
      writer.Write(date);
      writer.Write(sourceId);
      writer.Write(size);
      writer.AddToInfo(info, "SharedMediaFileInfo");
    }
    #endregion
  }
  #endregion

  #region SharedFileMediaFolder
  /// <summary>
  /// All necessary information about the Shared Folder.
  /// </summary>
  [Serializable] 
  public class SharedMediaFolderInfo : AbstractSharedMediaInfo, ISerializable {
    #region Constructors and Destructors
    /// <summary>
    /// All properties initialization.
    /// </summary>
    /// <param name="title">Title of the media</param>
    /// <param name="count">Count of children Files</param>
    public SharedMediaFolderInfo (string id, string ownerId, string title, int count) 
      : this(id, ownerId, title, count, null, null)
    {
    }

    /// <summary>
    /// All properties initialization.
    /// </summary>
    /// <param name="title">Title of the media</param>
    /// <param name="thumbnailUrl">URL of the thumbnail image</param>
    /// <param name="metadata">Associative name/value media properties</param>
    /// <param name="count">Count of children Files</param>
    public SharedMediaFolderInfo (string id, string ownerId, string title, int count, string thumbnailUrl, NameValueCollection metadata) 
      : base (id, ownerId, title, thumbnailUrl, metadata)
    {
      // The four-argument constructor passes null for both thumbnailUrl and metadata.
      this.count = count;
    }
    #endregion

    #region Public Functions and Properties
    private int count;

    public virtual int Count {
      get {
        return count;
      }
      set {
        count = value;
      }
    }

    #region Serialization and Deserialization
    /// <summary>
    /// The base data is read first, then a single Int32 stored under "SharedMediaFolderInfo".
    /// </summary>
    protected SharedMediaFolderInfo (SerializationInfo info, StreamingContext context) 
      : base (info, context) 
    {
      var reader = SerializationReader.GetReader(info, "SharedMediaFolderInfo");
      count = reader.ReadInt32();
    }

    [SecurityPermission(SecurityAction.LinkDemand,Flags=SecurityPermissionFlag.SerializationFormatter)] 
    public override void GetObjectData (SerializationInfo info, StreamingContext context) 
    {
      base.GetObjectData (info, context);

      // The write order must mirror the read in the constructor above.
      var writer = SerializationWriter.GetWriter();
      writer.Write(count);
      writer.AddToInfo(info, "SharedMediaFolderInfo");
    }
    #endregion
    #endregion
  }
  #endregion
  #endregion
}
