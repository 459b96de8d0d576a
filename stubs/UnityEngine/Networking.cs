// Stand-in for Unity's web requests: UnityWebRequest hands on to HttpClient and finishes each request at once,
// so that frames don't race the network.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequest
    {
        /// <summary>
        /// Requests give up after ten seconds here, whereas a UnityWebRequest has no timeout unless
        /// one is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        readonly HttpContent content;

        public enum Result { InProgress, Success, ConnectionError, ProtocolError }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public Result result { get; private set; }
        public string error { get; private set; }

        UnityWebRequest(string url, HttpContent content) { this.url = url; this.content = content; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, null);
        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, new FormUrlEncodedContent(formData.fields));

        public AsyncOperation SendWebRequest()
        {
            try
            {
                HttpResponseMessage r = (content == null ? client.GetAsync(url) : client.PostAsync(url, content)).GetAwaiter().GetResult();
                downloadHandler.text = r.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                result = r.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                if (!r.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)r.StatusCode;
            }
            catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            return new AsyncOperation();
        }
    }
}
