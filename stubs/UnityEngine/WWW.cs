// Stand-in for UnityEngine.WWW (an HTTP GET running in the background; a coroutine can yield it).
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        readonly Task task;
        string m_Text;
        string m_Error;

        public WWW(string url)
        {
            task = Task.Run(async delegate
            {
                try
                {
                    using (HttpResponseMessage response = await client.GetAsync(url, cancel.Token))
                    {
                        m_Text = await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    m_Error = e.Message;
                }
            });
        }

        public bool isDone { get { return task.IsCompleted; } }

        // null when the request succeeded (or is not done yet).
        public string error { get { return isDone ? m_Error : null; } }

        // The reply body; "" until done.
        public string text { get { return isDone ? m_Text ?? "" : ""; } }

        public void Dispose()
        {
            cancel.Cancel();
        }

        // A coroutine waiting on this request lets the game clock stand still (up to 10 s of real
        // time) so that replies arrive at the same frame on every run.
        internal bool WaitDone()
        {
            try { task.Wait(TimeSpan.FromSeconds(10)); } catch (AggregateException) { }
            return isDone;
        }
    }
}
