// Stand-in for Twitter's OAuth server (PIN sign-in): random tokens and PINs; it checks no signature and logs nobody in.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace TwitterOAuth
{
    public static class Program
    {
        static readonly ConcurrentDictionary<string, string> pins = new();

        public static void Main(string[] args)
        {
            Serve(args.Length > 0 ? args[0] : "http://localhost:8080/oauth/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Serve(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                    try { Answer(listener.GetContext()); } catch (Exception e) { Console.WriteLine(e.Message); }
            }) { IsBackground = true }.Start();
        }

        static void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            var header = context.Request.Headers["Authorization"] ?? "";
            string body = null, pin;
            if (path.EndsWith("/request_token"))
            {
                var token = NewToken();
                pins[token] = RandomNumberGenerator.GetInt32(1000000, 10000000).ToString();
                // Twitter's request_token reply also carries oauth_callback_confirmed=true; this
                // one sends only the token pair and keeps the secret nowhere.
                body = $"oauth_token={token}&oauth_token_secret={NewToken()}";
            }
            else if (path.EndsWith("/authorize") && pins.TryGetValue(context.Request.QueryString["oauth_token"] ?? "", out pin))
            {
                body = $"<div id=\"oauth_pin\">{pin}</div>";
                context.Response.ContentType = "text/html";
            }
            else if (path.EndsWith("/access_token") && pins.TryRemove(KeyValuePair.Create(Value(header, "oauth_token"), Value(header, "oauth_verifier"))))
            {
                // Twitter's access_token reply also names the user with user_id and screen_name;
                // this one returns only a fresh random pair.
                body = $"oauth_token={NewToken()}&oauth_token_secret={NewToken()}";
            }
            context.Response.StatusCode = body == null ? 401 : 200;
            context.Response.Close(Encoding.UTF8.GetBytes(body ?? ""), false);
        }

        static string Value(string header, string name) =>
            Uri.UnescapeDataString(Regex.Match(header, name + "=\"([^\"]*)\"").Groups[1].Value);

        static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
    }
}
