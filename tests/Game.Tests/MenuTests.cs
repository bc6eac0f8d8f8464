/*
 * Drives the game with remote-control keys and checks the rendered screen text, the current
 * GameState, Utils fields and saved PlayerPrefs across the main menu, settings, shop, redeem page,
 * role select, attribute upgrades, level map and power regeneration. Tests seed PlayerPrefs before
 * StartGame, so the game loads those values. The screen lists one element per line, and the
 * highlight sprite's name follows the focused element, so asserts on runs of consecutive lines pin
 * down both the order and the focus.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The game starts and its menus work from the TV remote.
public class MenuTests : SceneTest
{
    /// <summary>
    /// Splits a rendered screen into its elements, one per line.
    /// </summary>
    static string[] Lines(string screen)
    {
        return screen.Split('\n');
    }

    [Fact]
    public void StartShowsTheMainMenuReadsTheTablesAndAsksTheAndroidSideForTheMac()
    {
        string screen = StartGame();
        // The first line is skipped and the next seven are the menu buttons; menuButtLight comes
        // after the start button, so that button has focus.
        Assert.Equal(new[] { "兑换码", "公告", "开始游戏", "menuButtLight", "无尽模式", "商城", "设置" }, Lines(screen).Skip(1).Take(7));
        Assert.Equal(GameState.GS_GAME_MENU, GameState.GetIns().GetCurState());
        // These values come from the tables read at start, not from the menu.
        Assert.Equal(3, Utils.hero_role_max);
        Assert.Equal(5, Utils.shopListString.Length);
        Assert.Equal(10, Utils.attribute_upgradeTXT_string[4].Length);
        Assert.NotNull(Utils.gaoda_mac_id);
    }

    [Fact]
    public void MenuFocusMovesClosedFunctionsPopAndEscQuits()
    {
        StartGame();
        string screen = Play("left");
        // After left, the highlight follows the second button, so focus moved one button to the
        // left.
        Assert.Contains("公告\nmenuButtLight\n开始游戏", screen);
        screen = Play("enter");
        Assert.Contains("功能未开启", screen);
        // The first enter closes the popup and esc opens the quit prompt; quit is requested only
        // after right and then enter.
        screen = Play("enter", "esc");
        Assert.DoesNotContain("功能未开启", screen);
        Assert.Contains("是否要退出游戏", screen);
        Assert.False(EngineLoop.QuitRequested);
        Play("right", "enter");
        Assert.True(EngineLoop.QuitRequested);
    }

    [Fact]
    public void SettingsToggleMusicAndSoundEffectsAndOkReturnsToTheMenu()
    {
        StartGame();
        // Three rights from the start button reach the last button, settings. Two rights reach the
        // shop and two lefts reach the redeem page in later tests.
        string screen = Play("right", "right", "right", "enter");
        Assert.Contains("音 乐", screen);
        // Enter on the first row turns music off and mutes the background audio. The second row
        // toggles sound effects separately, and the third row is the OK that returns to the menu.
        Play("enter");
        Assert.False(Utils.is_music);
        Assert.Equal(0f, Utils.musicBackgroundAudio.volume);
        Play("down", "enter");
        Assert.False(Utils.is_music_eff);
        Play("up", "enter");
        Assert.True(Utils.is_music);
        Assert.Equal(1f, Utils.musicBackgroundAudio.volume);
        screen = Play("down", "down", "enter");
        Assert.DoesNotContain("音 乐", screen);
        Assert.Equal(GameState.GS_GAME_MENU, GameState.GetIns().GetCurState());
    }

    [Fact]
    public void ShopShowsItsRowsBuyingEndsUnpaidAndEscCancelsTheWaitingScreen()
    {
        // Coins are seeded so the test can show that an unpaid purchase leaves them at 100.
        PlayerPrefs.SetInt("CoinNum", 100);
        StartGame();
        string screen = Play("right", "right", "enter");
        Assert.Equal(GameState.GS_SHOP_MENU, GameState.GetIns().GetCurState());
        foreach (string name in new[] { "一点金币", "一摊金币", "一堆金币", "一袋金币", "一箱金币" })
            Assert.Contains(name, screen);

        Play("down", "enter");
        // Toasts are written to the console, so an error toast here means the purchase ended
        // without payment.
        Assert.Contains("[toast] error", console.ToString());
        Assert.Equal(GameState.GS_SHOP_MENU, GameState.GetIns().GetCurState());
        Assert.Equal(100, GameCounter.GetIns().CoinNum);

        // The send line calls addSessionId on AndroidHelper the way the Android side would, which
        // puts Utils into the buy-waiting state. Esc then leaves that state and shows the shop
        // rows again.
        Play("send AndroidHelper addSessionId 20261210001");
        Assert.Equal(GameState.GS_Loading_Buy_Menu, Utils.utilsState);
        screen = Play("esc");
        Assert.Equal(GameState.GS_SHOP_MENU, GameState.GetIns().GetCurState());
        Assert.Contains("一点金币", screen);
    }

    [Fact]
    public void RedeemCodeIsTypedAndSentAndAnEmptyCodeIsRefused()
    {
        StartGame();
        string screen = Play("left", "left", "enter");
        Assert.Equal(GameState.GS_DUIHUSN_MENU, GameState.GetIns().GetCurState());
        Assert.Contains("请输入兑换码", screen);

        // Confirming without typing anything leaves the prompt directly above the confirm button,
        // so the empty code is refused and the page stays.
        screen = Play("enter", "down", "right", "enter");
        Assert.Contains("请输入兑换码\n确 定", screen);

        // The type line enters text into the focused input field.
        screen = Play("enter", "up", "enter", "type ABC123");
        Assert.Contains("ABC123", screen);
    }

    [Fact]
    public void RoleSelectBrowsesHeroesOffersTheLockedOneAndLeadsToUpgradeMapAndMenu()
    {
        StartGame();
        string screen = Play("enter");
        Assert.Equal(GameState.GS_ROLE_SELECT, GameState.GetIns().GetCurState());
        // The first hero is shown at level 1. Right moves to a hero that is not owned, and enter
        // on it asks whether to buy it.
        Assert.Contains("游游\nLV 1", screen);
        screen = Play("right");
        Assert.Contains("呆呆妹", screen);
        Assert.Contains("寻宝达人", screen);
        screen = Play("enter");
        Assert.Contains("还没有呆呆妹\\n是否购买", screen);
        // Buying from that question ends in an error toast, and the question stays on screen.
        Play("enter");
        Assert.Contains("[toast] error", console.ToString());
        Assert.Contains("还没有呆呆妹", Program.Screen());
        Play("left", "enter", "left", "menu");
        Assert.Equal(GameState.GS_ATTRIBUTEUPGRADE, GameState.GetIns().GetCurState());
        // Esc from the upgrade page returns to role select, where enter opens the map. Two escs
        // then lead back to the main menu.
        Play("esc", "enter");
        Assert.Equal(GameState.GS_GAME_MAPS, GameState.GetIns().GetCurState());
        Play("esc", "esc");
        Assert.Equal(GameState.GS_GAME_MENU, GameState.GetIns().GetCurState());
    }

    [Fact]
    public void AttributePageShowsTheHeroAndTheFiveAttributesFromTheTables()
    {
        PlayerPrefs.SetInt("attributeUpgradeID2", 3);
        PlayerPrefs.SetInt("heroAttribute_0_level", 2);
        StartGame();
        string screen = Play("enter", "menu");
        // After the hero's name, level and two stat values come five LV/value pairs. The third
        // pair shows LV 3, taken from attributeUpgradeID2, so the id suffix is the zero-based row
        // index.
        Assert.Contains("游游\nLV 2\nattributeLight\n4\n12\nLV 1\n3\nLV 1\n3\nLV 3\n7\nLV 1\n5\nLV 1\n1\n", screen);
        Play("esc");
        Assert.Equal(GameState.GS_ROLE_SELECT, GameState.GetIns().GetCurState());
    }

    [Fact]
    public void EnterUpgradesTheHighlightedRowForItsGoldAndTooLittleGoldLeadsToTheShop()
    {
        PlayerPrefs.SetInt("CoinNum", 1000);
        StartGame();
        // The two enters upgrade the hero and its first attribute. Together they cost 800 of the
        // 1000 seeded coins, leaving 200, and they save level 2 for both.
        string screen = Play("enter", "menu", "enter", "down", "down", "down", "enter");
        Assert.Contains("200\ntopPowerBackground", screen);
        Assert.Contains("LV 2\n4\n12\nLV 2\n4\nattributeLight", screen);
        Assert.Equal(new[] { 200, 2, 2 }, new[] { "CoinNum", "heroAttribute_0_level", "attributeUpgradeID0" }.Select(PlayerPrefs.GetInt));
        // With only 200 coins the highlighted row cannot be afforded. Confirming the
        // not-enough-gold prompt opens the shop's gold tab and spends nothing.
        screen = Play("up", "enter");
        Assert.Contains("金币不足", screen);
        Play("enter");
        Assert.Equal(GameState.GS_SHOP_MENU, GameState.GetIns().GetCurState());
        Assert.Contains("shopGoldTab", Program.Screen());
        Assert.Equal(200, GameCounter.GetIns().CoinNum);
        Assert.Equal(1, PlayerPrefs.GetInt("heroAttribute_0_ap"));
    }

    [Fact]
    public void LevelMapLocksByStarsAndEnteringALevelSpendsPower()
    {
        StartGame();
        // The wait line lets two seconds of game time pass before the map is read.
        string screen = Play("enter", "enter", "wait 2");
        Assert.Equal(GameState.GS_GAME_MAPS, GameState.GetIns().GetCurState());
        for (int i = 1; i <= 5; i++)
            Assert.Contains("第" + i + "关", screen);
        screen = Play("right", "enter");
        // The second level is locked until the first is won, so a prompt naming the first level
        // appears.
        Assert.Contains("需要通过第1关", screen);
        screen = Play("enter", "left", "enter");
        Assert.Contains("进度读取", screen);
        Assert.Equal(GameState.GS_SCENE_LOADING, GameState.GetIns().GetCurState());
        // Entering the first level costs 2 power, leaving the saved count at 28.
        Assert.Equal(28, PlayerPrefs.GetInt("my_power_cout"));
    }

    [Fact]
    public void StarsSavedForALevelUnlockTheNext()
    {
        PlayerPrefs.SetInt("checkPoint_id", 1);
        PlayerPrefs.SetInt("map_stars_0", 2);
        PlayerPrefs.SetInt("new_check_id", 1);
        StartGame();
        string screen = Play("enter", "enter", "wait 2");
        // Two saved stars on level 0 show as a total of 2 and two star icons, and the saved
        // progress leaves the next level open.
        Assert.Contains("\n2\n海底世界", screen);
        Assert.Contains("mapStar\nmapStar", screen);
        screen = Play("enter");
        Assert.DoesNotContain("需要", screen);
        Assert.Contains("进度读取", screen);
    }

    [Fact]
    public void AllLevelsWonOpensTheMapWithNothingLocked()
    {
        PlayerPrefs.SetInt("checkPoint_id", 5);
        PlayerPrefs.SetInt("new_check_id", 5);
        for (int i = 0; i < 5; i++)
            PlayerPrefs.SetInt("map_stars_" + i, 3);
        StartGame();
        string screen = Play("enter", "enter", "wait 2");
        // Three stars on each of the five levels sum to 15.
        Assert.Contains("\n15\n海底世界", screen);
        Assert.DoesNotContain("mapLock", screen);
    }

    [Fact]
    public void NotEnoughPowerAsksForItAndOpensTheShop()
    {
        PlayerPrefs.SetInt("my_power_max", 30);
        PlayerPrefs.SetInt("power_time_m", 170);
        StartGame();
        // This is set after StartGame so it overrides the loaded value. With 1 power against a
        // cost of 2, the prompt asks for power, confirming it opens the shop, and nothing is
        // spent.
        Utils.my_power_cout = 1;
        string screen = Play("enter", "enter", "wait 2", "enter");
        Assert.Contains("需要2体力", screen);
        Play("enter");
        Assert.Equal(GameState.GS_SHOP_MENU, GameState.GetIns().GetCurState());
        Assert.Equal(1, Utils.my_power_cout);
    }

    [Fact]
    public void PowerRegeneratesWithGameTimeIsSavedAndCapped()
    {
        PlayerPrefs.SetInt("my_power_max", 30);
        PlayerPrefs.SetInt("my_power_cout", 28);
        PlayerPrefs.SetInt("power_time_m", 5);
        StartGame();
        // power_time_m is the number of seconds left until the next point. Seven seconds pass the
        // 5 that remain, which raises 28 to 29 and saves the new count at once.
        Play("wait 7");
        Assert.Equal(29, Utils.my_power_cout);
        Assert.Equal(29, PlayerPrefs.GetInt("my_power_cout"));
        // These 381 further seconds would cover more than one point, but the count stops at the
        // maximum of 30.
        Play("wait 181", "wait 200");
        Assert.Equal(30, Utils.my_power_cout);
        Assert.Equal(30, PlayerPrefs.GetInt("my_power_cout"));
    }

    [Fact]
    public void AStartCountsTheSavedCountdownDownByTheTimeAway()
    {
        PlayerPrefs.SetInt("my_power_max", 30);
        PlayerPrefs.SetInt("my_power_cout", 28);
        PlayerPrefs.SetInt("power_time_m", 100);
        // last_Time_cout is a Unix time in milliseconds stored as a string. Set 200.5 seconds
        // back, it lets the first 100 seconds finish one point (28 to 29). The remaining seconds
        // are taken off the next countdown, leaving 80, and both values are saved.
        long now = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        PlayerPrefs.SetString("last_Time_cout", "" + (now - 200500));
        StartGame();
        Assert.Equal(29, Utils.my_power_cout);
        Assert.Equal(80, Utils.power_time_m);
        Assert.Equal(29, PlayerPrefs.GetInt("my_power_cout"));
        Assert.Equal(80, PlayerPrefs.GetInt("power_time_m"));
    }
}
