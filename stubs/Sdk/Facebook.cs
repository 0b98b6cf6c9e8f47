// Stand-in for the Facebook SDK for Unity (Facebook.Unity): it initializes, but signs nobody in;
// login, share, invite and graph calls answer cancelled, as on a device with no Facebook account.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        /// <summary>
        /// Only GET is defined here; the SDK's enum also has POST and DELETE.
        /// </summary>
        GET,
    }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public interface IAppInviteResult : IResult
    {
    }

    public class AccessToken
    {
        /// <summary>Nobody is signed in, so there is no token.</summary>
        public static AccessToken CurrentAccessToken { get; private set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }

        public string ToJson()
        {
            return string.Format("{{\"user_id\":\"{0}\",\"token\":\"{1}\"}}", UserId, TokenString);
        }
    }

    /// <summary>The answer to every request: cancelled, with nothing in it.</summary>
    class CancelledResult : ILoginResult, IGraphResult, IShareResult, IAppInviteResult
    {
        public CancelledResult(string what)
        {
            Error = what + " cancelled: no Facebook account on this device";
        }

        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get { return null; } }
        public AccessToken AccessToken { get { return null; } }
        public string PostId { get { return null; } }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>
        /// The onHideUnity argument is ignored, and onInitComplete runs at once before Init
        /// returns, where the SDK calls it once its setup completes.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void ActivateApp()
        {
        }

        /// <summary>
        /// No login dialog opens: the callback gets an error text and a null token at once, so
        /// CurrentAccessToken stays null and IsLoggedIn false.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (callback != null)
                callback(new CancelledResult("login"));
        }

        public static void LogOut()
        {
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            if (callback != null)
                callback(new CancelledResult("graph request"));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            if (callback != null)
                callback(new CancelledResult("share"));
        }

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            if (callback != null)
                callback(new CancelledResult("share"));
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                if (callback != null)
                    callback(new CancelledResult("invite"));
            }
        }
    }
}
