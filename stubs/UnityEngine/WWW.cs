// Stand-in for the Unity engine: WWW, a download: file:// reads the file, http(s) goes through System.Net.Http.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient sClient = new HttpClient();

        readonly string mUrl;
        readonly Task<byte[]> mTask;

        public WWW(string url)
        {
            mUrl = url;
            mTask = Fetch(url);
        }

        /// <summary>There is no download cache here: the same as a plain download.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        static Task<byte[]> Fetch(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                    return Task.FromResult(File.ReadAllBytes(uri.LocalPath));
                return sClient.GetByteArrayAsync(uri);
            }
            catch (Exception e)
            {
                return Task.FromException<byte[]>(e);
            }
        }

        public string url { get { return mUrl; } }
        public bool isDone { get { return mTask.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        public float progress { get { return isDone ? 1f : 0f; } }

        /// <summary>The error message, or null when the download succeeded (or is still running).</summary>
        public string error
        {
            get
            {
                if (!mTask.IsCompleted || mTask.Status == TaskStatus.RanToCompletion)
                    return null;
                Exception e = mTask.Exception == null ? null : mTask.Exception.GetBaseException();
                return e == null ? "Download failed" : e.Message;
            }
        }

        public byte[] bytes
        {
            get { return mTask.Status == TaskStatus.RanToCompletion ? mTask.Result : new byte[0]; }
        }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        /// <summary>No image decoder here: a blank texture.</summary>
        public Texture2D texture { get { return new Texture2D(2, 2); } }

        public AssetBundle assetBundle { get { return null; } }

        public void Dispose() { }
    }
}
