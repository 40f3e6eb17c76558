// Stand-in for the Unity engine: WWW and WWWForm, doing real HTTP GET and POST.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        private readonly List<(string field, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            files.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        internal HttpContent ToContent()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            MultipartFormDataContent multi = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in fields) multi.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files)
            {
                ByteArrayContent part = new ByteArrayContent(f.data);
                part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime);
                multi.Add(part, f.field, f.file);
            }
            return multi;
        }

        public byte[] data { get { return ToContent().ReadAsByteArrayAsync().Result; } }
    }

    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        private volatile bool done;
        private byte[] body = new byte[0];
        private string err;

        public string url { get; private set; }

        public WWW(string url) : this(url, (HttpContent)null) { }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.ToContent()) { }

        public WWW(string url, byte[] postData) : this(url, postData == null ? null : new ByteArrayContent(postData)) { }

        private WWW(string url, HttpContent post)
        {
            this.url = url;
            Task.Run(() => Fetch(post));
        }

        private async Task Fetch(HttpContent post)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    body = File.ReadAllBytes(uri.LocalPath);
                    return;
                }
                using (HttpResponseMessage resp = post == null ? await client.GetAsync(uri) : await client.PostAsync(uri, post))
                {
                    body = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                err = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            finally
            {
                done = true;
            }
        }

        public bool isDone { get { return done; } }
        /// <summary>
        /// Only 0 or 1 here, where Unity's WWW reports the fraction downloaded while a request is
        /// running.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? body : new byte[0]; } }

        public string text
        {
            get
            {
                if (!done) return "";
                string s = Encoding.UTF8.GetString(body);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                if (done && err == null) t.LoadImage(body);
                return t;
            }
        }

        // Asset bundles are built by Unity's editor; none is served.
        public AssetBundle assetBundle { get { return null; } }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }

        /// <summary>
        /// Does nothing here, where disposing Unity's WWW aborts a request that is still running.
        /// </summary>
        public void Dispose() { }
    }
}
