using System.Net;
using System.Net.Sockets;
using ApiServer;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKALG;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Exceptions;
using MobileSuicaNGAPI.Util;
using Xunit;

namespace Suica.Tests.Start;

public class ApiServerLoginTests
{
    private const string MemberIDm = "0123456789ABCDEF";

    /// <summary>The server's state seeded from its shipped data file.</summary>
    internal static ServerState SeedState() => ServerState.Load(Path.Combine(AppContext.BaseDirectory, "data", "seed.json"));

    /// <summary>The stand-in server on a free port, over the given state (by default seeded from its shipped data file).</summary>
    internal static ApiServerHost StartServer(ServerState? state = null)
    {
        // Port 0 makes the OS pick a free port. The probe is stopped so that the server can bind
        // the same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var host = new ApiServerHost(state ?? SeedState(), port, Path.Combine(AppContext.BaseDirectory, "data", "files"));
        host.Start();
        return host;
    }

    private static LoginRequest Login(string password)
    {
        var request = new LoginRequest();
        request.AddCard(MemberIDm);
        request.SetSuicaPassword(password, false);
        return request;
    }

    [Fact]
    public async Task Login_WithTheMembersPassword_OpensASession_AndAWrongPasswordIsRefusedWithItsMessage()
    {
        using var server = StartServer();
        var client = new WebAPIClient { BaseUrl = server.BaseUrl + "api" };

        // A wrong password is refused with 2300 and a message, and no token is set.
        var refused = await Assert.ThrowsAsync<WebApiWarningException>(() => client.LoginAsync(Login("wrong-password")));
        Assert.Equal("2300", refused.ResultCode);
        Assert.False(string.IsNullOrEmpty(refused.ResultMessage));
        Assert.True(string.IsNullOrEmpty(client.AccessToken));

        var login = await client.LoginAsync(Login("Suica1234"));
        Assert.True(WebApiUtil.Succeeded(login.Header));
        // 10000001 is the seeded member's group user number.
        Assert.Equal(10000001, login.Result.GroupUserNumber);
        Assert.False(string.IsNullOrEmpty(client.AccessToken));

        // The session opens the member's card data, which needs the access token.
        var info = new GetSuicaCardInfoRequest();
        info.Header.BusinessType = GetSuicaCardInfoRequest.BusinessType_01;
        info.AddTarget(GetSuicaCardInfoRequest.eTarget.all);
        var cards = await client.GetSuicaCardInfoAsync(info);
        Assert.Equal(MemberIDm, Assert.Single(cards.CardList).IDm);
    }
}
