// Stand-in for Unity's WWW: a real HTTP GET begun in the constructor; images are decoded with StbImageSharp.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly string url;
        Task<byte[]> download;

        public WWW(string url)
        {
            this.url = url;
            download = Fetch(url);
        }

        static async Task<byte[]> Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                    return await response.Content.ReadAsByteArrayAsync();
            }
            catch (Exception)
            {
                // A failed request gives empty data here; Unity's WWW reports it in error instead.
                return new byte[0];
            }
        }

        public bool isDone { get { return download.IsCompleted; } }

        public string text { get { return Encoding.UTF8.GetString(download.Result); } }

        // A new texture at each call, as in Unity; what is no image gives Unity's small 8x8 one.
        public Texture2D texture
        {
            get
            {
                Texture2D result = new Texture2D(8, 8) { name = url };
                try
                {
                    ImageResult image = ImageResult.FromMemory(download.Result);
                    result.width = image.Width;
                    result.height = image.Height;
                }
                catch (Exception)
                {
                }
                return result;
            }
        }

        public Texture2D textureNonReadable { get { return texture; } }

        // Lets the download go; the WWW can't be read after this.
        public void Dispose() { download = null; }
    }
}
