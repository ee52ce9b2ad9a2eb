/*
 * Serves HTTP on a loopback port the OS picks and answers one request per connection on a
 * background thread. The respond function receives the request target, which is the path for
 * direct requests and the full URL for proxy requests. A returned string is sent as a 200 body
 * with its Content-Length, and null gives a 404. Dispose stops the listener, which makes the
 * waiting accept throw a SocketException and ends the thread.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DordeNia.Tests
{
    /// <summary>An HTTP server on 127.0.0.1 that answers each request (also proxy requests) by its URL.</summary>
    internal sealed class TestServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free port; Port reads back the one it chose.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public TestServer(Func<string, string> respond)
        {
            this.listener.Start();
            // IsBackground keeps a thread still waiting on accept from holding the process open.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = this.listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            StreamReader reader = new StreamReader(stream);
                            // The second token of the request line is the target, for example
                            // "/files/a.zip".
                            string url = reader.ReadLine().Split(' ')[1];
                            // Skips header lines up to the blank line; request bodies are never
                            // read.
                            while (reader.ReadLine().Length > 0)
                            {
                            }

                            string body = respond(url);
                            // Content-Length counts UTF-8 bytes, not characters, so bodies with
                            // non-ASCII text stay correct.
                            string head = body == null ? "HTTP/1.0 404 Not Found\r\n\r\n" : "HTTP/1.0 200 OK\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\n\r\n";
                            byte[] bytes = Encoding.UTF8.GetBytes(head + body);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)this.listener.LocalEndpoint).Port; }
        }

        public void Dispose()
        {
            this.listener.Stop();
        }
    }
}
