/*
 * Runs the client's login handshake over one shared SocketNetwork. The client connects to the
 * login server, sends a login request, and on success stores rand_id and guid and reconnects the
 * same socket object to the gate address from the reply. It then sends a login check and
 * broadcasts "G2CLOGIN_CHECK_OK" once the gate accepts it. Responses arrive through handlers that
 * the constructor registers with NetMsgQueue. Every failure path shows a message box and closes
 * the socket. OnDisconnected adds a timed fallback that restarts through VersionManager.
 */
using System;
using Common.Base;
using Common.Utils;
using NetProto;
using UnityEngine;

public class NetController : Singleton<NetController>
{
    private string UID;
    /// <summary>
    /// Copied into the wid field of every login request built by SendC2LLogin.
    /// </summary>
    public uint WID;

    public string C2AIP = "192.168.117.86";
    public uint C2APort = 8081;
    /// <summary>
    /// Defaults for the login server. When Util.isReleaseVersion() is true, both ConnectLoginServer
    /// methods replace C2LIP and C2LPort with values from GlobalConfig before connecting.
    /// </summary>
    public string C2LIP = "192.168.117.86";
    public uint C2LPort = 8083;

    /// <summary>
    /// One socket serves both the login phase and the gate phase. It is created lazily by the
    /// connect methods and disposed and set to null by CloseAll, after which the next connect
    /// builds a new one.
    /// </summary>
    private SocketNetwork mNetworkGate;

    /// <summary>
    /// Set by ReconnectNet and invoked only when a reconnect reply reports success; a later
    /// ReconnectNet call replaces it.
    /// </summary>
    private Callback mReconnectNetCallBack;
    /// <summary>
    /// Routes three incoming message ids to their handlers as soon as the instance is constructed.
    /// </summary>
    public NetController()
    {
        NetMsgQueue.AddHandler(1100, OnLoginResponse);
        NetMsgQueue.AddHandler(20001, OnGateCheckResponse);
        NetMsgQueue.AddHandler(20098, OnReconnectNetResponse);
    }

    #region Handler
    private void OnReconnectNetResponse(object sender, EventArgs pk)
    {
        NetPackage package = (pk as EventArgsNetPackage).package;
        msg_g2c_reconnect msg = package.GetProtoData<msg_g2c_reconnect>();
        if (msg.result == msg_g2c_reconnect.ret_status.success)
        {
            if (mReconnectNetCallBack != null)
                mReconnectNetCallBack();
        }
        else
        {
            // A failed reconnect takes the same path as a lost connection: the socket is closed
            // and the disconnect box is shown.
            OnDisconnected();
        }
    }
    #endregion
    /// <summary>
    /// Builds the reconnect request from the current guid but hands it to sendCall instead of
    /// mNetworkGate, so the caller decides how the request is sent.
    /// </summary>
    public void ReconnectNet(Callback call, Callback<NetPackage> sendCall)
    {
        mReconnectNetCallBack = call;
        msg_c2g_reconnect c2g_reconnect = new msg_c2g_reconnect();
        c2g_reconnect.guid = PlayerManager.GetInstance().guid;
        NetPackage package = new NetPackage();
        package.SetProtoData<msg_c2g_reconnect>(10098, c2g_reconnect);
        sendCall(package);
    }

    public SocketNetwork GetNetworkGate()
    {
        return mNetworkGate;
    }

    /// <summary>
    /// When no socket exists, the package is dropped without any error.
    /// </summary>
    public void SendInternal(NetPackage package)
    {
        if (mNetworkGate != null)
            mNetworkGate.Send(package);
    }

    /// <summary>
    /// The steps run in this order: unlock the screen, close the socket, close any open message box
    /// and then show the disconnect box. The timer added afterwards calls OnDisconnectAlert(true),
    /// the same path as a true answer to the box, and nothing here cancels it.
    /// </summary>
    public void OnDisconnected()
    {
        GLogger.LogErrInfo("network", "initiative to disconnect network!");
        LockCanvasManager.GetInstance().UnlockScreen();
        this.CloseAll();
        MessageBoxManager.GetInstance().CloseMessageBox();
        MessageBoxManager.GetInstance().ShowMessageBox(Lang.GetUIString(214501), OnDisconnectAlert, Lang.GetUIString(14503), null, true);
        TimerManager.AddTimer(4000, 0, OnReloadTimer);
    }

    private void OnReloadTimer()
    {
        this.OnDisconnectAlert(true);
    }

    /// <summary>
    /// Here true leads to ZhuXiaoHandler(true) and false quits the game. The two login failure
    /// handlers below map these the other way round.
    /// </summary>
    public void OnDisconnectAlert(bool ret)
    {
        if (ret)
        {
            VersionManager.GetInstance().ZhuXiaoHandler(true);
        }
        else
        {
            VersionManager.GetInstance().DoQuitGameHandler(null);
        }
    }

    public void ConnectLoginServerForLogin()
    {
        if (Util.isReleaseVersion())
        {
            // 更新Ip/Port
            C2LIP = GlobalConfig.GetInstance().LoginServerHost;
            C2LPort = (uint)GlobalConfig.GetInstance().LoginServerPort;
        }

        if (mNetworkGate == null)
            mNetworkGate = new SocketNetwork();
        GLogger.LogInformation(DebugFilter.Information1, "network", "连接L服务器22");
        mNetworkGate.Connect(C2LIP, C2LPort, ConnectLCallback);
    }

    /// <summary>
    /// A failed connect is only logged; there is no retry.
    /// </summary>
    private void ConnectLCallback(bool connect)
    {
        if (connect)
            SendC2LLogin();
        else
            GLogger.Log("服务器没连接上");
    }

    /// <summary>
    /// Same connect sequence as ConnectLoginServerForLogin, but on connect it asks for the notice
    /// instead of logging in.
    /// </summary>
    public void ConnectLoginServerForRequestAnnouncement()
    {
        if (Util.isReleaseVersion())
        {
            // 更新Ip/Port
            C2LIP = GlobalConfig.GetInstance().LoginServerHost;
            C2LPort = (uint)GlobalConfig.GetInstance().LoginServerPort;
        }

        if (mNetworkGate == null)
            mNetworkGate = new SocketNetwork();
        GLogger.LogInformation(DebugFilter.Information1, "network", "连接L服务器11");
        mNetworkGate.Connect(C2LIP, C2LPort, RequestAnnouncement);
    }

    /// <summary>
    /// Sends the notice request on the shared socket, so a connect method must have created
    /// mNetworkGate first.
    /// </summary>
    public void RequestAnnouncement(bool connect)
    {
        msg_c2l_notice c2l_Notice = new msg_c2l_notice();
        c2l_Notice.time_stamp = 0;
        NetPackage package = new NetPackage();
        package.SetProtoData<msg_c2l_notice>(1001, c2l_Notice);
        mNetworkGate.Send(package);
    }

    public void SendC2LLogin()
    {
        msg_c2l_login c2l_login = new msg_c2l_login();
        c2l_login.uid = PlayerManager.GetInstance().Uid;
        string versionStr = Common.Base.MonoSingleton<MonoUtil>.GetInstance().GetClientVersion();
        // Builds that are not release builds prefix the client version with "nw_" before sending
        // it.
        if (!Util.isReleaseVersion())
        {
            versionStr = "nw_" + versionStr;
        }
        c2l_login.version = versionStr;
        //id是服务器分的大区id
        c2l_login.wid = this.WID;
        ////serialid是设备的唯一Id
        c2l_login.serialid = Common.Base.MonoSingleton<MonoUtil>.GetInstance().GetDeviceID();
        NetPackage package = new NetPackage();
        package.SetProtoData<msg_c2l_login>(1000, c2l_login);
        mNetworkGate.Send(package);

        GLogger.LogInformation(DebugFilter.Information1, "network", String.Format("连接L成功，登录ing   uid:{0}", c2l_login.uid));
    }

    private void OnGetUID(object sender, EventArgs pk)
    {
    }

    private void ConnectLoginCallback(object sender, EventArgs args)
    {
    }

    //app登录
    private void OnLoginResponse(object sender, EventArgs pk)
    {
        // On success, rand_id and guid are stored before the gate connect starts, because
        // ConnectGateCallback reads both from PlayerManager. LocalStorage.PreFix is also keyed to
        // the new guid.
        msg_l2c_login msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_l2c_login>();
        GLogger.LogInformation(DebugFilter.Information1, "network", "登录信息： guid = " + msg.guid + ", L2C.ip = " + msg.ip + ", L2C.port = " + msg.port + ", L2C.status = " + msg.status);
        if (msg.status == msg_l2c_login.ret_status.success)
        {
            PlayerManager.GetInstance().login_ret_rand_id = msg.rand_id;
            PlayerManager.GetInstance().guid = msg.guid;

            LocalStorage.PreFix = PlayerManager.GetInstance().guid.ToString();

            if (mNetworkGate == null)
                mNetworkGate = new SocketNetwork();
            GLogger.LogInformation(DebugFilter.Information1, "network", "开始连接G");
            mNetworkGate.Connect(msg.ip, msg.port, ConnectGateCallback);

            // Only for the "000" platform type is the uid returned by the server adopted and saved
            // in PlayerPrefs under UILogin.GUTST_UUID_KEY.
            if (PlayerManager.GetInstance().CurPlatfromType == "000")// guast
            {
                PlayerManager.GetInstance().Uid = msg.uid;
                PlayerPrefs.SetString(UILogin.GUTST_UUID_KEY, msg.uid);
            }

            // guid需要再转换一次，用于防作弊
            if (msg.guid != 0)
            {
                // The converted guid is only written to the log here.
                string newGuid = PlayerManager.GetInstance().GetShortGuid();
                GLogger.LogInformation(DebugFilter.Information1, "network", "转换后guid = " + newGuid);
            }
        }
        else
        {
            GLogger.LogErrInfo("network", "登录信息拉取失败");

            // 显示服务器登陆失败的原因
            int stringID = 110000 + (int)msg.status;
            if (!Lang.HasStringId(stringID))
            {
                stringID = 10000;
            }

            string alertContent = string.Empty;
            string leftBtnText = string.Empty;
            Callback<bool> alertCallback = null;
            bool alertFlag = false;

            // A version_app_update status gets upgrade texts from rawTextTable and
            // OnGoVersionUpgrade, with false as the final box argument. Every other status gets
            // Lang texts, OnL2CLoginFailedHandler and true.
            if (msg.status == msg_l2c_login.ret_status.version_app_update)
            {
                // 版本升级
                alertContent = TableDataManager.GetInstance().rawTextTable.GetString(10032, "helpremarks");
                leftBtnText = TableDataManager.GetInstance().rawTextTable.GetString(10033, "helpremarks");
                alertCallback = OnGoVersionUpgrade;
                alertFlag = false;
            }
            else
            {
                alertContent = Lang.GetUIString(14504);
                leftBtnText = Lang.GetUIString(14503);
                alertCallback = OnL2CLoginFailedHandler;
                alertFlag = true;
            }

            string failMsg = Lang.GetString(stringID);
            // The box is shown first, and the socket is closed immediately afterwards.
            MessageBoxManager.GetInstance().ShowMessageBox(failMsg, alertCallback, alertContent, leftBtnText, alertFlag);
            // 断线
            this.CloseAll();
        }
    }
    /// <summary>
    /// The button result is ignored. The game quits only if the SDK reports that the app version
    /// was not updated.
    /// </summary>
    private void OnGoVersionUpgrade(bool ok)
    {
        if (SDKFactory.GetInterface != null)
        {
            bool uped = SDKFactory.GetInterface.UpdatedAppVersion();
            if (!uped)
            {
                VersionManager.GetInstance().DoQuitGameHandler(null);
            }
        }
        else
        {
            GLogger.LogError("Unsupported platform");
        }
    }

    private void OnL2CLoginFailedHandler(bool ok)
    {
        if (ok)
        {
            VersionManager.GetInstance().DoQuitGameHandler(null);
        }
        else
        {
            VersionManager.GetInstance().ZhuXiaoHandler(true);
        }
    }

    /// <summary>
    /// Sends the login check with the rand_id and guid that OnLoginResponse stored. The connect
    /// result is not read.
    /// </summary>
    private void ConnectGateCallback(bool connent)
    {
        msg_c2g_login_check c2g_login_check = new msg_c2g_login_check();
        c2g_login_check.rand_id = PlayerManager.GetInstance().login_ret_rand_id;
        c2g_login_check.guid = PlayerManager.GetInstance().guid;
        NetPackage package = new NetPackage();
        package.SetProtoData<msg_c2g_login_check>(10001, c2g_login_check);
        mNetworkGate.Send(package);
        GLogger.LogInformation(DebugFilter.Information1, "network", "检查登录信息");
    }

    private void OnGateCheckResponse(object sender, EventArgs pk)
    {
        NetPackage package = (pk as EventArgsNetPackage).package;
        msg_g2c_login_check msg = package.GetProtoData<msg_g2c_login_check>();
        if (msg.result == msg_g2c_login_check.ret_status.success)
        {
            GLogger.LogInformation(DebugFilter.Information1, "network", "检查登录信息成功");
            Messenger.Broadcast("G2CLOGIN_CHECK_OK");
        }
        else
        {
            GLogger.LogErrInfo("network", "检查登录信息失败");

            //显示服务器登陆失败的原因
            int stringID = 2000100 + (int)msg.result;
            if (!Lang.HasStringId(stringID))
            {
                stringID = 10000;
            }
            String failMsg = Lang.GetString(stringID);
            MessageBoxManager.GetInstance().ShowMessageBox(failMsg, OnLoginCheckFailedHandler, Lang.GetUIString(14504), Lang.GetUIString(14503), true);
            //断线
            this.CloseAll();
        }
    }

    private void OnLoginCheckFailedHandler(bool ok)
    {
        if (ok)
        {
            VersionManager.GetInstance().DoQuitGameHandler(null);
        }
        else
        {
            VersionManager.GetInstance().ZhuXiaoHandler(true);
        }
    }

    public bool NetworkGateIsNull()
    {
        return mNetworkGate == null;
    }

    /// <summary>
    /// After this, Connected() returns false, SendInternal drops packages and the next connect
    /// creates a new socket.
    /// </summary>
    public void CloseAll()
    {
        if (mNetworkGate != null)
        {
            mNetworkGate.Dispose();
            mNetworkGate = null;
        }
    }

    public bool Connected()
    {
        if (mNetworkGate != null && mNetworkGate.Connected())
            return true;

        return false;
    }

    /// <summary>
    /// Static shortcut that wraps the message in a NetPackage and sends it through the singleton's
    /// SendInternal, so the message is also dropped when there is no socket.
    /// </summary>
    public static void Send<T>(int id, T package, bool lockScreen = true)
    {
        NetPackage pkg = new NetPackage();
        pkg.SetProtoData<T>(id, package);
        NetController.GetInstance().SendInternal(pkg);
    }

    public override void OnUninitSingleton()
    {
    }
}
