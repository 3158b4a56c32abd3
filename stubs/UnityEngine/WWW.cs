// Stand-in for the Unity engine's WWW: fetches file:// and http:// URLs for real on a worker thread.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient sClient = new HttpClient();
        private readonly CancellationTokenSource mCancel = new CancellationTokenSource();
        private volatile bool mDone;
        private byte[] mBytes;
        private string mError;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    var uri = new Uri(url);
                    mBytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : await sClient.GetByteArrayAsync(uri, mCancel.Token);
                }
                catch (OperationCanceledException) { mError = "WWW request was cancelled"; }
                catch (Exception e) { mError = e.Message; }
                mDone = true;
            });
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public string url { get; private set; }
        public bool isDone { get { return mDone; } }
        public float progress { get { return mDone ? 1f : 0f; } }
        public string error { get { return mDone ? mError : null; } }
        public byte[] bytes { get { return mBytes; } }
        public string text { get { return mBytes == null ? null : Encoding.UTF8.GetString(mBytes); } }
        public Texture2D texture { get { return new Texture2D { name = url }; } }
        public AssetBundle assetBundle { get { return new AssetBundle { name = url }; } }
        public ThreadPriority threadPriority { get; set; }

        public AudioClip GetAudioClip(bool threeD, bool stream) { return new AudioClip { name = url }; }

        public void Dispose() { mCancel.Cancel(); }
    }
}
