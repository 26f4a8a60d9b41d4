using System.Net;
using System.Net.Http;
using MobileSuicaNGAPI.API.NACMSB;
using MobileSuicaNGAPI.API.NAIQCI;
using MobileSuicaNGAPI.API.NAKALG;
using MobileSuicaNGAPI.API.NAKHTK;
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Exceptions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Suica.Tests.MobileSuicaNGAPI;

public class WebAPIClientTests
{
    /// <summary>Answers each request with the next queued reply and keeps what was sent.</summary>
    private sealed class Server : HttpMessageHandler
    {
        /// <summary>
        /// Replies are used in order. A request with nothing queued makes Dequeue throw
        /// InvalidOperationException.
        /// </summary>
        private readonly Queue<(HttpStatusCode Status, string Body)> _replies = new();
        public List<(HttpRequestMessage Request, string Body)> Received { get; } = new();

        public Server Reply(string resultCode, string payload = "{}", HttpStatusCode status = HttpStatusCode.OK)
        {
            // This builds the common envelope: a header with the given resultCode and an empty
            // optimist, followed by the payload.
            _replies.Enqueue((status, $"{{\"header\":{{\"resultCode\":\"{resultCode}\",\"messageID\":\"M1\",\"message\":\"msg\",\"optimist\":\"\"}},\"payload\":{payload}}}"));
            return this;
        }

        public Server ReplyRaw(HttpStatusCode status, string body)
        {
            _replies.Enqueue((status, body));
            return this;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The sent body is kept as text, or as empty when the request has no content.
            Received.Add((request, request.Content is null ? "" : await request.Content.ReadAsStringAsync(cancellationToken)));
            var (status, body) = _replies.Dequeue();
            return new HttpResponseMessage(status) { Content = new StringContent(body), RequestMessage = request };
        }
    }

    private static (WebAPIClient Client, Server Server) Create()
    {
        var server = new Server();
        // Port 9 on loopback is never contacted, because the handler answers every request.
        var client = new WebAPIClient(new HttpClient(server)) { BaseUrl = "http://127.0.0.1:9/api/", UserAgent = "TestAgent/1.0", XSuicaHeader = "device-1" };
        return (client, server);
    }

    private static LoginRequest Login()
    {
        var request = new LoginRequest();
        request.AddCard("IDM1");
        request.SetSuicaPassword("pw", false);
        return request;
    }

    [Fact]
    public async Task LoginPostsToJsonAndKeepsTokensForLaterCalls()
    {
        var (client, server) = Create();
        // Two replies are queued, one for each login.
        server.Reply("0000", "{\"authentication\":{\"login\":{\"accessToken\":\"AT\",\"refreshToken\":\"RT\"}}}").Reply("0000");

        var response = await client.LoginAsync(Login());
        // Storing, clearing and restoring the token must leave it set for the second login's
        // Authorization header.
        client.TempStoreAccessToken();
        client.ClearAccessToken();
        client.RestoreAccessToken();
        await client.LoginAsync(Login());

        Assert.Equal("AT", response.Result.AccessToken);
        Assert.Equal(("AT", "RT"), (client.AccessToken, client.RefreshToken));
        var (first, body) = server.Received[0];
        Assert.Equal(HttpMethod.Post, first.Method);
        Assert.Equal("http://127.0.0.1:9/api/NAKALG01", first.RequestUri!.ToString());
        Assert.Equal("NAKALG01", (string?)JObject.Parse(body)["header"]!["apiID"]);
        Assert.Equal("IDM1", (string?)JObject.Parse(body).SelectToken("payload.cardList[0].idm"));
        Assert.Equal("TestAgent/1.0", first.Headers.UserAgent.ToString());
        Assert.Equal("device-1", first.Headers.GetValues(WebAPIClient.DeviceHeaderName).Single());
        // The first login is sent without a token, and only later calls carry the bearer token.
        Assert.Null(first.Headers.Authorization);
        Assert.Equal("Bearer AT", server.Received[1].Request.Headers.Authorization!.ToString());
    }

    [Fact]
    public async Task CheckSSSResultIsResentWhile9305UpToRetryCount()
    {
        var (client, server) = Create();
        // Two 9305 replies and then success make three sends, within the retry count of 5.
        server.Reply("9305").Reply("9305").Reply("0000");
        var request = new CheckSSSResultProcessRequest();
        request.AddCard("IDM1", "CID1", 7);

        var response = await client.CheckSSSResultProcessWithRetryAsync(request, 5, TimeSpan.Zero);
        Assert.Equal("0000", response.Header.ResultCode);
        Assert.Equal(3, server.Received.Count);

        server.Reply("9305").Reply("9305");
        // With a retry count of 1 there are two sends, and the final 9305 is returned rather than
        // thrown. That makes 3 + 2 = 5 requests in all.
        response = await client.CheckSSSResultProcessWithRetryAsync(request, 1, TimeSpan.Zero);
        Assert.Equal("9305", response.Header.ResultCode);
        Assert.Equal(5, server.Received.Count);
    }

    [Fact]
    public async Task FailuresBecomeWebApiExceptions()
    {
        var (client, server) = Create();
        // Each login below takes the next reply, so this order matches the order of the asserts.
        server.ReplyRaw(HttpStatusCode.Unauthorized, "")
              .ReplyRaw(HttpStatusCode.ServiceUnavailable, "{\"header\":{\"resultCode\":\"9204\",\"messageID\":\"S1\",\"message\":\"sorry\"}}")
              .ReplyRaw(HttpStatusCode.InternalServerError, "")
              .ReplyRaw(HttpStatusCode.OK, "not json")
              .Reply("2300")
              .Reply("3300");

        await Assert.ThrowsAsync<ApiUnAuthorizedException>(() => client.LoginAsync(Login()));
        // A 503 whose body carries a header becomes HttpSorryException with that header's code and
        // message ID.
        var sorry = await Assert.ThrowsAsync<HttpSorryException>(() => client.LoginAsync(Login()));
        Assert.Equal(("9204", "S1"), (sorry.ResultCode, sorry.MessageID));
        var http = await Assert.ThrowsAsync<HttpException>(() => client.LoginAsync(Login()));
        Assert.Equal(HttpStatusCode.InternalServerError, http.StatusCode);
        // A body that is not JSON comes back raw in the exception.
        Assert.Equal("not json", (await Assert.ThrowsAsync<InvalidResponseException>(() => client.LoginAsync(Login()))).Contents);
        Assert.Equal("2300", (await Assert.ThrowsAsync<WebApiWarningException>(() => client.LoginAsync(Login()))).ResultCode);
        // 3300 is returned in the header rather than thrown.
        Assert.Equal("3300", (await client.LoginAsync(Login())).Header.ResultCode);
        // None of these logins leaves an access token.
        Assert.Null(client.AccessToken);
    }

    [Fact]
    public async Task OptimistFromCardInfoIsSentAndUpdated()
    {
        var (client, server) = Create();
        // Card info gives optimist 5. The next reply's header carries 6, which the third request
        // must send.
        server.Reply("0000", "{\"cardList\":[{\"idm\":\"IDM1\",\"cid\":\"CID1\",\"concurrencyControlInfo\":{\"optimist\":\"5\"}}]}")
              .ReplyRaw(HttpStatusCode.OK, "{\"header\":{\"resultCode\":\"0000\",\"optimist\":\"6\"},\"payload\":{}}")
              .Reply("0000");
        var cardInfo = new GetSuicaCardInfoRequest();
        cardInfo.Header.BusinessType = GetSuicaCardInfoRequest.BusinessType_01;
        cardInfo.AddCard("IDM1", "CID1");
        await client.GetSuicaCardInfoAsync(cardInfo);

        for (var i = 0; i < 2; i++)
        {
            var menu = new GetPassMenuInfoRequest();
            menu.AddCard("IDM1", "CID1");
            await client.GetPassMenuInfoAsync(menu);
        }

        // The card info request itself sends no optimist.
        Assert.Null(JObject.Parse(server.Received[0].Body)["header"]!["optimist"]);
        Assert.Equal("5", (string?)JObject.Parse(server.Received[1].Body)["header"]!["optimist"]);
        Assert.Equal("6", (string?)JObject.Parse(server.Received[2].Body)["header"]!["optimist"]);
    }

    [Fact]
    public async Task GetSendsIfModifiedSinceAndReturns304()
    {
        var (client, server) = Create();
        server.ReplyRaw(HttpStatusCode.NotModified, "");
        var since = new DateTimeOffset(2024, 4, 1, 0, 0, 0, TimeSpan.Zero);

        // A 304 comes back as a response and is not thrown.
        using var response = await client.GetAsync(new Uri("http://127.0.0.1:9/notice.json"), since);

        Assert.Equal(HttpStatusCode.NotModified, response.StatusCode);
        Assert.Equal(HttpMethod.Get, server.Received[0].Request.Method);
        Assert.Equal(since, server.Received[0].Request.Headers.IfModifiedSince);
    }
}
