// Stand-in for the game's login and game servers: two TCP listeners on 127.0.0.1 that read and write
// the client's framing ([int id][int size][protobuf body]) with the client's NetPackage and NetWorkBuffer.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// The login server (the port the client's GameConfig names) and the gate (the port the login
/// reply hands out). Both serve the one PlayerState of the run; requests are handled one at a time.
/// </summary>
public class Server
{
    public delegate void Handler(Connection conn, NetPackage package);

    private TcpListener mLoginListener;
    private TcpListener mGateListener;
    private Dictionary<int, Handler> mLoginHandlers = new Dictionary<int, Handler>();
    private Dictionary<int, Handler> mGateHandlers = new Dictionary<int, Handler>();
    private List<Connection> mConnections = new List<Connection>();
    private bool mStopped;

    public PlayerState State = new PlayerState();

    public int LoginPort
    {
        get { return ((IPEndPoint)mLoginListener.LocalEndpoint).Port; }
    }

    public int GatePort
    {
        get { return ((IPEndPoint)mGateListener.LocalEndpoint).Port; }
    }

    /// <summary>Starts both listeners; a port of 0 picks a free one.</summary>
    public static Server Start(int loginPort, int gatePort)
    {
        Server server = new Server();
        LoginHandlers.Register(server, server.mLoginHandlers);
        GateHandlers.Register(server, server.mGateHandlers);
        BuildingHandlers.Register(server, server.mGateHandlers);
        ResourceHandlers.Register(server, server.mGateHandlers);
        RewardHandlers.Register(server, server.mGateHandlers);
        ShopHandlers.Register(server, server.mGateHandlers);
        MailHandlers.Register(server, server.mGateHandlers);
        FriendHandlers.Register(server, server.mGateHandlers);
        ChatHandlers.Register(server, server.mGateHandlers);
        RankHandlers.Register(server, server.mGateHandlers);
        TavernHandlers.Register(server, server.mGateHandlers);
        CaptainHandlers.Register(server, server.mGateHandlers);
        HeroHandlers.Register(server, server.mGateHandlers);
        GmHandlers.Register(server, server.mGateHandlers);
        SettingsHandlers.Register(server, server.mGateHandlers);
        ItemHandlers.Register(server, server.mGateHandlers);
        MapHandlers.Register(server, server.mGateHandlers);
        TrapHandlers.Register(server, server.mGateHandlers);
        DefenceHandlers.Register(server, server.mGateHandlers);
        PveHandlers.Register(server, server.mGateHandlers);
        ThroneHandlers.Register(server, server.mGateHandlers);
        KingDefenceHandlers.Register(server, server.mGateHandlers);
        server.mLoginListener = server.Listen(loginPort, server.mLoginHandlers, "login");
        server.mGateListener = server.Listen(gatePort, server.mGateHandlers, "gate");
        return server;
    }

    public void Stop()
    {
        mStopped = true;
        mLoginListener.Stop();
        mGateListener.Stop();
        lock (mConnections)
        {
            foreach (Connection conn in mConnections)
                conn.Close();
            mConnections.Clear();
        }
    }

    /// <summary>Drops the game links (the gate's connections), as a server that loses its clients does; the login
    /// and gate keep listening.</summary>
    public void DropGateLinks()
    {
        lock (mConnections)
        {
            foreach (Connection conn in mConnections.FindAll(c => c.Name == "gate"))
            {
                conn.Close();
                mConnections.Remove(conn);
            }
        }
    }

    /// <summary>As a server that is stopped and started again: the game links drop and the logins' sessions are
    /// gone, while the player's state stays (as a server keeps it in its store), so a reconnect must log in anew.</summary>
    public void Restart()
    {
        DropGateLinks();
        State.LoginRandId = 0;
    }

    public static void Log(string format, params object[] args)
    {
        Console.WriteLine("[server] " + string.Format(format, args));
    }

    private TcpListener Listen(int port, Dictionary<int, Handler> handlers, string name)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Thread thread = new Thread(() => AcceptLoop(listener, handlers, name));
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    private void AcceptLoop(TcpListener listener, Dictionary<int, Handler> handlers, string name)
    {
        while (!mStopped)
        {
            Socket socket;
            try
            {
                socket = listener.AcceptSocket();
            }
            catch (SocketException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            Connection conn = new Connection(socket, name);
            lock (mConnections)
                mConnections.Add(conn);
            Thread thread = new Thread(() => ReceiveLoop(conn, handlers));
            thread.IsBackground = true;
            thread.Start();
        }
    }

    /// <summary>
    /// Reads as the client's SocketNetwork does: each read goes into the NetWorkBuffer, then every
    /// whole package in it is taken out and handled.
    /// </summary>
    private void ReceiveLoop(Connection conn, Dictionary<int, Handler> handlers)
    {
        NetWorkBuffer buffer = new NetWorkBuffer();
        try
        {
            while (true)
            {
                int length = conn.Socket.Receive(buffer.receiveOnceBuff, 0, NetWorkBuffer.kBuffSize - buffer.GetDataSize() - 1, SocketFlags.None);
                if (length <= 0)
                    break;
                buffer.WriteData(length);
                while (true)
                {
                    NetPackage package = new NetPackage();
                    if (package.InitWithNetBytes(buffer) == 0)
                        break;
                    Dispatch(conn, handlers, package);
                }
            }
        }
        catch (SocketException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        Log("{0} connection closed", conn.Name);
        conn.Close();
        lock (mConnections)
            mConnections.Remove(conn);
    }

    private void Dispatch(Connection conn, Dictionary<int, Handler> handlers, NetPackage package)
    {
        Handler handler;
        if (!handlers.TryGetValue(package.Id, out handler))
        {
            Log("{0}: request {1} ({2} bytes) has no handler; no answer", conn.Name, package.Id, package.Body.Length);
            return;
        }
        Log("{0}: request {1}", conn.Name, package.Id);
        lock (State)
        {
            List<PlayerState.Task> unfinished = handlers == mGateHandlers ? RewardHandlers.Unfinished(State) : null;
            handler(conn, package);
            if (unfinished != null)
                RewardHandlers.PushDone(conn, State, unfinished);
        }
    }
}

/// <summary>One client socket; Send frames a message as NetPackage does.</summary>
public class Connection
{
    public Socket Socket;
    public string Name;

    public Connection(Socket socket, string name)
    {
        Socket = socket;
        Name = name;
    }

    public void Send<T>(int id, T msg)
    {
        NetPackage package = new NetPackage();
        package.SetProtoData<T>(id, msg);
        byte[] bytes = package.GetBytes();
        lock (this)
        {
            try
            {
                Socket.Send(bytes);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }
        Server.Log("{0}: reply {1}", Name, id);
    }

    public void Close()
    {
        try
        {
            Socket.Close();
        }
        catch (ObjectDisposedException)
        {
        }
    }
}
