/*
 * Wraps the Facebook Unity SDK for login, sharing, invites and logout. InitAndLogin initializes
 * the SDK if needed. OnInitComplete then either reuses a cached access token or asks for read
 * permissions, and LoginCallBack sends a successful login to OnLoginHandler. OnLoginHandler stores
 * Uid and Session in PlayerManager and queries the Graph API, and UserDatacallback broadcasts the
 * final SDK_LOGIN_RESULT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using Common.Base;
using Facebook.Unity;

public class FaceBookSDK
{
    public static void InitAndLogin()
    {
        GLogger.LogInformation(LogTag.FaceBook, "Init run");
        // FB.Init is asynchronous and calls OnInitComplete itself; an already initialized SDK goes
        // straight to the same step, so login starts either way.
        if (!FB.IsInitialized)
        {
            FB.Init(OnInitComplete, OnHideUnity);
        }
        else
        {
            OnInitComplete();
        }
    }

    public static void ShareLink(string shareLink)
    {
        FacebookDelegate<IShareResult> callback = new FacebookDelegate<IShareResult>(ShareCallBack);
        FB.ShareLink(new Uri(shareLink), callback: callback);
    }

    public static void ShareImg(int id)
    {
        var shareTable = TableDataManager.GetInstance().shareTable;
        var shareLink = shareTable.GetString(id, "link");
        var title = shareTable.GetString(id, "title");
        var content = shareTable.GetString(id, "content");
        var url = shareTable.GetString(id, "url");
        // The share event below is sent right after this request, before ShareCallBack reports an
        // outcome, so it is logged even for cancelled or failed shares.
        FB.ShareLink(new Uri(shareLink), title, content, new Uri(url), new FacebookDelegate<IShareResult>(ShareCallBack));

        var dic = new Dictionary<string, string>();
        dic.Add(FirebaseAnalytics.Param.CONTENT_TYPE, "Facebook");
        dic.Add(FirebaseAnalytics.Param.ITEM_ID, id.ToString());

        SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.SHARE, JsonMapper.ToJson(dic));
    }

    public static void ShareWithSb(string feedTo, string feedLink, string feedTitle, string subtitle, string feedDesc, string feedImage, string feedMediaSource)
    {
        // A null or empty link or image becomes a null Uri instead of reaching the Uri
        // constructor, which throws on an empty string.
        Uri fLink = !string.IsNullOrEmpty(feedLink) ? new Uri(feedLink) : null;
        Uri fImage = !string.IsNullOrEmpty(feedImage) ? new Uri(feedImage) : null;
        FB.FeedShare(feedTo, fLink, feedTitle, subtitle, feedDesc, fImage, feedMediaSource, new FacebookDelegate<IShareResult>(ShareCallBack));
    }

    public static void Logout()
    {
        // Does nothing unless the SDK is initialized and a user is logged in.
        if (!FB.IsInitialized || !FB.IsLoggedIn) return;

        FB.LogOut();
    }

    public static void Invite(string appUrl, string imgUrl, FacebookDelegate<IAppInviteResult> callback)
    {
        FB.Mobile.AppInvite(new Uri(appUrl), new Uri(imgUrl), callback);
    }

    #region 回调
    static void ShareCallBack(IShareResult result)
    {
        if (result == null)
        {
            GLogger.LogInformation(LogTag.FaceBook, "ShareCallBack Null");
            return;
        }
        // Only success is logged; a result carrying an Error produces no log line.
        if (string.IsNullOrEmpty(result.Error))
        {
            GLogger.LogInformation(LogTag.FaceBook, "share succeed，post id:" + result.PostId);
        }
    }

    static void LoginCallBack(ILoginResult result)
    {
        // A null result is only logged, so no SDK_LOGIN_RESULT is broadcast in this case.
        if (result == null)
            GLogger.LogInformation(LogTag.FaceBook, "Login Response Null");
        else if (FB.IsLoggedIn)
        {
            AccessToken token = AccessToken.CurrentAccessToken;
            OnLoginHandler(token);
        }
        else
        {
            GLogger.Log("Login callback err:" + result.Error);
            // The failure path logs out and broadcasts false, so listeners learn of the failed
            // login without any Graph request.
            Logout();
            Messenger.Broadcast(MessageId.SDK_LOGIN_RESULT, false);
        }
    }

    static void OnLoginHandler(AccessToken aToken)
    {
        GLogger.Log(aToken.ToJson());
        // Uid is the token's UserId prefixed with "100", e.g. UserId 12345 gives Uid 10012345.
        PlayerManager.GetInstance().Uid = string.Format("{1}{0}", aToken.UserId, "100");
        PlayerManager.GetInstance().Session = aToken.TokenString;
        // A successful login is reported only once this Graph request answers in UserDatacallback.
        FB.API("me?fields=name,email,gender,birthday", HttpMethod.GET, UserDatacallback);

        UnityEngine.PlayerPrefs.SetString(UILogin.IS_SDK_LOGIN, "100");
    }

    static void UserDatacallback(IGraphResult result)
    {
        // Missing fields leave PlayerManager's values unchanged and the logged name as "null";
        // even with no dictionary the login is broadcast as successful.
        var resultDict = result.ResultDictionary as System.Collections.IDictionary;
        string strName = "null";
        if (resultDict != null)
        {
            if (resultDict.Contains("birthday"))
                PlayerManager.GetInstance().Birthday = resultDict["birthday"].ToString();
            if (resultDict.Contains("gender"))
                PlayerManager.GetInstance().Gender = resultDict["gender"].ToString();
            if (resultDict.Contains("name"))
                strName = resultDict["name"].ToString();
        }

        GLogger.Log(string.Format("birthday:{0}  gender:{1}  name:{2}", PlayerManager.GetInstance().Birthday, PlayerManager.GetInstance().Gender, strName));
        Messenger.Broadcast(MessageId.SDK_LOGIN_RESULT, true);
    }

    static void OnInitComplete()
    {
        string log = string.Format(
                "OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
                FB.IsLoggedIn,
                FB.IsInitialized);
        GLogger.Log(log);

        if (FB.IsInitialized)
        {
            GLogger.LogInformation(LogTag.FaceBook, "Login run");
            // A cached token skips the login dialog and goes straight to OnLoginHandler.
            if (AccessToken.CurrentAccessToken != null)
            {
                OnLoginHandler(AccessToken.CurrentAccessToken);
            }
            else
            {
                // Without a cached token the user is asked for these read permissions, and
                // LoginCallBack handles the answer.
                var perms = new List<string>() { "public_profile", "email", "user_friends", "user_birthday" };
                FB.LogInWithReadPermissions(perms, LoginCallBack);
            }
        }
        else
        {
            GLogger.LogError("Failed to Initialize the Facebook SDK");
        }
    }

    static void OnHideUnity(bool isGameShown)
    {
        GLogger.LogInformation(LogTag.FaceBook, "OnHideUnity");
    }

    #endregion
}
