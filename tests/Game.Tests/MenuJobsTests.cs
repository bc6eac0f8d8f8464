using System.Linq;
using UnityEngine;
using Xunit;

/// Jobs 1-8 and 12: the game starts and its menus work from the TV remote.
public class MenuJobsTests : SceneTest
{
    static string[] Lines(string screen)
    {
        return screen.Split('\n');
    }

    [Fact]
    public void Job1_StartShowsTheMainMenuReadsTheTablesAndAsksTheAndroidSideForTheMac()
    {
        string screen = StartGame();
        Assert.Equal(new[] { "兑换码", "公告", "开始游戏", "menuButtLight", "无尽模式", "商城", "设置" }, Lines(screen).Skip(1).Take(7));
        Assert.Equal(GameState.GS_GAME_MENU, GameState.GetIns().GetCurState());
        Assert.Equal(3, Utils.hero_role_max);
        Assert.Equal(5, Utils.shopListString.Length);
        Assert.Equal(10, Utils.attribute_upgradeTXT_string[4].Length);
        Assert.NotNull(Utils.gaoda_mac_id);
    }

    [Fact]
    public void Job2_MenuFocusMovesClosedFunctionsPopAndEscQuits()
    {
        StartGame();
        string screen = Play("left");
        Assert.Contains("公告\nmenuButtLight\n开始游戏", screen);
        screen = Play("enter");
        Assert.Contains("功能未开启", screen);
        screen = Play("enter", "esc");
        Assert.DoesNotContain("功能未开启", screen);
        Assert.Contains("是否要退出游戏", screen);
        Assert.False(EngineLoop.QuitRequested);
        Play("right", "enter");
        Assert.True(EngineLoop.QuitRequested);
    }

    [Fact]
    public void Job3_SettingsToggleMusicAndSoundEffectsAndOkReturnsToTheMenu()
    {
        StartGame();
        string screen = Play("right", "right", "right", "enter");
        Assert.Contains("音 乐", screen);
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
    public void Job4_ShopShowsItsRowsBuyingEndsUnpaidAndEscCancelsTheWaitingScreen()
    {
        PlayerPrefs.SetInt("CoinNum", 100);
        StartGame();
        string screen = Play("right", "right", "enter");
        Assert.Equal(GameState.GS_SHOP_MENU, GameState.GetIns().GetCurState());
        foreach (string name in new[] { "一点金币", "一摊金币", "一堆金币", "一袋金币", "一箱金币" })
            Assert.Contains(name, screen);

        Play("down", "enter");
        Assert.Contains("[toast] error", console.ToString());
        Assert.Equal(GameState.GS_SHOP_MENU, GameState.GetIns().GetCurState());
        Assert.Equal(100, GameCounter.GetIns().CoinNum);

        screen = Play("send AndroidHelper addSessionId 20261210001");
        Assert.Equal(Constanst.BUY_WIDGET_POP, Utils.utilsState);
        screen = Play("esc");
        Assert.Equal(GameState.GS_SHOP_MENU, GameState.GetIns().GetCurState());
        Assert.Contains("一点金币", screen);
    }

    [Fact]
    public void Job5_RedeemCodeIsTypedAndSentAndAnEmptyCodeIsRefused()
    {
        StartGame();
        string screen = Play("left", "left", "enter");
        Assert.Equal(GameState.GS_DUIHUSN_MENU, GameState.GetIns().GetCurState());
        Assert.Contains("请输入兑换码", screen);

        screen = Play("enter", "down", "right", "enter");
        Assert.Contains("请输入兑换码\n确 定", screen);

        screen = Play("enter", "up", "enter", "type ABC123");
        Assert.Contains("ABC123", screen);
    }
}
