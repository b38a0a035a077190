/*
 * Reads back the byte arrays that the media classes store in a SerializationInfo. Each
 * deserialization constructor calls GetReader with its own class name as the key, then reads its
 * fields in exactly the order its GetObjectData wrote them, after the base class has read its own
 * block. Strings and objects begin with an ObjType tag byte. Arrays and collections begin with an
 * Int32 count, where a negative count means null.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Specialized;

namespace WelsaRio.Util
{
  /// <summary>
  /// The SerializationReader provides support for reading serialized data from a buffer.
  /// It simple interprets the serialized data stored in the byte array.
  /// </summary>
  public class SerializationReader : BinaryReader
  {
    private SerializationReader(Stream s) : base(s)
    {
    }

    /// <summary>
    /// SerializationInfo.GetValue throws if no entry exists under key, so the key must match the
    /// one passed to AddToInfo when the object was written.
    /// </summary>
    public static SerializationReader GetReader(SerializationInfo info, string key)
    {
      byte[] serializedData = (byte[])info.GetValue(key, typeof(byte[]));

      return SerializationReader.GetReader(serializedData);
    }

    public static SerializationReader GetReader(byte[] buffer)
    {
      return new SerializationReader(new MemoryStream(buffer));
    }
    /// <summary>
    /// Reads one tag byte first. Only stringType is followed by a length-prefixed string. Any other
    /// tag returns null and consumes nothing more.
    /// </summary>
    public override string ReadString()
    {
      ObjType type = (ObjType)ReadByte();
      
      if (type == ObjType.stringType)
      {
        return base.ReadString();
      }
      else
        return null;
    }

    /// <summary>
    /// The Int32 prefix decides the result: for example, 3 reads three bytes, 0 gives an empty
    /// array and -1 gives null.
    /// </summary>
    public byte[] ReadByteArray()
    {
      int len = ReadInt32();
      if(len > 0)
        return ReadBytes(len);
      else if (len < 0)
        return null;
      else
        return new Byte[] {};
    }

    public char[] ReadCharArray()
    {
      int len = ReadInt32();
      if(len > 0)
        return ReadChars(len);
      else if (len < 0)
        return null;
      else
        return new Char[] {};
    }

    /// <summary>
    /// The value is read as a tick count, so the returned DateTime has DateTimeKind.Unspecified.
    /// </summary>
    public DateTime ReadDateTime()
    {
      return new DateTime(ReadInt64());
    }

    public ArrayList ReadArrayList()
    {
      int count = ReadInt32();
      if (count < 0)
        return null;
      ArrayList result = new ArrayList(count);
      
      for (int i = 0; i < count; i++)
      {
        result.Add(ReadObject());
      }
      return result;
    }

    public NameValueCollection ReadNameValueCollection()
    {
      int count = ReadInt32();
      if (count < 0)
        return null;
      NameValueCollection result = new NameValueCollection(count);
      
      for (int i = 0; i < count; i++)
      {
        // C# evaluates the indexer argument before the assigned value, so the key's tagged string
        // is read before the value's.
        result[ReadString()] = ReadString();
      }
      return result;
    }

    /// <summary>
    /// The tag byte picks which primitive read follows. An unrecognised tag returns null after
    /// consuming only that byte.
    /// </summary>
    public object ReadObject()
    {
      switch ((ObjType) ReadByte())
      {
        case ObjType.stringType:
        {
          return base.ReadString();
        }
        case ObjType.int32Type:
        {
          return ReadInt32();
        }
        case ObjType.boolType:
        {
          return ReadBoolean();
        }
        case ObjType.byteType:
        {
          return ReadByte();
        }
        case ObjType.uint16Type:
        {
          return ReadUInt16();
        }
        case ObjType.uint32Type:
        {
          return ReadUInt32();
        }
        case ObjType.uint64Type:
        {
          return ReadUInt64();
        }
        case ObjType.sbyteType:
        {
          return ReadSByte();
        }
        case ObjType.int16Type:
        {
          return ReadInt16();
        }
        case ObjType.int64Type:
        {
          return ReadInt64();
        }
        case ObjType.charType:
        {
          return ReadChar();
        }
        case ObjType.singleType:
        {
          return ReadSingle();
        }
        case ObjType.doubleType:
        {
          return ReadDouble();
        }
        case ObjType.decimalType:
        {
          return ReadDecimal();
        }
        case ObjType.dateTimeType:
        {
          return ReadDateTime();
        }
        case ObjType.byteArrayType:
        {
          return ReadByteArray();
        }
        case ObjType.charArrayType:
        {
          return ReadCharArray();
        }
        case ObjType.otherType:
        {
          // BinaryFormatter continues from the current position of the underlying stream and
          // consumes the rest of this object's encoding.
          return (new BinaryFormatter()).Deserialize(base.BaseStream);
        }
        default:
          return null;
      }
    }
  }
}
