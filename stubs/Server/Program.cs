// Stand-in for the game's HTTP servers: the terminal (uuid), analytics, redeem code, payment (query, list),
// the order API (get.do, query.do) and the channels' pay-result callback. Bound to 127.0.0.1:PORT, it answers
// the requests the player sends through it as a proxy (WWW_PROXY), routed on the original host and path, as
// the compact JSON the game's parsers read. Its own admin path (/_admin/...), reachable only directly, lets a
// test read the recorded requests, mark a session or order paid, and reset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

static class Program
{
    static readonly JsonSerializerOptions Compact = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly object Gate = new object();
    static readonly List<JsonObject> Records = new List<JsonObject>();
    static readonly Dictionary<string, string[]> Paid = new Dictionary<string, string[]>();   // session or order id -> goodsCode, price
    static readonly Dictionary<string, string[]> Orders = new Dictionary<string, string[]>(); // orderno -> goodsCode, amt
    static readonly HashSet<string> Used = new HashSet<string>();                              // uuid + "\n" + code
    static Dictionary<string, string[]> codes;                                                 // code -> gold, prop1..prop5

    static async Task Main(string[] args)
    {
        int port;
        if (args.Length < 1 || !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("usage: Server PORT   (0 picks a free port)");
            Environment.Exit(2);
            return;
        }
        codes = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "codes.txt"))
            .Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            .Where(f => f.Length == 7 && !f[0].StartsWith("#"))
            .ToDictionary(f => f[0], f => f.Skip(1).ToArray(), StringComparer.OrdinalIgnoreCase);

        WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
        WebApplication app = builder.Build();
        app.Run(Handle);
        await app.StartAsync();
        Console.WriteLine("listening on " + app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First());
        await app.WaitForShutdownAsync();
    }

    static async Task Handle(HttpContext ctx)
    {
        string raw = ctx.Features.Get<IHttpRequestFeature>().RawTarget;
        int q = raw.IndexOf('?');
        string query = q < 0 ? string.Empty : raw.Substring(q + 1);
        var args = new JsonObject();
        foreach (string part in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = part.IndexOf('=');
            args[Decode(eq < 0 ? part : part.Substring(0, eq))] = Decode(eq < 0 ? string.Empty : part.Substring(eq + 1));
        }
        string path = ctx.Request.Path.Value;
        string[] reply = raw.StartsWith("/") ? Admin(ctx.Request.Method, path, args)  // direct: the admin path only
            : Serve(ctx.Request.Host.Host.ToLowerInvariant(), path, args);          // proxied: absolute URI of another host
        if (!raw.StartsWith("/"))
        {
            lock (Gate)
            {
                Records.Add(new JsonObject
                {
                    ["seq"] = Records.Count + 1, ["kind"] = reply[0], ["method"] = ctx.Request.Method,
                    ["host"] = ctx.Request.Host.Host, ["path"] = path, ["query"] = query, ["args"] = args.DeepClone(), ["answer"] = reply[2],
                });
            }
        }
        ctx.Response.StatusCode = int.Parse(reply[1]);
        ctx.Response.ContentType = "application/json; charset=utf-8";
        await ctx.Response.WriteAsync(reply[2]);
    }

    // The game's servers, by host and path: { kind, http status, body }.
    static string[] Serve(string host, string path, JsonObject a)
    {
        lock (Gate)
        {
            switch (host + path)
            {
                case "terminal.example/v2/uuid":
                    return Ok("uuid", Json("code", 200, "data", Guid.NewGuid().ToString("N")));
                case "analytics.example/analytics/log":
                    return Ok("analytics", Json("code", 200));
                case "gamecode.example/index/query":
                    {
                        string[] goods;
                        if (!codes.TryGetValue(Arg(a, "gcode"), out goods))
                            return Ok("redeem", Json("status", 201, "msg", "兑换码不存在"));
                        if (!Used.Add(Arg(a, "uuid") + "\n" + Arg(a, "gcode").ToUpperInvariant()))
                            return Ok("redeem", Json("status", 203, "msg", "兑换码已使用"));
                        return Ok("redeem", Json("status", 202, "gold", int.Parse(goods[0]), "prop1", int.Parse(goods[1]), "prop2", int.Parse(goods[2]),
                            "prop3", int.Parse(goods[3]), "prop4", int.Parse(goods[4]), "prop5", int.Parse(goods[5])));
                    }
                case "sdk.api.example/sdk/partner/pay/query.do":
                    {
                        string id = Arg(a, "sessionId");
                        string[] paid;
                        if (Paid.TryGetValue(id, out paid))
                            return Ok("payQuery", Json("status", 600, "sessionId", id, "goodsCode", paid[0], "price", paid[1]));
                        return Ok("payQuery", Json("status", 205, "sessionId", id));
                    }
                case "sdk.api.example/sdk/partner/pay/list.do":
                    return Ok("payList", Json("code", 200));
                case "203.0.113.10/game_sdk_api/comm/order/get.do":
                    {
                        string orderno = Guid.NewGuid().ToString("N");
                        Orders[orderno] = new[] { Arg(a, "goodsCode"), Arg(a, "amt") };
                        return Ok("orderGet", Json("code", 200, "orderno", orderno, "notify_url", "http://" + host + "/game_sdk_api/comm/order/notify.do"));
                    }
                case "203.0.113.10/game_sdk_api/comm/order/query.do":
                    {
                        string id = Arg(a, "orderno");
                        string[] paid;
                        if (Paid.TryGetValue(id, out paid))
                            return Ok("orderQuery", Json("code", 200, "orderno", id, "status", 0, "goodsCode", paid[0]));
                        return Ok("orderQuery", Json("code", 200, "orderno", id, "status", 1));
                    }
            }
            if (host == "sdk.api.paygate.example" && path.StartsWith("/game/comm/order/callback/"))
                return Ok("callback", Json("code", 200));
            return new[] { "unknown", "404", Json("code", 404) };
        }
    }

    // The test's own calls, made directly to 127.0.0.1:PORT.
    static string[] Admin(string method, string path, JsonObject a)
    {
        lock (Gate)
        {
            if (path == "/_admin/requests" && method == "GET")
            {
                var list = new JsonArray();
                foreach (JsonObject r in Records)
                    if ((Arg(a, "kind") == string.Empty || Arg(a, "kind") == (string)r["kind"]) && (Arg(a, "host") == string.Empty || Arg(a, "host") == (string)r["host"]))
                        list.Add(r.DeepClone());
                return new[] { "admin", "200", list.ToJsonString(Compact) };
            }
            if (path == "/_admin/pay" && method == "POST")
            {
                string id = Arg(a, "sessionId");
                string[] order;
                Orders.TryGetValue(id, out order);
                string goods = Arg(a, "goodsCode") != string.Empty ? Arg(a, "goodsCode") : order == null ? string.Empty : order[0];
                string price = Arg(a, "price") != string.Empty ? Arg(a, "price") : order == null ? string.Empty : order[1];
                if (id == string.Empty || goods == string.Empty || price == string.Empty)
                    return new[] { "admin", "400", Json("error", "sessionId, goodsCode and price are needed (goodsCode and price default to an order's own)") };
                Paid[id] = new[] { goods, price };
                return new[] { "admin", "200", Json("sessionId", id, "goodsCode", goods, "price", price) };
            }
            if (path == "/_admin/reset" && method == "POST")
            {
                Records.Clear(); Paid.Clear(); Orders.Clear(); Used.Clear();
                return new[] { "admin", "200", Json("reset", 1) };
            }
            return new[] { "admin", "404", Json("error", "GET /_admin/requests[?kind=K][&host=H], POST /_admin/pay?sessionId=S[&goodsCode=G&price=P], POST /_admin/reset") };
        }
    }

    static string[] Ok(string kind, string body)
    {
        return new[] { kind, "200", body };
    }

    // Compact JSON from name, value pairs (ints as numbers), with Chinese text left as it is.
    static string Json(params object[] pairs)
    {
        var o = new JsonObject();
        for (int i = 0; i < pairs.Length; i += 2)
            o[(string)pairs[i]] = pairs[i + 1] is int n ? JsonValue.Create(n) : JsonValue.Create((string)pairs[i + 1]);
        return o.ToJsonString(Compact);
    }

    static string Arg(JsonObject a, string name)
    {
        return a[name] == null ? string.Empty : (string)a[name];
    }

    static string Decode(string s)
    {
        return Uri.UnescapeDataString(s.Replace('+', ' '));
    }
}
