// Stand-in for the Unity engine's WWW (not the engine): a GET of the URL through .NET's
// HttpClient, whose own proxy setting (http_proxy) can point it at this machine. Once disposed,
// its results can no longer be read.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private readonly HttpClient client = new HttpClient();
        private byte[] bytes = new byte[0];
        private volatile bool done;
        private string failure;
        private bool disposed;

        // Starts the GET and returns at once.
        public WWW(string url)
        {
            Task.Run(() => Get(url));
        }

        public bool isDone
        {
            get { return Read(done); }
        }

        // Empty until a failure is in: no connection, or a status other than success.
        public string error
        {
            get { return Read(failure); }
        }

        public string text
        {
            get { return Read(Encoding.UTF8.GetString(bytes)); }
        }

        public int size
        {
            get { return Read(bytes.Length); }
        }

        private async Task Get(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    response.EnsureSuccessStatusCode();
                    bytes = await response.Content.ReadAsByteArrayAsync();
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            done = true;
        }

        private T Read<T>(T value)
        {
            if (disposed)
                throw new ObjectDisposedException("WWW");
            return value;
        }

        public void Dispose()
        {
            disposed = true;
            client.Dispose();
        }
    }
}
