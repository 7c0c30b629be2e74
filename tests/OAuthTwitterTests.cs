/*
 * Tests oAuthTwitter's PIN sign-in against the local OAuth stub. The static constructor starts the
 * stub on a free loopback port and points TWITTER_OAUTH_URL at it before any test builds a client.
 * One test reads the PIN from the authorize page and trades it for a different token; the other
 * shows that a wrong PIN throws.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using oAuth;
using Xunit;

public class OAuthTwitterTests
{
    static OAuthTwitterTests()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/oauth/";
        free.Stop();
        TwitterOAuth.Program.Serve(url);
        Environment.SetEnvironmentVariable("TWITTER_OAUTH_URL", url);
    }

    [Fact]
    public async Task SignInTradesThePinOnThePageForAnAccessToken()
    {
        var oAuth = new oAuthTwitter { ConsumerKey = "key", ConsumerSecret = "secret" };
        var page = await new HttpClient().GetStringAsync(oAuth.AuthorizationLinkGet());
        var requestToken = oAuth.Token;
        oAuth.AccessTokenGet(oAuth.Token, Regex.Match(page, "id=\"oauth_pin\">([^<]*)<").Groups[1].Value.Trim());
        Assert.NotEqual(requestToken, oAuth.Token);
    }

    [Fact]
    public void WrongPinThrows()
    {
        var oAuth = new oAuthTwitter { ConsumerKey = "key", ConsumerSecret = "secret" };
        oAuth.AuthorizationLinkGet();
        // The stub's PINs are seven digits from 1000000 up, so "0" never matches one.
        Assert.ThrowsAny<Exception>(() => oAuth.AccessTokenGet(oAuth.Token, "0"));
    }
}
