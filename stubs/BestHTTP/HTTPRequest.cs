// Stand-in for BestHTTP: a real HTTP POST over System.Net.Http, its callback delivered on the frame loop.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public static class HTTPManager
    {
        public static void Setup() { }
    }

    public enum HTTPMethods { Post }

    public class HTTPResponse
    {
        public byte[] Data { get; internal set; }
    }

    /// <summary>Send posts RawData as application/octet-stream; the callback gets a null response and Exception
    /// set when the request fails.</summary>
    public class HTTPRequest
    {
        private static readonly HttpClient sClient = new HttpClient();
        private readonly Uri mUri;
        private readonly Action<HTTPRequest, HTTPResponse> mCallback;

        public HTTPRequest(Uri uri, HTTPMethods method, Action<HTTPRequest, HTTPResponse> callback)
        {
            mUri = uri;
            mCallback = callback;
        }

        public byte[] RawData { get; set; }
        public Exception Exception { get; private set; }

        public void Send()
        {
            var content = new ByteArrayContent(RawData ?? new byte[0]);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            Task.Run(async () =>
            {
                HTTPResponse response = null;
                try
                {
                    var reply = await sClient.PostAsync(mUri, content);
                    response = new HTTPResponse { Data = await reply.Content.ReadAsByteArrayAsync() };
                }
                catch (Exception e) { Exception = e; }
                EngineStandIn.Post(() => mCallback(this, response));
            });
        }
    }
}
