// The network the map's stamina rests on (issue 6): the time of day and the connectivity check, against the replacement server and with none listening.
using System;
using System.Threading;
using NetServer;
using Xunit;

[Collection("Game")]
public class NetworkTests
{
    static DateTime? Fetch(bool isChecked)
    {
        DateTime? result = DateTime.MinValue;
        var done = new ManualResetEventSlim();
        DateTimeFromNet.GetOnlineUtcTime(t => { result = t; done.Set(); }, false, isChecked);
        done.Wait(5000);
        return result;
    }

    [Fact]
    public void TimeAndConnectionComeFromTheServerAndFailWithoutIt()
    {
        int port;
        using (var server = ReplacementServer.Start())
        {
            port = server.DaytimePort;
            Environment.SetEnvironmentVariable("GAME_TIME_HOST", "127.0.0.1");
            Environment.SetEnvironmentVariable("GAME_TIME_PORT", port.ToString());
            Environment.SetEnvironmentVariable("GAME_CONNECT_URL", "http://127.0.0.1:" + server.HttpPort + "/");
            Assert.True(ConnectionStatus.IsConnect());
            DateTime? time = Fetch(false);
            Assert.NotNull(time);
            Assert.InRange((DateTime.UtcNow - time.Value).TotalSeconds, 0, 2);
        }
        Assert.False(ConnectionStatus.IsConnect());
        Assert.False(DateTimeFromNet.CheckIsConnect());
        Assert.Null(Fetch(true));
    }
}
