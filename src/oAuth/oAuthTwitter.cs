/*
 * Runs Twitter's OAuth PIN sign-in over RestSharp. AuthorizationLinkGet gets a request token and
 * builds the link to the page that shows the PIN. AccessTokenGet, on the same instance, then
 * trades that token and the PIN for an access token. Each Post overwrites Token and tokenSecret.
 */
using System;
using System.Linq;
using RestSharp;
using RestSharp.Authenticators;

namespace oAuth
{
    public class oAuthTwitter
    {
        /// <summary>
        /// Read once, when the type initializes, so later changes to the variable are not seen.
        /// </summary>
        static readonly string BaseUrl = Environment.GetEnvironmentVariable("TWITTER_OAUTH_URL") ?? "https://api.twitter.com/oauth/";

        string tokenSecret;

        public string ConsumerKey { get; set; }
        public string ConsumerSecret { get; set; }
        public string Token { get; private set; }

        public string AuthorizationLinkGet()
        {
            Post("request_token", OAuth1Authenticator.ForRequestToken(ConsumerKey, ConsumerSecret, "oob"));
            return BaseUrl + "authorize?oauth_token=" + Token;
        }

        public void AccessTokenGet(string authToken, string pin)
        {
            // Signs with the tokenSecret left by the last Post, so AuthorizationLinkGet must have
            // run first on this instance.
            Post("access_token", OAuth1Authenticator.ForAccessToken(ConsumerKey, ConsumerSecret, authToken, tokenSecret, pin));
        }

        void Post(string path, OAuth1Authenticator authenticator)
        {
            using (var client = new RestClient(new RestClientOptions(BaseUrl) { Authenticator = authenticator }))
            {
                // A reply like oauth_token=A1&oauth_token_secret=B%2B gives Token A1 and secret
                // B+. A reply missing either key throws before either field is set.
                var values = client.Post(new RestRequest(path)).Content.Split('&').Select(pair => pair.Split('='))
                    .ToDictionary(pair => pair[0], pair => Uri.UnescapeDataString(pair[1]));
                Token = values["oauth_token"];
                tokenSecret = values["oauth_token_secret"];
            }
        }
    }
}
