using System;
using System.IO;

/// <summary>
/// One network message: an id and a protobuf body. On the wire it is framed as NetWorkBuffer
/// reads it: a 4-byte id, a 4-byte body size (both in BitConverter's byte order), then the body.
/// </summary>
public class NetPackage
{
    private int mId;
    private byte[] mBody = new byte[0];

    public int Id
    {
        get { return mId; }
    }

    public byte[] Body
    {
        get { return mBody; }
    }

    /// <summary>
    /// Serializes msg with protobuf-net as the body of this package.
    /// </summary>
    public void SetProtoData<T>(int id, T msg)
    {
        mId = id;
        using (MemoryStream stream = new MemoryStream())
        {
            ProtoBuf.Serializer.Serialize<T>(stream, msg);
            mBody = stream.ToArray();
        }
    }

    /// <summary>
    /// Deserializes the body as a T; fields the body lacks keep their defaults.
    /// </summary>
    public T GetProtoData<T>()
    {
        using (MemoryStream stream = new MemoryStream(mBody))
        {
            return ProtoBuf.Serializer.Deserialize<T>(stream);
        }
    }

    /// <summary>
    /// The framed bytes to send: id, body size, body.
    /// </summary>
    public byte[] GetBytes()
    {
        byte[] data = new byte[8 + mBody.Length];
        Array.Copy(BitConverter.GetBytes(mId), 0, data, 0, 4);
        Array.Copy(BitConverter.GetBytes(mBody.Length), 0, data, 4, 4);
        Array.Copy(mBody, 0, data, 8, mBody.Length);
        return data;
    }

    /// <summary>
    /// Takes one whole package out of the buffer. Returns the bytes it took (header and body),
    /// or 0 when the buffer does not hold a whole package yet; then nothing is taken.
    /// </summary>
    public int InitWithNetBytes(NetWorkBuffer buffer)
    {
        int available = buffer.GetDataSize();
        if (available < 8)
            return 0;
        int size = buffer.GetPackageSize();
        if (size < 0 || available - 8 < size)
            return 0;
        mId = buffer.GetPackageId();
        mBody = buffer.ReadData(size);
        return 8 + size;
    }
}
