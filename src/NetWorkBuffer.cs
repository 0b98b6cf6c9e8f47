/*
 * Holds incoming bytes in a 64 KiB circular buffer and returns messages framed by a 4-byte id and
 * a 4-byte size. WriteData appends bytes staged in receiveOnceBuff at writeIndex. GetPackageId and
 * GetPackageSize peek at the header at readIndex, and ReadData returns the body and moves
 * readIndex past it. Both indices wrap at kBuffSize.
 */
using UnityEngine;
using System.Net.Sockets;

public class NetWorkBuffer
{
	public const int kBuffSize = 65536;
	public byte[] receiveBuff = new byte[kBuffSize];
	public byte[] receiveOnceBuff = new byte[kBuffSize];
	public int readIndex = 0;
	public int writeIndex = 0;
	public Socket socket;
	
	public NetWorkBuffer ()
	{
	}

	/// <summary>
	/// Equal indices read as empty. Wrapped example: readIndex 65534 and writeIndex 10 give 2 + 10
	/// = 12.
	/// </summary>
	public int GetDataSize()
	{
		if (readIndex <= writeIndex)
		{
            return writeIndex - readIndex;
        }
        else
        {
            return kBuffSize - readIndex + writeIndex;
        }
	}

	/// <summary>
	/// Uses host byte order. With readIndex 65534 the int is split: 2 bytes come from the end, then
	/// 2 from index 0.
	/// </summary>
	public int GetPackageId()
	{
		byte[] data = new byte[sizeof(int)];
		if(readIndex > kBuffSize - sizeof(int))
		{
			System.Array.Copy(receiveBuff, readIndex, data, 0, kBuffSize - readIndex);
			System.Array.Copy(receiveBuff, 0, data, kBuffSize - readIndex, sizeof(int) - (kBuffSize - readIndex));
		}
		else
			System.Array.Copy(receiveBuff, readIndex, data, 0, sizeof(int));
		return System.BitConverter.ToInt32(data, 0);
	}

	public int GetPackageSize()
	{
		byte[] data = new byte[sizeof(int)];
		int start = readIndex + sizeof(int);
		if (start >= kBuffSize)
			start -= kBuffSize;
		if(start > kBuffSize - sizeof(int))
		{
			System.Array.Copy(receiveBuff, start, data, 0, kBuffSize - start);
			System.Array.Copy(receiveBuff, 0, data, kBuffSize - start, sizeof(int) - (kBuffSize - start));
		}
		else
			System.Array.Copy(receiveBuff, start, data, 0, sizeof(int));
		return System.BitConverter.ToInt32(data, 0);
	}

	/// <summary>
	/// Size counts body bytes only, and the 8 header bytes must also be buffered, or
	/// ArgumentOutOfRangeException is thrown.
	/// </summary>
	public byte[] ReadData(int size)
	{
		if (size < 0 || size > GetDataSize() - 8)
			throw new System.ArgumentOutOfRangeException("size");
		byte[] data = new byte[size];
		int start = ((readIndex + 8) <= kBuffSize ) ? (readIndex + 8) : (readIndex + 8 - kBuffSize);
		if (start + size > kBuffSize)
		{
			System.Array.Copy(receiveBuff, start, data, 0, kBuffSize - start);
			System.Array.Copy(receiveBuff, 0, data, kBuffSize - start, size - (kBuffSize - start));
		}
		else
			System.Array.Copy(receiveBuff, start, data, 0, size);
		readIndex += size + 8;
		if (readIndex >= kBuffSize)
			readIndex -= kBuffSize;
		return data;
	}

	/// <summary>
	/// An exact fit to the end takes the wrap branch, copies nothing to the front and leaves
	/// writeIndex at 0.
	/// </summary>
	public void WriteData(int size)
	{
		if (writeIndex + size >= kBuffSize)
		{
			System.Array.Copy(receiveOnceBuff, 0, receiveBuff, writeIndex, kBuffSize - writeIndex);
			System.Array.Copy(receiveOnceBuff, kBuffSize - writeIndex, receiveBuff, 0, size - (kBuffSize - writeIndex));
			writeIndex = size - (kBuffSize - writeIndex);
		}
		else
		{
			System.Array.Copy(receiveOnceBuff, 0, receiveBuff, writeIndex, size);
			writeIndex += size;
		}
	}
}
