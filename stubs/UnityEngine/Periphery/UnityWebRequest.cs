// Stand-in for the Unity engine: UnityWebRequest does a real HTTP GET on a background task.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public partial class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        readonly string url;

        UnityWebRequest(string url) => this.url = url;

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        /// <summary>The request got no answer (no connection, no such host, ...).</summary>
        public bool isNetworkError { get; private set; }

        /// <summary>The answer's status is 400 or above.</summary>
        public bool isHttpError { get; private set; }

        public string error { get; private set; }

        /// <summary>Requests sent and not yet answered; while there are any, a frame lasts its real time.</summary>
        internal static int inFlight;

        /// <summary>A GET of <paramref name="uri"/>; UNITY_WEB_REDIRECT, when set, replaces its scheme, host and port.</summary>
        public static UnityWebRequest Get(string uri)
        {
            string redirect = Environment.GetEnvironmentVariable("UNITY_WEB_REDIRECT");
            if (string.IsNullOrEmpty(redirect)) return new UnityWebRequest(uri);
            var target = new Uri(redirect);
            var builder = new UriBuilder(uri) { Scheme = target.Scheme, Host = target.Host, Port = target.Port };
            return new UnityWebRequest(builder.Uri.ToString());
        }

        /// <summary>Nothing native to release here: the answer is read whole and its response disposed.</summary>
        public void Dispose() { }

        /// <summary>Starts the request; a coroutine may yield the returned operation until it is done.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation();
            System.Threading.Interlocked.Increment(ref inFlight);
            Task.Run(async () =>
            {
                try
                {
                    using HttpResponseMessage response = await client.GetAsync(url);
                    downloadHandler.text = await response.Content.ReadAsStringAsync();
                    int code = (int)response.StatusCode;
                    if (code >= 400)
                    {
                        isHttpError = true;
                        error = $"HTTP/{response.Version} {code} {response.ReasonPhrase}";
                    }
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = e.InnerException?.Message ?? e.Message;
                }
                operation.progress = 1;
                operation.isDone = true;
                System.Threading.Interlocked.Decrement(ref inFlight);
            });
            return operation;
        }
    }

    public partial class DownloadHandler
    {
        /// <summary>The body received, as text (null until the request ends).</summary>
        public string text { get; internal set; }
    }

    /// <summary>Done when the request has its answer or its error.</summary>
    public partial class UnityWebRequestAsyncOperation : AsyncOperation { }
}
