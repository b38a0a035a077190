/*
 * Writes values into an in-memory BinaryWriter. Strings and objects get a type tag byte before
 * them, lists and name-value collections get a count (-1 for null), and types it does not know
 * fall back to BinaryFormatter. AddToInfo then copies all bytes written so far into a
 * SerializationInfo under one key.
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
  /// The SerializationWriter writes data into a buffer in the form that SerializationReader reads.
  /// Numbers and bools go through BinaryWriter as they are.
  /// </summary>
  public class SerializationWriter : BinaryWriter
  {
    /// <summary>
    /// The only way to get a writer is GetWriter, which guarantees that BaseStream is the
    /// MemoryStream that AddToInfo casts to.
    /// </summary>
    private SerializationWriter(Stream s) : base(s)
    {
    }

    public static SerializationWriter GetWriter()
    {
      return new SerializationWriter(new MemoryStream());
    }

    public void AddToInfo(SerializationInfo info, string key)
    {
      // Flush pushes anything still buffered into the stream. ToArray copies every byte whatever
      // the stream's Position is.
      Flush();
      info.AddValue(key, ((MemoryStream)BaseStream).ToArray());
    }

    /// <summary>
    /// This override also catches every string written through the overloads below, so each string
    /// carries a tag. It accepts null, which BinaryWriter.Write(string) would refuse.
    /// </summary>
    public override void Write(string value)
    {
      if (value == null)
      {
        Write((byte)ObjType.nullType);
      }
      else
      {
        Write((byte)ObjType.stringType);
        // The base writes the string's encoded length and then its bytes.
        base.Write(value);
      }
    }

    public void Write(DateTime value)
    {
      // Written as the untagged eight-byte tick count, because the caller already knows the type.
      Write(value.Ticks);
    }

    public void Write(ArrayList list)
    {
      if (list == null)
      {
        // A count of -1 marks a null list, while 0 is an empty one.
        Write(-1);
        return;
      }
      Write(list.Count);
      foreach (object item in list)
      {
        WriteObject(item);
      }
    }

    public void Write(NameValueCollection collection)
    {
      if (collection == null)
      {
        Write(-1);
        return;
      }
      // Count is the number of keys. Get(i) joins several values of one key with commas, and the
      // string override tags a null key or value.
      Write(collection.Count);
      for (int i = 0; i < collection.Count; i++)
      {
        Write(collection.GetKey(i));
        Write(collection.Get(i));
      }
    }

    /// <summary>
    /// Each value is written as one ObjType tag byte and then its data. Boxed values are matched by
    /// exact type, so an int never takes the long branch.
    /// </summary>
    public void WriteObject(object obj)
    {
      if (obj == null)
      {
        Write((byte)ObjType.nullType);
      }
      else if (obj is string)
      {
        // The string override writes its own tag, so no second tag is added here.
        Write((string)obj);
      }
      else if (obj is int)
      {
        Write((byte)ObjType.int32Type);
        Write((int)obj);
      }
      else if (obj is bool)
      {
        Write((byte)ObjType.boolType);
        Write((bool)obj);
      }
      else if (obj is byte)
      {
        Write((byte)ObjType.byteType);
        Write((byte)obj);
      }
      else if (obj is ushort)
      {
        Write((byte)ObjType.uint16Type);
        Write((ushort)obj);
      }
      else if (obj is uint)
      {
        Write((byte)ObjType.uint32Type);
        Write((uint)obj);
      }
      else if (obj is ulong)
      {
        Write((byte)ObjType.uint64Type);
        Write((ulong)obj);
      }
      else if (obj is sbyte)
      {
        Write((byte)ObjType.sbyteType);
        Write((sbyte)obj);
      }
      else if (obj is short)
      {
        Write((byte)ObjType.int16Type);
        Write((short)obj);
      }
      else if (obj is long)
      {
        Write((byte)ObjType.int64Type);
        Write((long)obj);
      }
      else if (obj is char)
      {
        Write((byte)ObjType.charType);
        Write((char)obj);
      }
      else if (obj is float)
      {
        Write((byte)ObjType.singleType);
        Write((float)obj);
      }
      else if (obj is double)
      {
        Write((byte)ObjType.doubleType);
        Write((double)obj);
      }
      else if (obj is decimal)
      {
        Write((byte)ObjType.decimalType);
        Write((decimal)obj);
      }
      else if (obj is DateTime)
      {
        Write((byte)ObjType.dateTimeType);
        Write((DateTime)obj);
      }
      else if (obj is byte[])
      {
        Write((byte)ObjType.byteArrayType);
        // BinaryWriter.Write(byte[]) writes no length, so the length goes first for a reader to
        // know how many bytes follow.
        Write(((byte[])obj).Length);
        Write((byte[])obj);
      }
      else if (obj is char[])
      {
        Write((byte)ObjType.charArrayType);
        // This is the number of chars, and their encoded bytes may be more.
        Write(((char[])obj).Length);
        Write((char[])obj);
      }
      else
      {
        Write((byte)ObjType.otherType);
        // Flush first so that everything written through the writer is in the stream before the
        // formatter writes to it directly.
        Flush();
        (new BinaryFormatter()).Serialize(BaseStream, obj);
      }
    }
  }
}
