/*
 * Keeps one TCP link to a game server and moves packages over it on two background threads.
 * Connect stores the address and resets the retry state, then starts a connect through
 * AgainSocket. The receive thread fills a NetWorkBuffer and posts parsed packages to NetMsgQueue,
 * while the send thread drains the locked queue that Send fills. When a thread or the connect
 * callback sees the link lost, it schedules ReconnectServer through mTimerId, and ReconnectServer
 * either shows a message and disposes or retries, giving up after two failed attempts.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using System.Net.Sockets;
using System.Net;
using Common.Base;
using NetProto;

public class SocketNetwork
{
    private Socket mSocket;
    private IPAddress mIPAddress;
    private int mPort;
    private Thread mReceiveThread;
    private Thread mSendThread;
    ///网络接受缓冲区
    private NetWorkBuffer mBuffer;
    //网络是否连接
    private bool mIsConnected;
    private IPEndPoint mIPEndPoint;
    /// <summary>
    /// Set by the public Connect and cleared after it has been called once with true; while it is
    /// null, AgainSocket starts Connect through the timer instead of at once.
    /// </summary>
    private Callback<bool> mConnectHandler;
    /// <summary>
    /// Failed-attempt counter: ReconnectServer and a throwing Connect raise it, a successful
    /// connect resets it to 0, and AgainSocket stops at 2.
    /// </summary>
    private int mConnetctTimes;
    private int mTryTimes;
    /// <summary>
    /// Id of the pending ReconnectServer timer, 0 when there is none; each scheduler checks it
    /// first, so a lost link does not queue ReconnectServer again while one is pending.
    /// </summary>
    private uint mTimerId;
    private string mErrStr;
    /// <summary>
    /// Last recorded socket error; ReconnectServer branches on it, and its Fault value sends the
    /// next successful connect through ReconnectNet.
    /// </summary>
    private SocketError mSocketErrorCode;
    //网络状态
    private SocketState mCurState;
    ///发送队列
    private Queue<NetPackage> mQueue = new Queue<NetPackage>();
    private string mIp = string.Empty;

    //0：不可用 1：已连接 2：正在连接 3 :断开
    private enum SocketState
    {
        /// <summary>
        /// While the link flag is down, UNABLE, CONNECTING and AUTONOMOUSLY_DISCONNECT keep both
        /// idle loops from scheduling ReconnectServer; the send loop also skips CONNECT_AGAIN,
        /// while the receive loop keeps reading in that state.
        /// </summary>
        UNABLE = 0,
        CONNECTED = 1,
        CONNECTING = 2,
        DISCONNECT = 3,
        CONNECT_AGAIN = 4, //正在重新连接 只会重连一次 再失败则会断开连接
        AUTONOMOUSLY_DISCONNECT = 5,//手动断开
    }

    public SocketNetwork()
    {
    }

    public void Connect(string ip, uint port, Callback<bool> connectHandler)
    {
        mConnectHandler = connectHandler;
        mIp = ip;
        mPort = (int)port;

        // If the text is not a literal address, the endpoint is null and Connect falls back to
        // resolving the host name with the port.
        if (IPAddress.TryParse(ip, out mIPAddress))
        {
            mIPEndPoint = new IPEndPoint(mIPAddress, mPort);
        }
        else
        {
            mIPEndPoint = null;
            GLogger.LogError("SocketNetwork ip:{0}    port:{1}", ip, mPort);
        }

        // The state is reset to UNABLE before AgainSocket, so a new call is not blocked by the
        // CONNECTING guard left by an earlier attempt.
        mCurState = SocketState.UNABLE;
        mConnetctTimes = 0;
        mSocketErrorCode = 0;
        AgainSocket();

        // Each thread is created only while its reference is null, so repeated calls reuse the
        // running threads, and new ones start after Dispose has nulled them.
        if (mReceiveThread == null)
        {
            mReceiveThread = new Thread(ReceiveThreadRun);
            mReceiveThread.Start();
        }

        if (mSendThread == null)
        {
            mSendThread = new Thread(SendThreadRun);
            mSendThread.Start();
        }
    }

    /// <summary>
    /// Gives up after two failed attempts: mConnetctTimes is raised by ReconnectServer and by a
    /// connect that throws, so the third call reports a disconnect instead of connecting.
    /// </summary>
    private void AgainSocket()
    {
        if (mCurState == SocketState.CONNECTING)
        {
            return;
        }

        // Set before the counter check, so after giving up the state stays CONNECTING: the idle
        // loops schedule nothing, and AgainSocket returns at once until Connect or ReconnectServer
        // resets the state.
        mCurState = SocketState.CONNECTING;

        if (mConnetctTimes > 0 && mConnetctTimes >= 2)
        {
            //连接了两次都不能连接 放弃
            NetController.GetInstance().OnDisconnected();
            return;
        }
        else
        {
            // The old socket is shut down only while the link flag is up; a socket error here is
            // logged and the new connect still goes ahead.
            if (mIsConnected && mSocket != null)
            {
                try
                {
                    mSocket.Shutdown(SocketShutdown.Both);
                    mSocket.Disconnect(false);
                    mSocket.Close();
                }
                catch (SocketException e)
                {
                    GLogger.Log("AgainSocket: {0}", e.Message);
                }
            }
            if (mConnectHandler == null)
            {
                TimerManager.AddTimer(1000, 0, Connect);
            }
            else
            {
                Connect();
            }
        }
    }

    private void Connect()
    {
        mIsConnected = false;
        // A new socket for each attempt; it is passed as AsyncState, so the callback ends the
        // socket that began the connect, not whatever mSocket is by then.
        mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        mSocket.NoDelay = true;
        mSocket.SendTimeout = 8000;
        IAsyncResult result = null;
        try
        {
            if (mIPEndPoint != null)
            {
                result = mSocket.BeginConnect(mIPEndPoint, OnConnectCallBack, mSocket);
            }
            else
            {
                result = mSocket.BeginConnect(mIp, mPort, OnConnectCallBack, mSocket);
            }
        }
        catch (System.Exception e)
        {
            // A synchronous failure counts as a failed attempt and retries through AgainSocket;
            // with the state at UNABLE the guard lets it through, and the counter ends the
            // recursion at 2.
            GLogger.LogError("SocketNetwork Connect:{0}", e.Message);
            mSocket = null;
            mCurState = SocketState.UNABLE;
            mConnetctTimes++;
            AgainSocket();
        }
    }

    private void OnConnectCallBack(IAsyncResult ar)
    {
        Socket socket = (Socket)ar.AsyncState;

        try
        {
            socket.EndConnect(ar);

            if (socket.Connected)
            {
                // Only ReconnectServer's retry branch sets Fault, so this path is a reconnect
                // after a lost link: the link flag stays false and the receive loop reads under
                // CONNECT_AGAIN until ReconnectNetCallback sets the flag.
                if (mSocketErrorCode == SocketError.Fault)
                {
                    // 10014 无效的地址(网络不可用)，重新连接服务器,只重新链接一次
                    mCurState = SocketState.CONNECT_AGAIN;
                    NetController.GetInstance().ReconnectNet(ReconnectNetCallback, ReconnectSend);
                }
                else
                {
                    mIsConnected = socket.Connected;
                    Debug.Log(string.Format("Socket connect {0} succeed", mIp));
                    mCurState = SocketState.CONNECTED;
                    mConnetctTimes = 0;
                }
            }
            else
            {
                mIsConnected = false;
            }
        }
        catch (SocketException err)
        {
            mIsConnected = false;
            mSocketErrorCode = err.SocketErrorCode;
            mErrStr = string.Format("connect error :{0} {1}", err.Message, mSocketErrorCode);

            // The counter is not raised here; ReconnectServer decides whether to retry and raises
            // it at that point.
            if (mTimerId == 0)
            {
                mTimerId = TimerManager.AddTimer(0, 0, ReconnectServer);
            }

        }

        // This method only ever passes true, and the handler is dropped after one call, so
        // failures never reach it from here.
        if (mConnectHandler != null && mIsConnected)
        {
            mConnectHandler(mIsConnected);
            mConnectHandler = null;
        }
    }

    private void ReconnectNetCallback()
    {
        // Completes the CONNECT_AGAIN path and clears Fault and the counter, so a later loss
        // starts a fresh retry cycle.
        mIsConnected = true;
        mCurState = SocketState.CONNECTED;
        mConnetctTimes = 0;
        mSocketErrorCode = 0;
        Debug.Log(string.Format("Socket reconnect {0} succeed", mIp));
    }

    /// <summary>
    /// 重新连接网络时补发发送回调
    /// </summary>
    private void ReconnectSend(NetPackage np)
    {
        // Sends on the current socket asynchronously and outside the send queue, so these packages
        // go out while the link flag is still false.
        byte[] sendBytes = np.GetBytes();
        mSocket.BeginSend(sendBytes, 0, sendBytes.Length, 0, SendCallback, null);
    }

    public void OnConnectionRefused(bool ret)
    {
        // Answer to the refused-connection box from ReconnectServer: true quits the game, false
        // calls ZhuXiaoHandler(true).
        if (ret)
        {
            MonoSingleton<VersionManager>.GetInstance().DoQuitGameHandler(null);
        }
        else
        {
            MonoSingleton<VersionManager>.GetInstance().ZhuXiaoHandler(true);
        }
    }

    private void ReceiveThreadRun()
    {
        mBuffer = new NetWorkBuffer();

        // The loop runs only while this thread is still the stored receive thread; Dispose nulls
        // the reference, so an old loop ends at its next check.
        while (mReceiveThread == Thread.CurrentThread)
        {
            if (mIsConnected || mCurState == SocketState.CONNECT_AGAIN)
            {
                // An error of a socket that a new Connect has already replaced is not the link's.
                Socket socket = mSocket;
                try
                {
                    int recLen = socket.Receive(mBuffer.receiveOnceBuff, 0, 65536, 0);
                    if (recLen > 0)
                    {
                        if (recLen > 65536)
                        {
                            mErrStr = "数据包大小超出范围";
                            continue;
                        }
                        // WriteData appends the bytes just received, then ReadBuf takes out
                        // packages for as long as one parses.
                        mBuffer.WriteData(recLen);
                        ReadBuf(mBuffer);
                    }
                    else
                    {
                        // 解决登录转主城闪断
                        if (mIsConnected && mCurState != SocketState.CONNECTING && socket == mSocket)
                        {
                            // A Receive that returns 0 means the peer closed the link; it is
                            // recorded as ConnectionRefused, so ReconnectServer shows the refusal
                            // box and disposes instead of retrying.
                            mSocketErrorCode = SocketError.ConnectionRefused;
                            mErrStr = string.Format("Network package receive 0 size  code:{0}", mSocketErrorCode);
                            mIsConnected = false;
                        }
                        Thread.Sleep(256);
                    }
                }
                catch (SocketException err)
                {
                    if (mIsConnected && socket == mSocket)
                    {
                        mSocketErrorCode = err.SocketErrorCode;
                        mErrStr = string.Format("SocketReceive err:{0} code{1}", err.Message, mSocketErrorCode);
                        mIsConnected = false;
                    }
                    Thread.Sleep(256);
                }
                catch (ObjectDisposedException)
                {
                    if (mIsConnected && socket == mSocket)
                    {
                        mIsConnected = false;
                    }
                    Thread.Sleep(256);
                }
                Thread.Sleep(5);
            }
            else
            {
                // A manual disconnect (AUTONOMOUSLY_DISCONNECT) schedules no reconnect.
                if (mCurState != SocketState.CONNECTING && mCurState != SocketState.UNABLE && mCurState != SocketState.AUTONOMOUSLY_DISCONNECT)
                {
                    mIsConnected = false;

                    // When mTimerId is 0, ReconnectServer is scheduled; the next pass, a second
                    // later, sees the pending id and adds no second timer.
                    if (mTimerId == 0)
                    {
                        mTimerId = TimerManager.AddTimer(0, 0, ReconnectServer);
                    }
                }
                Thread.Sleep(1000);
            }
        }
    }

    public void Send(NetPackage package)
    {
        GLogger.LogInformation(1, string.Empty, string.Format("send package id={0}", package.Id));
        // Send can be called from any thread; it only queues the package, which goes out once the
        // send thread finds the link flag up.
        lock (mQueue)
        {
            mQueue.Enqueue(package);
        }
    }

    private void SendThreadRun()
    {
        while (mSendThread == Thread.CurrentThread)
        {
            if (mIsConnected)
            {
                // Takes one package per pass, about every 5 ms; the count is read outside the
                // lock, and this loop is the only code that dequeues.
                if (mQueue.Count > 0)
                {
                    NetPackage package;
                    lock (mQueue)
                    {
                        package = mQueue.Dequeue();
                    }

                    try
                    {
                        byte[] datas = package.GetBytes();
                        mSocket.Send(datas);
                        package = null;
                    }
                    catch (SocketException err)
                    {
                        // A package whose send throws is not put back in the queue; the link flag
                        // drops and the idle branch then schedules a reconnect.
                        mSocketErrorCode = err.SocketErrorCode;
                        mErrStr = string.Format("send package err:{0}  code:{1}", err.Message, mSocketErrorCode);
                        Thread.Sleep(256);
                        mIsConnected = false;
                    }
                }
                Thread.Sleep(5);
            }
            else
            {
                if (mCurState != SocketState.CONNECTING && mCurState != SocketState.UNABLE && mCurState != SocketState.AUTONOMOUSLY_DISCONNECT && mCurState != SocketState.CONNECT_AGAIN && mTimerId == 0)
                {
                    mTimerId = TimerManager.AddTimer(0, 0, ReconnectServer);
                }
                Thread.Sleep(1000);
            }
        }
    }


    private void ReconnectServer()
    {
        // Clears the pending timer id first, so a later loss can schedule again, and sets UNABLE
        // so that AgainSocket is not blocked.
        if (mTimerId > 0)
        {
            TimerManager.DelTimer(mTimerId);
        }

        mTimerId = 0;
        mCurState = SocketState.UNABLE;

        switch (mSocketErrorCode)
        {
            // ConnectionRefused, which a zero-byte receive also sets, ends the link: the box
            // offers quit or ZhuXiaoHandler, and Dispose stops both threads without a retry.
            case SocketError.ConnectionRefused:
            {
                // 10061网络状态不佳
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(10122), OnConnectionRefused, Lang.GetUIString(14504), Lang.GetUIString(14503), true);
                Dispose();
                break;
            }
            default:
            {
                mSocketErrorCode = SocketError.Fault;
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(14501), MessageAlertType.BOTTOM);

                // CheckNetwork returns true when the network is unreachable. Example: reachable
                // with the counter at 0 gives 1 and a new attempt; a second failure gives 2, and
                // AgainSocket then calls OnDisconnected.
                if (!CheckNetwork())
                {
                    mConnetctTimes++;
                    AgainSocket();
                }
                else
                {
                    Dispose();
                }

                GLogger.LogError(string.Format("start reconnect server    \n msg:{0}    ", mErrStr), new object[0]);
                break;
            }
        }
    }

    private void SendCallback(IAsyncResult result)
    {
        if (result.IsCompleted)
        {
            Debug.Log("断线重连发送成功！");
        }
    }

    /// <summary>
    /// Ends both threads (each runs while its reference is kept) and clears the queue, so unsent
    /// packages are dropped; a later Connect creates new threads because both references are nulled.
    /// </summary>
    public void Dispose()
    {
        try
        {
            // Set first, so neither idle loop schedules a reconnect while the threads wind down.
            mCurState = SocketState.AUTONOMOUSLY_DISCONNECT;

            if (mReceiveThread != null)
            {
                mReceiveThread = null;
            }

            if (mSendThread != null)
            {
                mSendThread = null;
            }

            if (mSocket != null && mSocket.Connected)
            {
                mSocket.Shutdown(SocketShutdown.Both);
                mSocket.Close();
            }

            if (mQueue != null)
            {
                mQueue.Clear();
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }

        // These resets run even when the block above threw, because the catch only logs.
        mIsConnected = false;
        mSocket = null;
        mIPAddress = null;
        System.GC.Collect();
    }

    public bool Connected()
    {
        // mIsConnected is tested first, so after Dispose, which clears the flag and nulls the
        // socket, the null socket is never read.
        if (mIsConnected && mSocket.Connected)
        {
            return true;
        }
        return false;
    }

    ///读取数据包
    private void ReadBuf(NetWorkBuffer buff)
    {
        // Parses one package per call and recurses while InitWithNetBytes returns a positive size,
        // so one receive can yield several packages, each posted to NetMsgQueue from the receive
        // thread.
        NetPackage package = new NetPackage();
        int dataSize = package.InitWithNetBytes(buff);
        if (dataSize > 0)
        {
            EventArgsNetPackage e = new EventArgsNetPackage(package);
            GLogger.Log("ReceiveCallback Package.Id = {0}  dataSize = {1}", new object[] { e.ID, dataSize });
            MonoSingleton<NetMsgQueue>.GetInstance().AddMsg(e);
            ReadBuf(buff);
        }
    }

    /// <summary>
    /// 检测网络状态
    /// </summary>
    private bool CheckNetwork()
    {
        // Returns true when the device has no connection, and in that case also shows the box
        // whose answer goes to OnDisconnectAlert2.
        NetworkReachability type = Application.internetReachability;

        if (type == NetworkReachability.NotReachable)
        {
            Common.Base.Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(217405), OnDisconnectAlert2, "Setting", null, true);
        }

        return (type == NetworkReachability.NotReachable);
    }

    public void OnDisconnectAlert2(bool ret)
    {
        // true opens the Wi-Fi settings when an SDK interface exists; false quits the game.
        if (ret)
        {
            if (null != SDKFactory.GetInterface)
            {
                SDKFactory.GetInterface.OpenWifiSetting();
            }
        }
        else
        {
            MonoSingleton<VersionManager>.GetInstance().DoQuitGameHandler(null);
        }
    }
}
