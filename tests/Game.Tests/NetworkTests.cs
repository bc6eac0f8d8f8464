/*
 * Runs the started game against a local ServerFixture that records each request's arguments, raw
 * query and answer. Each test then checks what the game sent and how it handled the reply: the
 * install uuid and start and quit analytics, redeem codes, order polling, payment grants through
 * each channel helper, signed queries, concurrent HTTP callbacks, bundle loading, the socket
 * client, and the saved order-id lists. The constructor clears the server's records for each test,
 * and StartOnline adds the frames the start exchange needs before a test acts.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// The game talks to the servers' stand-in on loopback.
public class NetworkTests : SceneTest, IClassFixture<ServerFixture>
{
    /// <summary>
    /// IClassFixture shares one instance across the class, which is why the constructor resets it
    /// so earlier tests' requests are not counted.
    /// </summary>
    readonly ServerFixture server;

    public NetworkTests(ServerFixture server)
    {
        this.server = server;
        server.Reset();
    }

    /// <summary>
    /// Reads one recorded request argument as a string.
    /// </summary>
    static string Arg(JsonObject request, string name)
    {
        return (string)request["args"][name];
    }

    /// The main scene after the start's uuid and "startTime" exchange.
    static void StartOnline()
    {
        StartGame();
        // Four frames let the uuid request, its answer and the startTime analytics call complete.
        Frames(4);
    }

    [Fact]
    public void StartFetchesTheUuidSavesItAndSendsStartTime()
    {
        StartOnline();
        JsonObject uuid = Assert.Single(server.Requests("uuid"));
        // The uuid answer is JSON whose data field is the id. The game saves it under the
        // PlayerPrefs key data and sends it with startTime, signed with 32 lowercase hex digits,
        // the length of an MD5 digest.
        string id = (string)JsonNode.Parse((string)uuid["answer"])["data"];
        Assert.Equal(id, PlayerPrefs.GetString("data"));
        JsonObject start = Assert.Single(server.Requests("analytics"));
        Assert.Equal("startTime", Arg(start, "action"));
        Assert.Equal(id, Arg(start, "uuid"));
        Assert.Matches("^[0-9a-f]{32}$", Arg(start, "sign"));
    }

    [Fact]
    public void ASecondStartOnTheSavedInstallSendsStartTimeWithTheSavedUuid()
    {
        StartOnline();
        // PlayerPrefs survive the engine reset, so the second start reuses the saved uuid: there
        // is only one uuid request but two startTime events.
        EngineLoop.Reset();
        SkillInfoManager.GetIns().CleanSkillDic();
        StartOnline();
        string uuidAnswer = (string)Assert.Single(server.Requests("uuid"))["answer"];
        JsonObject[] starts = server.Requests("analytics");
        Assert.Equal(2, starts.Length);
        Assert.Equal("startTime", Arg(starts[1], "action"));
        Assert.Contains(Arg(starts[1], "uuid"), uuidAnswer);
    }

    [Fact]
    public void QuitPromptsRightButtonSendsQuitTimeAndQuits()
    {
        StartOnline();
        // Esc opens the quit prompt and right then enter confirms it; quitTime is the last
        // analytics action sent.
        Play("esc", "right", "enter");
        Assert.True(EngineLoop.QuitRequested);
        Assert.Equal("quitTime", Arg(server.Requests("analytics").Last(), "action"));
    }

    [Fact]
    public void ARedeemCodeIsGrantedOnceThenUsedAndAnUnknownCodeIsRefused()
    {
        StartOnline();
        string screen = Play("left", "left", "enter", "enter", "type SWIM888", "down", "right", "enter");
        // A granted code adds 1000 coins, saved at once, and raises each of the three saved prop
        // counters.
        Assert.Contains("成功兑换，获得1000个金币1个急速1个重生1个核弹", screen);
        Assert.Equal(1000, GameCounter.GetIns().CoinNum);
        Assert.Equal(1000, PlayerPrefs.GetInt("CoinNum"));
        Assert.Equal(new[] { 3, 4, 5 }, new[] { 0, 1, 2 }.Select(i => PlayerPrefs.GetInt("addPropNumber" + i)));
        Assert.Equal(GameState.GS_DUIHUSN_MENU, GameState.GetIns().GetCurState());

        // the page is reset after each answer: the code is typed again
        screen = Play("enter", "enter", "type SWIM888", "down", "right", "enter");
        // Sending the same code again gets the already-used reply, and no coins are added.
        Assert.Contains("兑换码已使用", screen);
        Assert.Equal(1000, GameCounter.GetIns().CoinNum);

        screen = Play("enter", "enter", "type NOPE42", "down", "right", "enter");
        Assert.Contains("兑换码不存在", screen);
        // Each attempt, repeats included, is sent as its own redeem request with the code in
        // gcode.
        Assert.Equal(new[] { "SWIM888", "SWIM888", "NOPE42" }, server.Requests("redeem").Select(r => Arg(r, "gcode")));
    }

    [Fact]
    public void AnUnpaidOrderIsPolledThenDroppedAndTheWaitingScreenCloses()
    {
        StartOnline();
        // addSessionId from the Android side saves the order id under sessionId and shows the
        // waiting screen.
        string screen = Play("send AndroidHelper addSessionId 20261210001");
        Assert.Contains("正在处理，请稍候…", screen);
        Assert.Equal("20261210001", PlayerPrefs.GetString("sessionId"));

        // Within 16 seconds the game polls payQuery for the id. The unpaid answer removes the id
        // from the saved list, closes the waiting screen and returns to the menu.
        screen = Play("wait 16");
        Assert.Contains(server.Requests("payQuery"), r => Arg(r, "sessionId") == "20261210001");
        Assert.Equal("", PlayerPrefs.GetString("sessionId"));
        Assert.DoesNotContain("正在处理", screen);
        Assert.Equal(GameState.GS_GAME_MENU, GameState.GetIns().GetCurState());
    }

    [Fact]
    public void APaidOrderGrantsItsGoods()
    {
        StartOnline();
        // The order is marked paid before the game polls it. Goods code 1832 grants 6000 coins,
        // and the amount 5 comes back as other in the buy analytics event.
        server.Pay("20261210002", "1832", "5");
        string screen = Play("send AndroidHelper addSessionId 20261210002", "wait 16");
        Assert.Contains("付费成功，获得6000金币", screen);
        Assert.Equal(6000, GameCounter.GetIns().CoinNum);
        Assert.Equal("", PlayerPrefs.GetString("sessionId"));
        Assert.Contains(server.Requests("analytics"), r => Arg(r, "action") == "xishuaibuyGold" && Arg(r, "other") == "5");
    }

    // Each channel helper: Init, Pay(item 1: 5 yuan, 6000 gold), then the Java side's answers.
    [Theory]
    [InlineData(typeof(AndroidLetvHelper), "tvletv", "1 5")]
    [InlineData(typeof(AndroidEgameHelper), "tvegame", "91125 5")]
    [InlineData(typeof(AndroidMobileHelper), "tvmobile", "002 002")]
    [InlineData(typeof(AndroidTVAlipayHelper), "tvalipay", "一摊金币 500")]
    [InlineData(typeof(AndroidTVPutaoHelper), "tvputao", "ccbddv002 5")]
    [InlineData(typeof(AndroidTVShafaHelper), "tvshafa", "1 5")]
    [InlineData(typeof(AndroidUnipayHelper), "tvunipay", "11795138302 500")]
    public void AChannelPaymentGrantsItsGoodsAndSendsTheSignedCallback(Type helperType, string channel, string sdkIds)
    {
        // Reflection lets one test cover every channel. Each helper has a static GetIns and
        // instance Init, Pay and SetSdkReturnState methods.
        StartOnline();
        object helper = helperType.GetMethod("GetIns").Invoke(null, null);
        Action<string, object[]> call = (name, args) => helperType.GetMethod(name).Invoke(helper, args);
        call("Init", null);
        // AndroidTVShafaHelper.Pay takes (money, itemID), the others (itemID, money)
        call("Pay", helperType == typeof(AndroidTVShafaHelper) ? new object[] { 5, 1 } : new object[] { 1, 5 });
        Frames(2);
        // Two frames after Pay, the helper logs a [pay] line with the channel's own item id and
        // price. Some channels give the price as 5 and others as 500.
        Assert.Contains("[pay] " + sdkIds + "\n", console.ToString());

        // A failed return shows a failure toast and grants nothing.
        call("SetSdkReturnState", new object[] { "faile" });
        Assert.Contains("[toast] failed", console.ToString());
        Assert.Equal(0, GameCounter.GetIns().CoinNum);

        // A success return grants 6000 coins and sends exactly one callback.
        call("SetSdkReturnState", new object[] { "success" });
        Frames(2);
        Assert.Equal(6000, GameCounter.GetIns().CoinNum);
        Assert.Contains("付费成功，获得6000金币", Program.Screen());
        JsonObject callback = Assert.Single(server.Requests("callback"));
        string query = (string)callback["query"];
        int sign = query.IndexOf("&sign=");
        // The callback's fields come in alphabetical order with fee 500 and the channel as type,
        // followed by sign.
        Assert.Equal("fee=500&orderno=orderno&result_status=TRADE_SUCCESS&trade_no=1&type=" + channel, query.Substring(0, sign));
        // The sign is the MD5 of everything before &sign= with Md5.key appended; the 6 skips the
        // length of "&sign=".
        Assert.Equal(Md5.Encode(query.Substring(0, sign) + Md5.key), query.Substring(sign + 6));
    }

    [Fact]
    public void TwoRequestsAtOnceEachAnswerTheirOwnCaller()
    {
        StartOnline();
        string uuid = null, analytics = null;
        // Both requests are in flight together, and each callback must receive its own body rather
        // than the other's.
        HttpNetwork.GetIns().HttpGet("http://terminal.example/v2/uuid", str => uuid = str);
        HttpNetwork.GetIns().HttpGet("http://analytics.example/analytics/log", str => analytics = str);
        Frames(2);
        Assert.Contains("\"data\"", uuid);
        Assert.Equal("{\"code\":200}", analytics);
    }

    [Fact]
    public void AnEventReachesAnalyticsWithItsSortedSignedQuery()
    {
        StartOnline();
        // Two events are raised, but only the one with a non-empty other reaches the server, as
        // the Assert.Single filter below requires.
        httpGetUUIDCS.GetHttpUUID().setUrlString("game", "testEvent", "");
        httpGetUUIDCS.GetHttpUUID().setUrlString("game", "testEvent", "a b+c");
        Frames(2);
        JsonObject e = Assert.Single(server.Requests("analytics"), r => Arg(r, "action") == "testEvent");
        Assert.Equal("game", Arg(e, "scene"));
        Assert.Equal("a b+c", Arg(e, "other"));
        Assert.Equal(PlayerPrefs.GetString("data"), Arg(e, "uuid"));

        // The raw query's keys are in ordinal order with sign last. The sign is the lowercase hex
        // MD5 of "&", the key=value pairs joined with "&" using the decoded values (for example
        // "&action=testEvent&other=a b+c…"), and url_md5_key appended.
        string[] keys = ((string)e["query"]).Split('&').Select(p => p.Split('=')[0]).ToArray();
        Assert.Equal("sign", keys.Last());
        string[] signed = keys.Take(keys.Length - 1).ToArray();
        Assert.Equal(signed.OrderBy(k => k, StringComparer.Ordinal), signed);
        string text = "&" + string.Join("&", signed.Select(k => k + "=" + Arg(e, k))) + httpGetUUIDCS.GetHttpUUID().url_md5_key;
        byte[] hash = MD5.HashData(Encoding.ASCII.GetBytes(text));
        Assert.Equal(Convert.ToHexString(hash).ToLowerInvariant(), Arg(e, "sign"));
    }

    [Fact]
    public void TheOrderNumberIsKeptAndAnUnpaidOrderEndsInPurchaseFailed()
    {
        StartOnline();
        // The order is requested for goods code 1832, and the orderno in the answer is kept in
        // Utils.xs_buy_order.
        httpGetUUIDCS.GetHttpUUID().getBuyOrderID("g1", "ch1", "pm1", 5, "gold", "1832");
        Frames(2);
        JsonObject order = Assert.Single(server.Requests("orderGet"));
        Assert.Equal("1832", Arg(order, "goodsCode"));
        string orderno = (string)JsonNode.Parse((string)order["answer"])["orderno"];
        Assert.Equal(orderno, Utils.xs_buy_order);

        // Querying that orderno returns unpaid, which the game shows as a purchase-failed message.
        httpGetUUIDCS.GetHttpUUID().getBuySDKUrl(orderno);
        Frames(2);
        Assert.Equal(orderno, Arg(Assert.Single(server.Requests("orderQuery")), "orderno"));
        Assert.Contains("购买失败", Program.Screen());
    }

    [Fact]
    public void ABundleFileIsReadAndItsMainAssetHandedToTheCallback()
    {
        StartGame();
        string file = Path.Combine(dataDir, "bundle.unity3d");
        File.WriteAllBytes(file, new byte[] { 1, 2, 3, 250 });
        UnityEngine.Object got = null;
        ResManager.GetIns().GetRes(file, ob => got = ob);
        // GetRes finishes asynchronously, so the loop alternates frames and short sleeps, up to
        // 100 times, until the callback runs. The main asset is a TextAsset holding the file's
        // bytes.
        for (int i = 0; i < 100 && got == null; i++)
        {
            Frames(1);
            System.Threading.Thread.Sleep(5);
        }
        Assert.Equal(new byte[] { 1, 2, 3, 250 }, Assert.IsType<TextAsset>(got).bytes);

        // two loads at once each reach their own callback; an empty file hands null
        string second = Path.Combine(dataDir, "second.unity3d"), empty = Path.Combine(dataDir, "empty.unity3d");
        File.WriteAllBytes(second, new byte[] { 9 });
        File.WriteAllBytes(empty, new byte[0]);
        UnityEngine.Object first = null, other = null;
        bool emptyDone = false;
        ResManager.GetIns().GetRes(file, ob => first = ob);
        ResManager.GetIns().GetRes(second, ob => other = ob);
        // An empty file calls back with null, so emptyDone is set only by a null result, not by
        // any callback.
        ResManager.GetIns().GetRes(empty, ob => emptyDone = ob == null);
        for (int i = 0; i < 100 && (first == null || other == null || !emptyDone); i++)
        {
            Frames(1);
            System.Threading.Thread.Sleep(5);
        }
        Assert.Equal(new byte[] { 1, 2, 3, 250 }, Assert.IsType<TextAsset>(first).bytes);
        Assert.Equal(new byte[] { 9 }, Assert.IsType<TextAsset>(other).bytes);
        Assert.True(emptyDone);
    }

    [Fact]
    public void TheSocketClientConnectsGetsAPacketAndReportsTheClosedConnection()
    {
        TextWriter stderr = Console.Error;
        var log = new StringWriter();
        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The client's messages go to standard error, so it is redirected into log here and
        // restored in finally.
        Console.SetError(log);
        try
        {
            new GameObject("socket").AddComponent<httpSocketGD>().Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            TcpClient peer = listener.AcceptTcpClient();
            // Steps frames with short sleeps, up to 200 times, until the text appears in the log.
            Func<string, bool> logged = text =>
            {
                for (int i = 0; i < 200 && !log.ToString().Contains(text); i++)
                {
                    Frames(1);
                    System.Threading.Thread.Sleep(5);
                }
                return log.ToString().Contains(text);
            };
            Assert.True(logged("on connect"));
            Assert.DoesNotContain("联网数据", log.ToString());
            // The first four bytes read as a little-endian 3, matching the three body bytes after
            // them, so they form one packet.
            peer.GetStream().Write(new byte[] { 3, 0, 0, 0, 7, 8, 9 });
            Assert.True(logged("联网数据"));
            Assert.DoesNotContain("msg == ", log.ToString());
            // Closing the peer must make the client report the lost connection.
            peer.Close();
            listener.Stop();
            Assert.True(logged("msg == "));
        }
        finally
        {
            Console.SetError(stderr);
            listener.Stop();
        }
    }

    // ---- the rules these rest on ----

    [Fact]
    public void RedeemedPowerIsAddedUpToTheMaximum()
    {
        PlayerPrefs.SetInt("my_power_max", 30);
        PlayerPrefs.SetInt("my_power_cout", 25);
        StartOnline();
        // setInputMsg sends the code as if it were typed. The 10 power it grants would take 25 to
        // 35, but the count is capped at the saved maximum of 30, and no coins are added.
        httpGetUUIDCS.GetHttpUUID().setInputMsg("POWER10");
        Frames(2);
        Assert.Contains("成功兑换，获得10点体力", Program.Screen());
        Assert.Equal(30, Utils.my_power_cout);
        Assert.Equal(30, PlayerPrefs.GetInt("my_power_cout"));
        Assert.Equal(0, GameCounter.GetIns().CoinNum);
    }

    [Fact]
    public void DroppingAnOrderRemovesItsIdAndTimeAndKeepsTheOthersAligned()
    {
        StartGame();
        PlayerPrefs.SetString("sessionId", "20261210001,20261210002,20261210003");
        PlayerPrefs.SetString("sessionIdTime", "1765000000001,1765000000002,1765000000003");
        // sessionId and sessionIdTime are parallel comma lists. Removing the middle id also
        // removes the middle time, so index n of one still matches index n of the other.
        Utils.deletSessionIDList("20261210002");
        Assert.Equal("20261210001,20261210003", PlayerPrefs.GetString("sessionId"));
        Assert.Equal("1765000000001,1765000000003", PlayerPrefs.GetString("sessionIdTime"));
        Assert.False(Utils.isOrderNoSessionID("20261210002"));
        Assert.True(Utils.isOrderNoSessionID("20261210003"));
        // Removing the last entry leaves single values with no stray comma.
        Utils.deletSessionIDList("20261210003");
        Assert.Equal("20261210001", PlayerPrefs.GetString("sessionId"));
        Assert.Equal("1765000000001", PlayerPrefs.GetString("sessionIdTime"));
    }

    [Fact]
    public void AWaitingOrderIsKeptUntilItsTimeOut()
    {
        StartGame();
        long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
        PlayerPrefs.SetString("sessionId", "20261210001,20261210002");
        // One order is 25 hours old and the other one minute old. With 200, the one-minute order
        // is kept and the old one is removed together with its time. With 501, the young order is
        // still kept.
        PlayerPrefs.SetString("sessionIdTime", (now - 25 * 3600 * 1000L) + "," + (now - 60 * 1000L));
        Utils.deletTimeSessionIDList("20261210002", 200);
        Assert.Equal("20261210001,20261210002", PlayerPrefs.GetString("sessionId"));
        Utils.deletTimeSessionIDList("20261210001", 200);
        Assert.Equal("20261210002", PlayerPrefs.GetString("sessionId"));
        Assert.Equal("" + (now - 60 * 1000L), PlayerPrefs.GetString("sessionIdTime"));
        Utils.deletTimeSessionIDList("20261210002", 501);
        Assert.Equal("20261210002", PlayerPrefs.GetString("sessionId"));
    }

    [Theory]
    [InlineData("1831", "CoinNum", 2000, "2000金币")]
    [InlineData("1844", "CoinNum", 75000, "75000金币")]
    [InlineData("1838", "addPropNumber0", 3, "急速")]
    [InlineData("1836", "addPropNumber1", 4, "重生")]
    [InlineData("1837", "addPropNumber2", 5, "核弹")]
    public void TheShopsGoodsCodesGrantTheirGoods(string goodsCode, string key, int saved, string shown)
    {
        StartGame();
        // yidongReturnMsg with a goods code and result "1" grants that code's goods and saves
        // them. For example, 1838 leaves addPropNumber0 at 3 and 1844 leaves CoinNum at 75000.
        Utils.yidongReturnMsg(goodsCode, "1");
        Frames(2);
        Assert.Equal(saved, PlayerPrefs.GetInt(key));
        Assert.Contains("付费成功，获得" + shown, Program.Screen());
    }
}
