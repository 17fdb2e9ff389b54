// The network the map's stamina rests on: the time of day and the connectivity check fail with no server listening.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class NetworkTests
{
    [Fact]
    public void TimeAndConnectionFailWithoutTheServer()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Environment.SetEnvironmentVariable("GAME_TIME_HOST", "127.0.0.1");
        Environment.SetEnvironmentVariable("GAME_TIME_PORT", port.ToString());
        Environment.SetEnvironmentVariable("GAME_CONNECT_URL", "http://127.0.0.1:" + port + "/");
        Assert.False(ConnectionStatus.IsConnect());
        Assert.False(DateTimeFromNet.CheckIsConnect());
        DateTime? time = DateTime.MinValue;
        var done = new ManualResetEventSlim();
        DateTimeFromNet.GetOnlineUtcTime(t => { time = t; done.Set(); }, false, true);
        done.Wait(5000);
        Assert.Null(time);
    }
}
