// Starts the replacement server for the game's network (see ReplacementServer) and runs until killed.
using System;
using System.Threading;

namespace NetServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int daytimePort = Port(args, 0, "NETSERVER_DAYTIME_PORT", 13013);
            int httpPort = Port(args, 1, "NETSERVER_HTTP_PORT", 18080);
            using (ReplacementServer server = ReplacementServer.Start(daytimePort, httpPort))
            {
                Console.WriteLine("daytime port " + server.DaytimePort + ", http port " + server.HttpPort);
                Console.WriteLine("export GAME_TIME_HOST=127.0.0.1");
                Console.WriteLine("export GAME_TIME_PORT=" + server.DaytimePort);
                Console.WriteLine("export GAME_CONNECT_URL=http://127.0.0.1:" + server.HttpPort + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private static int Port(string[] args, int index, string variable, int fallback)
        {
            string value = args.Length > index ? args[index] : Environment.GetEnvironmentVariable(variable);
            return value != null ? int.Parse(value) : fallback;
        }
    }
}
