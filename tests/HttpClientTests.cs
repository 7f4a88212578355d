/*
 * Tests HttpClient.Get against a local HttpListener. FreePort picks a loopback port and Serve
 * starts a server that answers one request. One test checks that Shift_JIS bytes come back as the
 * original string. The other checks that a refused connection and an unknown encoding name both
 * raise CommException.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using TelvaNia.Net;
using Xunit;

namespace Tests
{
    public class HttpClientTests
    {
        private static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read back and then released.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // 127.0.0.1 で一度だけ body を返すサーバーを立て、その URL を返す
        private static string Serve(byte[] body)
        {
            string url = "http://127.0.0.1:" + FreePort() + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // Serving runs on a background task so the URL returns before the request arrives, and
            // only one request is answered.
            Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            return url;
        }

        [Fact]
        public void GetDecodesShiftJis()
        {
            string url = Serve(Encoding.GetEncoding("Shift_JIS").GetBytes("日本語のページ"));
            Assert.Equal("日本語のページ", new HttpClient().Get(url, "Shift_JIS"));
        }

        [Fact]
        public void FailuresThrowCommException()
        {
            // Nothing listens on a freshly probed port, so the connection fails.
            Assert.Throws<CommException>(() => new HttpClient().Get("http://127.0.0.1:" + FreePort() + "/", "UTF-8"));
            // Here the server does answer, so the failure comes from the unknown encoding name.
            Assert.Throws<CommException>(() => new HttpClient().Get(Serve(new byte[] { 65 }), "no-such-encoding"));
        }
    }
}
