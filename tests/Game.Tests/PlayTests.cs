/*
 * Tests that drive the main scene with remote-key commands through Play, each starting from
 * EnterLevel, which walks from the menu into level 1 and checks each stage until the state is
 * GS_PLAYING. After each step the tests check the game's singletons (GameState, Hero, GameCounter,
 * SpriteManager) and the PlayerPrefs. Some tests seed PlayerPrefs before entering a level, to fix
 * prop counts or coins. Collisions are simulated by sending OnTriggerEnter2D to the hero with
 * colliders that Obstacle builds.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// A level entered from the map, played with the remote, won or lost.
public class PlayTests : SceneTest
{
    /// Menu -> role select -> map -> level 1: loading, mission panel, countdown, play.
    static string EnterLevel()
    {
        StartGame();
        // The third enter starts level 1; one second later the screen must still show the loading
        // text.
        string screen = Play("enter", "enter", "enter", "wait 1");
        Assert.Contains("进度读取", screen);
        // Four more seconds reach GS_GETREADY, with the mission panel showing the 100-coin goal.
        screen = Play("wait 4");
        Assert.Equal(GameState.GS_GETREADY, GameState.GetIns().GetCurState());
        Assert.Contains("[fddc00]收集金币[-] 100 [fddc00]枚[-]", screen);
        // Enter closes the panel, and the screen then shows ui_arrow3; three seconds later the
        // state must be GS_PLAYING.
        Assert.Contains("ui_arrow3", Play("enter"));
        Play("wait 3");
        Assert.Equal(GameState.GS_PLAYING, GameState.GetIns().GetCurState());
        return Program.Screen();
    }

    /// <summary>
    /// Read fresh on each access, so a value taken before a Play can be compared with one taken
    /// after it.
    /// </summary>
    static float HeroY
    {
        get { return Hero.GetIns().transform.position.y; }
    }

    [Fact]
    public void PlayALevelWithUpDownCountersBombPauseAndQuit()
    {
        EnterLevel();
        string screen = Play("wait 3");
        // After three seconds of play, the number before 米 must exceed 50; if there is no match,
        // the group is empty and int.Parse throws.
        Assert.True(int.Parse(Regex.Match(screen, @"(\d+)米").Groups[1].Value) > 50);
        Assert.True(GameCounter.GetIns().CurCoinNum > 0);
        // The screen text has the current coin count on the line right after gameUIGold.
        Assert.Contains("gameUIGold\n" + GameCounter.GetIns().CurCoinNum + "\n", screen);

        // Left alone, the hero sinks; holding up for one second raises it by more than one unit
        // while the state stays STATE_MOVE_DOWN, and after release it sinks again.
        Assert.True(Hero.GetIns().fsm.IsCurrStateID(StateEnum.STATE_MOVE_DOWN));
        float y = HeroY;
        Play("hold up 1");
        Assert.True(HeroY > y + 1f);
        Assert.True(Hero.GetIns().fsm.IsCurrStateID(StateEnum.STATE_MOVE_DOWN));
        y = HeroY;
        Play("wait 1");
        Assert.True(HeroY < y);

        // Left uses the skill counted by addPropNumber2; afterwards the stored count is 3,
        // matching the label under menuBombIcon.
        screen = Play("left");
        Assert.Equal(3, PlayerPrefs.GetInt("addPropNumber2"));
        Assert.Contains("menuBombIcon\ngameUISkillMask\n3\n", screen);

        screen = Play("k");
        Assert.Equal(GameState.GS_PAUSE, GameState.GetIns().GetCurState());
        Assert.Contains("暂 停", screen);
        // While paused, a second of waiting must leave the distance unchanged.
        float distance = GameCounter.GetIns().Distance;
        Play("wait 1");
        Assert.Equal(distance, GameCounter.GetIns().Distance);
        // Enter resumes, and the four seconds cover the wait before GS_PLAYING, after which the
        // distance grows again.
        Play("enter", "wait 4");
        Assert.Equal(GameState.GS_PLAYING, GameState.GetIns().GetCurState());
        Assert.True(GameCounter.GetIns().Distance > distance);

        // Esc opens the menu, and left then enter confirm quitting; the hero singleton is gone
        // afterwards.
        Play("esc", "left", "enter", "wait 4");
        Assert.Equal(GameState.GS_GAME_MENU, GameState.GetIns().GetCurState());
        Assert.Null(Hero.GetIns());
    }

    [Fact]
    public void ASkillWithNoneLeftOffersItsPurchase()
    {
        // The skill count is set to 0 before entering, so the first left press finds none and
        // opens the purchase offer (GS_GAMEBUY).
        PlayerPrefs.SetInt("gaoda_save", 1);
        PlayerPrefs.SetInt("addPropNumber2", 0);
        EnterLevel();
        string screen = Play("left");
        Assert.Equal(GameState.GS_GAMEBUY, GameState.GetIns().GetCurState());
        Assert.Contains("核弹不足", screen);
        // Left then enter closes the offer, and play resumes after four seconds.
        Play("left", "enter", "wait 4");
        Assert.Equal(GameState.GS_PLAYING, GameState.GetIns().GetCurState());
    }

    [Fact]
    public void WinningSavesStarsAndCoinsAndNextLevelPlaysTheRandomMap()
    {
        EnterLevel();
        // Thirty-four seconds of untouched play reach GS_SUCCESS; six more bring up the win
        // screen.
        Play("wait 34");
        Assert.Equal(GameState.GS_SUCCESS, GameState.GetIns().GetCurState());
        string screen = Play("wait 6");
        Assert.Contains("gameWinStar", screen);
        // Stars for level 1 are stored under map_stars_0 and must be 1 to 3; the coin total must
        // equal the saved CoinNum.
        int stars = PlayerPrefs.GetInt("map_stars_0");
        Assert.InRange(stars, 1, 3);
        int coins = GameCounter.GetIns().CoinNum;
        Assert.True(coins > 0);
        Assert.Equal(coins, PlayerPrefs.GetInt("CoinNum"));

        // Enter goes to the next level; after eight seconds it is in GS_GETREADY on a map whose
        // grid is random.
        Play("enter", "wait 8");
        Assert.Equal(GameState.GS_GETREADY, GameState.GetIns().GetCurState());
        Assert.True(SceneManager.GetIns().mapInfo.bMapGridRandom);
        // Enter, then the countdown, 34 seconds of play and the win screen; the coin total must
        // exceed the first level's and be saved again.
        Play("enter", "wait 3", "wait 34", "wait 6");
        Assert.Equal(GameState.GS_SUCCESS, GameState.GetIns().GetCurState());
        Assert.True(GameCounter.GetIns().CoinNum > coins);
        Assert.Equal(GameCounter.GetIns().CoinNum, PlayerPrefs.GetInt("CoinNum"));

        Play("left", "enter", "wait 4");
        Assert.Equal(GameState.GS_GAME_MENU, GameState.GetIns().GetCurState());

    }

    /// <summary>
    /// Holds up for one second at a time, at most 30 times, stopping as soon as the state is
    /// GS_RESURRECTION; the assert fails if 30 holds were not enough.
    /// </summary>
    static void SwimUpUntilLifeIsLost()
    {
        for (int i = 0; i < 30 && GameState.GetIns().GetCurState() != GameState.GS_RESURRECTION; i++)
            Play("hold up 1");
        Assert.Equal(GameState.GS_RESURRECTION, GameState.GetIns().GetCurState());
    }

    [Fact]
    public void LosingOffersRevivalByPropThenGoldAtADoublingPriceThenTheFailScreen()
    {
        // One revival prop and 3000 coins are seeded, so the first revival uses the prop and the
        // second uses gold.
        PlayerPrefs.SetInt("gaoda_save", 1);
        PlayerPrefs.SetInt("addPropNumber1", 1);
        PlayerPrefs.SetInt("CoinNum", 3000);
        EnterLevel();
        SwimUpUntilLifeIsLost();
        Assert.Contains("复活", Program.Screen());
        // The first revival uses up the prop, leaves the hero at 2 Hp and starts GS_COUNTDOWN.
        Play("enter");
        Assert.Equal(0, PlayerPrefs.GetInt("addPropNumber1"));
        Assert.Equal(2, Hero.GetIns().Date.heroInfo.Hp);
        Assert.Equal(GameState.GS_COUNTDOWN, GameState.GetIns().GetCurState());

        Play("wait 4");
        SwimUpUntilLifeIsLost();
        // The second revival is paid in gold: 3000 falls to 2000, and Resurrection_cout counts 2.
        Play("enter");
        Assert.Equal(2000, GameCounter.GetIns().CoinNum);
        Assert.Equal(2, Utils.Resurrection_cout);

        Play("wait 4");
        SwimUpUntilLifeIsLost();
        // On the third loss, left then enter decline revival, giving GS_GAMEOVER with the coins
        // saved; enter then leads to GS_ATTRIBUTEUPGRADE.
        Play("left", "enter", "wait 2");
        Assert.Equal(GameState.GS_GAMEOVER, GameState.GetIns().GetCurState());
        Assert.Equal(GameCounter.GetIns().CoinNum, PlayerPrefs.GetInt("CoinNum"));
        Play("enter", "wait 4");
        Assert.Equal(GameState.GS_ATTRIBUTEUPGRADE, GameState.GetIns().GetCurState());
    }

    /// <summary>
    /// Builds a tagged object with a child named modle and a BoxCollider2D, to be passed to the
    /// hero's trigger handler.
    /// </summary>
    static Collider2D Obstacle(string tag)
    {
        GameObject rock = new GameObject("rock");
        rock.tag = tag;
        new GameObject("modle").transform.parent = rock.transform;
        return rock.AddComponent<BoxCollider2D>();
    }

    [Fact]
    public void AHitCostsLifeUnlessProtectedOrInvincible()
    {
        EnterLevel();
        Hero hero = Hero.GetIns();
        HeroInfo info = hero.Date.heroInfo;
        int hp = info.Hp;
        // With one protection, a tagobs hit costs no Hp and uses up the protection.
        info.ProtectNum = 1;
        hero.gameObject.SendMessage("OnTriggerEnter2D", Obstacle("tagobs"));
        Assert.Equal(hp, info.Hp);
        Assert.False(info.bProtected);

        // An unprotected tagobsmonster hit costs one Hp and makes the hero invincible, so the
        // tagzhangai hit right after costs nothing.
        hero.gameObject.SendMessage("OnTriggerEnter2D", Obstacle("tagobsmonster"));
        Assert.Equal(hp - 1, info.Hp);
        Assert.True(info.bInvincible);
        hero.gameObject.SendMessage("OnTriggerEnter2D", Obstacle("tagzhangai"));
        Assert.Equal(hp - 1, info.Hp);

        // After 1.5 seconds invincibility has ended, and a tagobs hit costs a second Hp.
        Play("wait 1.5");
        Assert.False(info.bInvincible);
        hero.gameObject.SendMessage("OnTriggerEnter2D", Obstacle("tagobs"));
        Assert.Equal(hp - 2, info.Hp);
    }

    [Fact]
    public void ItemsComeInFromTheRightAndAPickUpIsCountedAndPooled()
    {
        EnterLevel();
        Item item = null;
        // Polls for up to 20 half-second steps (10 seconds) for an Item in the SHOW state.
        for (int i = 0; i < 20 && item == null; i++)
        {
            Play("wait 0.5");
            item = SpriteManager.GetIns().spriteList.Find(s => s is Item && ((Item)s).State == Item.SHOW) as Item;
        }
        Assert.NotNull(item);
        // The item starts right of SceneLeft and its x falls over half a second.
        float x = item.transform.position.x;
        Assert.True(x > SceneManager.GetIns().SceneLeft);
        Play("wait 0.5");
        Assert.True(item.transform.position.x < x);

        // The pickup collider is on the itemModle child, not on the item's root.
        Collider2D modle = item.transform.FindChild("itemModle").GetComponent<Collider2D>();
        // Whichever kind the item is, the sum of the three counters must rise by exactly one.
        int accelerate = GameCounter.GetIns().ItemAccelerateNum, absorb = GameCounter.GetIns().ItemAbsorbNum, protect = GameCounter.GetIns().ItemProtectNum;
        Hero.GetIns().gameObject.SendMessage("OnTriggerEnter2D", modle);
        Assert.Equal(Item.BE_GET, item.State);
        Assert.False(item.gameObject.activeSelf);
        Assert.Equal(accelerate + absorb + protect + 1,
            GameCounter.GetIns().ItemAccelerateNum + GameCounter.GetIns().ItemAbsorbNum + GameCounter.GetIns().ItemProtectNum);
    }

    [Fact]
    public void TorpedoesFlyLeftAndAreRemovedPastTheLeftEdge()
    {
        EnterLevel();
        TSprite torpedo = null;
        // Polls for up to 10 seconds for a Torpedo among the managed sprites.
        for (int i = 0; i < 20 && torpedo == null; i++)
        {
            Play("wait 0.5");
            torpedo = SpriteManager.GetIns().spriteList.Find(s => s is Torpedo);
        }
        Assert.NotNull(torpedo);
        Assert.Equal("Torpedo", torpedo.name);
        float x = torpedo.transform.position.x;
        Play("wait 0.2");
        Assert.True(torpedo.transform.position.x < x);
        ((Bullet)torpedo).SetState(Bullet.IDLE);
        x = torpedo.transform.position.x;
        Play("wait 0.2");
        Assert.Equal(x, torpedo.transform.position.x);
        ((Bullet)torpedo).SetState(Bullet.SHOOTING);
        // Unity's == null is true once the object is destroyed, so the loop ends when the torpedo
        // is removed; it must then be gone from spriteList too.
        for (int i = 0; i < 20 && torpedo != null; i++)
            Play("wait 0.5");
        Assert.True(torpedo == null);
        Assert.DoesNotContain(torpedo, SpriteManager.GetIns().spriteList);
    }
}
