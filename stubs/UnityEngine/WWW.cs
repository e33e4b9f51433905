// Stand-in for UnityEngine.WWW: file:// read from disk, http(s) fetched with HttpClient a chunk a
// frame, so progress rises over frames. mediaHost points the songs' media URLs at another server.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        /// <summary>The songs' media host, and where its URLs go instead (null: unchanged).</summary>
        public const string MediaHost = "https://media.example";
        public static string mediaHostReplacement;

        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private const int ChunkSize = 32 * 1024;
        private readonly string url;
        private readonly MemoryStream received = new MemoryStream();
        private Stream body;
        private long total = -1;

        public bool isDone { get; private set; }
        public string error { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://"))
            {
                try
                {
                    bytes = File.ReadAllBytes(url.Substring("file://".Length));
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                isDone = true;
                return;
            }
            if (mediaHostReplacement != null && url.StartsWith(MediaHost)) this.url = mediaHostReplacement + url.Substring(MediaHost.Length);
            Player.downloads.Add(this);
        }

        public byte[] bytes { get; private set; }

        public float progress
        {
            get { return isDone ? 1f : total > 0 ? received.Length / (float)total : 0f; }
        }

        /// <summary>One frame of the download: the response headers first, then a chunk a frame.</summary>
        internal void Pump()
        {
            try
            {
                if (body == null)
                {
                    // The request blocks the frame until the headers arrive, while Unity's WWW
                    // downloads in the background.
                    HttpResponseMessage response = client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                    {
                        Finish((int)response.StatusCode + " " + response.ReasonPhrase);
                        return;
                    }
                    total = response.Content.Headers.ContentLength ?? -1;
                    body = response.Content.ReadAsStreamAsync().GetAwaiter().GetResult();
                    return;
                }
                var buffer = new byte[ChunkSize];
                int read = body.ReadAsync(buffer, 0, buffer.Length).GetAwaiter().GetResult();
                received.Write(buffer, 0, read);
                if (read == 0)
                {
                    bytes = received.ToArray();
                    Finish(null);
                }
            }
            catch (Exception e)
            {
                Finish(e.Message);
            }
        }

        private void Finish(string error)
        {
            this.error = error;
            isDone = true;
            body?.Dispose();
            Player.downloads.Remove(this);
        }

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            // threeD, stream and audioType are ignored here, while Unity's WWW uses audioType to
            // choose the decoder.
            return bytes == null ? null : AudioClip.FromMp3(Path.GetFileNameWithoutExtension(url), new MemoryStream(bytes));
        }
    }
}
