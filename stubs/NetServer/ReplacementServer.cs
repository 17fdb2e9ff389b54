// Replaces the network the game calls: the daytime server (time.nist.gov:13) and the connectivity check (http://www.google.com).
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace NetServer
{
    public class ReplacementServer : IDisposable
    {
        private static readonly DateTime MjdEpoch = new DateTime(1858, 11, 17, 0, 0, 0, DateTimeKind.Utc);

        private readonly TcpListener _daytime;
        private readonly TcpListener _http;

        public int DaytimePort { get; }
        public int HttpPort { get; }

        private ReplacementServer(int daytimePort, int httpPort)
        {
            _daytime = new TcpListener(IPAddress.Loopback, daytimePort);
            _http = new TcpListener(IPAddress.Loopback, httpPort);
            _daytime.Start();
            _http.Start();
            DaytimePort = ((IPEndPoint)_daytime.LocalEndpoint).Port;
            HttpPort = ((IPEndPoint)_http.LocalEndpoint).Port;
            _ = AcceptLoop(_daytime, AnswerDaytime);
            _ = AcceptLoop(_http, AnswerHttp);
        }

        public static ReplacementServer Start(int daytimePort = 0, int httpPort = 0)
        {
            return new ReplacementServer(daytimePort, httpPort);
        }

        private static string DaytimeLine(DateTime utc)
        {
            int mjd = (int)(utc.Date - MjdEpoch).TotalDays;
            // The fields after the clock time are fixed, so the reply never marks daylight-saving
            // time, a leap second or a health problem, as a NIST server may.
            return "\n" + mjd + " " + utc.ToString("yy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " 00 0 0 0.0 UTC(NIST) * \n";
        }

        private static async Task AcceptLoop(TcpListener listener, Func<TcpClient, Task> answer)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(async () =>
                {
                    using (client)
                    {
                        try
                        {
                            await answer(client);
                        }
                        catch (IOException)
                        {
                        }
                    }
                });
            }
        }

        private static async Task AnswerDaytime(TcpClient client)
        {
            byte[] line = Encoding.ASCII.GetBytes(DaytimeLine(DateTime.UtcNow));
            await client.GetStream().WriteAsync(line, 0, line.Length);
        }

        private static async Task AnswerHttp(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            using (StreamReader reader = new StreamReader(stream, Encoding.ASCII, false, 1024, true))
            {
                string header;
                while (!string.IsNullOrEmpty(header = await reader.ReadLineAsync()))
                {
                }
            }
            // Every request, whatever its method or path, gets this same 200 reply with the body
            // OK, unlike the real site, which serves a web page.
            byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: 3\r\nConnection: close\r\n\r\nOK\n");
            await stream.WriteAsync(reply, 0, reply.Length);
        }

        public void Dispose()
        {
            _daytime.Stop();
            _http.Stop();
        }
    }
}
