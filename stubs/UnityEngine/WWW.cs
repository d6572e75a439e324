// Stand-in for Unity's WWW: a real HTTP request (GET, or POST with a form or bytes) through
// HttpClient, which follows the standard HTTP proxy setting; a device offline gets an error. It
// completes inside the constructor, so a coroutine that yields it goes on at the next frame.
using System;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        Texture downloaded;

        public string url { get; }
        public string error { get; }
        public byte[] bytes { get; } = new byte[0];

        public WWW(string url) : this(url, (HttpContent)null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields))
        {
        }

        public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData))
        {
        }

        WWW(string url, HttpContent postContent)
        {
            this.url = url;
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                error = "Cannot resolve destination host";
                return;
            }
            try
            {
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) })
                {
                    HttpResponseMessage response = postContent == null
                        ? client.GetAsync(url).GetAwaiter().GetResult()
                        : client.PostAsync(url, postContent).GetAwaiter().GetResult();
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public bool isDone
        {
            get { return true; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        /// <summary>The downloaded image as a blank placeholder named after its URL; null when nothing came.</summary>
        public Texture texture
        {
            get
            {
                if (downloaded == null && error == null && bytes.Length > 0)
                {
                    downloaded = new Texture { name = url };
                }
                return downloaded;
            }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
