// Stand-in for the Unity engine's web requests: real HTTP, completed within the call so that runs are
// deterministic; yielding a request waits one frame.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    /// <summary>A GET of the url.</summary>
    public class WWW
    {
        public string error { get; }

        /// <summary>
        /// Sends the GET before the constructor returns and keeps only its error, where Unity's WWW
        /// downloads in the background.
        /// </summary>
        public WWW(string url)
        {
            error = new Networking.UnityWebRequest(new HttpRequestMessage(HttpMethod.Get, url)).SendWebRequest().error;
        }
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
        static readonly HttpClient client = new HttpClient();
        readonly HttpRequestMessage request;

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        internal UnityWebRequest(HttpRequestMessage request)
        {
            this.request = request;
        }

        /// <summary>A form POST, as application/x-www-form-urlencoded in UTF-8.</summary>
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(new HttpRequestMessage(HttpMethod.Post, uri) { Content = new FormUrlEncodedContent(formData.fields) });
        }

        /// <summary>
        /// Returns this request, already completed, where Unity's returns an asynchronous operation
        /// that is yielded on.
        /// </summary>
        public UnityWebRequest SendWebRequest()
        {
            try
            {
                using var response = client.Send(request);
                downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                isHttpError = (int)response.StatusCode >= 400;
                if (isHttpError)
                {
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return this;
        }
    }
}
