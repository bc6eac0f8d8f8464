/*
 * PutBytes appends bytes, and reads return them in order from a cursor, decoding ints and floats
 * as little-endian. Bytes that have been read stay in the list. There is no length check, so a
 * read past the end throws from GetRange.
 */
using System.Buffers.Binary;
using System.Collections.Generic;

/// <summary>
/// 字节缓冲：顺序读取地图文件（小端）
/// </summary>
public class IoBuffer
{
    private List<byte> buf = new List<byte>();
    private int pos = 0;

    public void PutBytes(byte[] bytes)
    {
        buf.AddRange(bytes);
    }

    private byte[] Take(int len)
    {
        byte[] b = buf.GetRange(pos, len).ToArray();
        pos += len;
        return b;
    }

    public byte GetByte()
    {
        return Take(1)[0];
    }

    public bool GetBool()
    {
        return GetByte() != 0;
    }

    public int GetInt()
    {
        return BinaryPrimitives.ReadInt32LittleEndian(Take(4));
    }

    public float GetFloat()
    {
        return BinaryPrimitives.ReadSingleLittleEndian(Take(4));
    }
}
