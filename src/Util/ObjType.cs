/*
 * Internal byte-based enumeration tagging kinds of values, numbered consecutively from nullType at
 * 0 through primitives, strings, dates and arrays to otherType at 18.
 */
namespace WelsaRio.Util
{
    internal enum ObjType : byte
    {
        nullType = 0,
        boolType,
        byteType,
        uint16Type,
        uint32Type,
        uint64Type,
        sbyteType,
        int16Type,
        int32Type,
        int64Type,
        charType,
        stringType,
        singleType,
        doubleType,
        decimalType,
        dateTimeType,
        byteArrayType,
        charArrayType,
        otherType
    }
}
