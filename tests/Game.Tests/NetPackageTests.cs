/*
 * Tests that a NetPackage written as bytes reads back equal through a NetWorkBuffer, including
 * when the buffer's indices sit near kBuffSize and when the bytes arrive in two parts. They also
 * test that a SocketNetwork reaches a host name's port after an earlier connect to a literal
 * address.
 */
using System;
using System.Net;
using System.Net.Sockets;
using NetProto;
using Xunit;

public class NetPackageTests
{
    /// <summary>
    /// Both indices start at startIndex, so the package's bytes are written from that point in the
    /// buffer. The read must return the whole length and leave a data size of 0, which shows that
    /// one package took every byte written.
    /// </summary>
    private static NetPackage RoundTrip(NetPackage sent, int startIndex)
    {
        NetWorkBuffer buffer = new NetWorkBuffer();
        buffer.readIndex = startIndex;
        buffer.writeIndex = startIndex;
        byte[] bytes = sent.GetBytes();
        // Each write is staged at the start of receiveOnceBuff, and WriteData then adds that many
        // bytes to the buffer.
        Array.Copy(bytes, buffer.receiveOnceBuff, bytes.Length);
        buffer.WriteData(bytes.Length);
        NetPackage received = new NetPackage();
        Assert.Equal(bytes.Length, received.InitWithNetBytes(buffer));
        Assert.Equal(0, buffer.GetDataSize());
        return received;
    }

    [Theory]
    [InlineData(0)]
    [InlineData(NetWorkBuffer.kBuffSize - 2)]   // id straddles the end of the ring buffer
    [InlineData(NetWorkBuffer.kBuffSize - 6)]   // size straddles it
    [InlineData(NetWorkBuffer.kBuffSize - 12)]  // body straddles it
    public void MessageReadsBackEqualThroughTheBuffer(int startIndex)
    {
        msg_c2g_change_name msg = new msg_c2g_change_name();
        msg.guid = 1234567890123UL;
        msg.name = "Arthur";
        NetPackage sent = new NetPackage();
        sent.SetProtoData(10003, msg);

        NetPackage received = RoundTrip(sent, startIndex);

        Assert.Equal(10003, received.Id);
        msg_c2g_change_name back = received.GetProtoData<msg_c2g_change_name>();
        Assert.Equal(msg.guid, back.guid);
        Assert.Equal("Arthur", back.name);
    }

    [Fact]
    public void HalfAPackageIsLeftInTheBufferUntilTheRestArrives()
    {
        msg_c2g_change_name msg = new msg_c2g_change_name();
        msg.guid = 7;
        msg.name = "Merlin";
        NetPackage sent = new NetPackage();
        sent.SetProtoData(10003, msg);
        byte[] bytes = sent.GetBytes();

        NetWorkBuffer buffer = new NetWorkBuffer();
        // Only 10 bytes arrive at first, so the read returns 0. The second half is staged from
        // index 0 again, and the full-length read afterwards shows the first 10 bytes were kept.
        Array.Copy(bytes, buffer.receiveOnceBuff, 10);
        buffer.WriteData(10);
        Assert.Equal(0, new NetPackage().InitWithNetBytes(buffer));

        Array.Copy(bytes, 10, buffer.receiveOnceBuff, 0, bytes.Length - 10);
        buffer.WriteData(bytes.Length - 10);
        NetPackage received = new NetPackage();
        Assert.Equal(bytes.Length, received.InitWithNetBytes(buffer));
        Assert.Equal("Merlin", received.GetProtoData<msg_c2g_change_name>().name);
    }

    /// <summary>A connect to a host name after one to a literal address goes to that host's port, not to the
    /// earlier server.</summary>
    [Fact]
    public void ASocketConnectsToAHostNameAfterALiteralAddress()
    {
        TcpListener login = new TcpListener(IPAddress.Loopback, 0);
        TcpListener gate = new TcpListener(IPAddress.Loopback, 0);
        login.Start();
        gate.Start();
        SocketNetwork network = new SocketNetwork();
        // Each connect callback releases the semaphore once, so each Wait blocks for up to five
        // seconds until that connect reports.
        System.Threading.SemaphoreSlim connects = new System.Threading.SemaphoreSlim(0);
        try
        {
            network.Connect("127.0.0.1", (uint)((IPEndPoint)login.LocalEndpoint).Port, connected => connects.Release());
            Assert.True(connects.Wait(5000));
            network.Connect("localhost", (uint)((IPEndPoint)gate.LocalEndpoint).Port, connected => connects.Release());
            Assert.True(connects.Wait(5000));
            // Pending is true only if a connection reached the gate's listener rather than the
            // login's.
            Assert.True(gate.Pending());
        }
        finally
        {
            network.Dispose();
            login.Stop();
            gate.Stop();
        }
    }
}
