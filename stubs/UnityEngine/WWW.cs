// Engine stand-in: Unity's WWW: a real HTTP request, started at once and answered in the background
// (no post data: GET; else POST with the given headers).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's WWW, this class is neither a CustomYieldInstruction nor IDisposable, so it
    /// has no keepWaiting and no Dispose.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static int s_pending;

        volatile bool m_done;
        string m_text = "";
        string m_error;

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
                request.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    else
                        request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            Interlocked.Increment(ref s_pending);
            Task.Run(() => Send(request));
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await s_client.SendAsync(request))
                {
                    m_text = Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync());
                    if (!response.IsSuccessStatusCode)
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
            m_done = true;
            Interlocked.Decrement(ref s_pending);
        }

        // Requests not answered yet (Host.Wait waits for them).
        internal static int pendingCount { get { return Volatile.Read(ref s_pending); } }

        public bool isDone { get { return m_done; } }
        public string text { get { return m_done ? m_text : ""; } }
        public string error { get { return m_done ? m_error : null; } }
    }
}
