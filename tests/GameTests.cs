/*
 * End-to-end tests that drive the game only through Play, by typing the same words a player would:
 * button names, "down", or a frame count. Each test builds a new Play, so it starts at MENU. Round
 * starts a round. Grab places an item and throws the claw at it. Deliver waits until the claw is
 * swinging again. RoundEndingWith chains these until the round is paused. The checks read Game and
 * MENU fields, Screen, PlayerPrefs and the live scene, and PlayerPrefs keeps its ints from one
 * test to the next.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state (Game.instance, MENU.Width, the live scene).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static Play Round()
    {
        // The constructor loads MENU, and Type builds any scene asked for before it returns, so
        // the returned Play is already in "Gold Miner".
        var play = new Play();
        play.Type("OnclickStart");
        return play;
    }

    /// <summary>
    /// Gives the first live object with that name, or null if there is none. Items that share a
    /// name, like the two zuanshi, are told apart only by order.
    /// </summary>
    static GameObject Find(string name) => GameObject.scene.Find(o => o.name == name);

    static int Count(string name) => GameObject.scene.Count(o => o.name == name);

    /// <summary>
    /// The condition is checked before each one-frame step, so nothing runs if it already holds.
    /// Reaching 5000 frames without it does not fail here; the caller's asserts catch that.
    /// </summary>
    static void Run(Play play, Func<bool> until)
    {
        for (var i = 0; i < 5000 && !until(); i++)
            play.Type("1");
    }

    // Puts an item of that kind on the claw's line, throws, and runs until the claw pulls back.
    static Game Grab(Play play, string kind)
    {
        Vector3 p = play.game.transform.position, h = Find("gouzi").transform.position;
        // Sets the item at 1.5 times the pivot-to-hook vector, on the rope's current line. With
        // the claw unturned, pivot (0, 3.5) and hook (0, 1.5) give (0, 0.5).
        Find(kind).transform.position = new Vector3(p.x + 1.5f * (h.x - p.x), p.y + 1.5f * (h.y - p.y), 0);
        // The key counts only in the next frame, which is Run's first step; Frame clears keysDown
        // after the Update calls.
        play.Type("down");
        Run(play, () => play.game.GameState == state.SHOUHUI);
        return play.game;
    }

    static void Deliver(Play play) => Run(play, () => play.game.GameState == state.XUANZHUAN);

    static Play RoundEndingWith(int highest, params string[] kinds)
    {
        // Set before the round because the stored best decides what the end panels show, and
        // PlayerPrefs carries over from earlier tests.
        PlayerPrefs.SetInt("Highest", highest);
        var play = Round();
        foreach (var kind in kinds)
        {
            Grab(play, kind);
            Deliver(play);
        }
        // The 60-second clock needs about 3600 frames at 1/60 s each, within Run's 5000.
        Run(play, () => play.game.pause);
        return play;
    }

    [Fact]
    public void MenuChoosesTheWindowSizeThatTheGameOpensAt()
    {
        MENU.Width = MENU.Height = 0; // as when the program starts
        var play = new Play();
        play.Type("OnclickStart");
        // No size was chosen, so the game opens at 800x600.
        Assert.Equal((800, 600), (Screen.width, Screen.height));
        play.Type("Onclickmenu");
        var menu = (MENU)play.script;
        Assert.False(menu.ScreenPanel.activeSelf || menu.HelpPanel.activeSelf);

        play.Type("OnclickOption");
        Assert.True(menu.ScreenPanel.activeSelf);
        play.Type("screen1600_900");
        Assert.Equal((1600, 900), (Screen.width, Screen.height));
        play.Type("OnclickOption");
        play.Type("screen1280_720");
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Assert.False(menu.ScreenPanel.activeSelf);
        play.Type("OnclickHelp");
        Assert.True(menu.HelpPanel.activeSelf);
        play.Type("OnclickBackHelp");
        Assert.False(menu.HelpPanel.activeSelf);

        play.Type("OnclickStart");
        Assert.Equal("Gold Miner", play.scene);
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        new Play().Type("Onclickquit");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void RoundStartsWithItsClockCountingDownFrom60()
    {
        var play = new Play();
        play.Type("screen1600_900");
        play.Type("OnclickStart");
        Assert.Equal((1600, 900), (Screen.width, Screen.height));
        Assert.False(play.game.GameoverPanel.activeSelf || play.game.WingamePanel.activeSelf);
        play.Type("1");
        // After one frame the clock still shows 60. It shows 59 only after 61 frames in all.
        Assert.Equal("60", play.game.timetext.text);
        play.Type("60");
        Assert.Equal("59", play.game.timetext.text);
    }

    [Fact]
    public void ClawSwingsBetween60DegreesEachSide()
    {
        var play = Round();
        float min = 0, max = 0;
        for (var i = 0; i < 2600; i++)
        {
            play.Type("1");
            var z = play.game.transform.eulerAngles.z;
            // eulerAngles is kept in [0, 360), so z above 180 maps back to a left-side angle, and
            // max tracks only right-side angles. The 0.07 margin allows the last step to pass 60.
            min = Math.Min(min, z > 180 ? z - 360 : z);
            max = Math.Max(max, z > 180 ? 0 : z);
        }
        Assert.InRange(max, 60, 60.07f);
        Assert.InRange(min, -60.07f, -60);
    }

    [Fact]
    public void ThrowGrabsTheItemInLineAndPaysItOnReturn()
    {
        var play = Round();
        // The test expects 143 frames of swing to line the claw up with a zuanshi.
        play.Type("143");
        play.Type("down");
        play.Type("10");
        Assert.Equal(state.SHENCHANG, play.game.GameState);
        Assert.True(play.game.shengzi.transform.localScale.y > 1);

        Run(play, () => play.game.GameState == state.SHOUHUI);
        Assert.Equal("zuanshi", play.game.Dragobject.name);
        // The pull slows from 0.01 to 0.007 while a zuanshi is hooked and returns to 0.01 after
        // delivery.
        Assert.Equal(0.007f, play.game.Nonespeed);
        play.Type("5");
        Assert.Equal(Find("gouzi").transform.position, play.game.Dragobject.transform.position);

        Deliver(play);
        Assert.Equal(300, play.game.source);
        Assert.Equal("300", play.game.sourcetext.text);
        // Two zuanshi were built, and the delivered one is gone.
        Assert.Equal(1, Count("zuanshi"));
        Assert.Equal(0.01f, play.game.Nonespeed);
    }

    [Theory]
    [InlineData("kuangjin", 100, 0.002f)]
    [InlineData("Mjinkuang", 75, 0.005f)]
    [InlineData("Sjinkuang", 50, 0.007f)]
    [InlineData("zuanshi", 300, 0.007f)]
    [InlineData("rock", 0, 0.002f)]
    [InlineData("Mouse", 10, 0.002f)]
    public void EachItemKindPaysItsValueAtItsPullSpeed(string kind, int value, float speed)
    {
        var play = Round();
        var item = Grab(play, kind).Dragobject;
        Assert.Equal(kind, item.name);
        Assert.Equal(speed, play.game.Nonespeed);
        Deliver(play);
        Assert.Equal(value, play.game.source);
        // Object's == treats a destroyed object as null, so this checks that the delivered item
        // was destroyed.
        Assert.True(item == null);
    }

    [Fact]
    public void MissAtTheFieldsEdgePullsBackEmpty()
    {
        var play = Round();
        // After 830 frames the throw reaches the field's side with nothing in its way. Play
        // reports the background touched once |x| passes 8.9.
        play.Type("830");
        play.Type("down");
        Run(play, () => play.game.GameState == state.SHOUHUI);
        Assert.True(Find("gouzi").transform.position.x > 8.5f);
        Assert.True(play.game.Dragobject == null);
        Deliver(play);
        Assert.Equal(0, play.game.source);
        // The 10 built items plus gouzi: nothing was taken.
        Assert.Equal(11, UnityEngine.Object.FindObjectsOfType<GameBehaviour>().Length);
    }

    [Fact]
    public void MouseTurnsAtTheFieldsSides()
    {
        var play = Round();
        var mouse = UnityEngine.Object.FindObjectsOfType<Mouse>()[0];
        // Near the left side, 40 frames must turn the mouse right before it moves farther out.
        mouse.transform.position = new Vector3(-7.55f, -3, 0);
        play.Type("40");
        Assert.True(mouse.runright);
        Assert.True(mouse.transform.position.x > -7.6f);
        mouse.transform.position = new Vector3(7.75f, -3, 0);
        play.Type("40");
        Assert.False(mouse.runright);
        Assert.True(mouse.transform.position.x < 7.8f);
    }

    [Fact]
    public void RoundEndsAtTimeZeroLostBelow800AndWonAt800()
    {
        // 300 is below 800, so the round is lost. With the best at 0, the score also becomes the
        // new best.
        var play = RoundEndingWith(0, "zuanshi");
        var lost = play.game;
        Assert.True(lost.GameoverPanel.activeSelf && !lost.WingamePanel.activeSelf);
        Assert.Equal(("300", "300", "0"), (lost.scoretext.text, lost.Highesttext.text, lost.timetext.text));
        var clock = lost.timego;
        play.Type("60");
        // The clock stays put once the round has ended.
        Assert.Equal(clock, lost.timego);
        Assert.Equal(300, PlayerPrefs.GetInt("Highest", 0));

        // 300 + 300 + 100 + 100 makes exactly 800, which wins.
        var won = RoundEndingWith(300, "zuanshi", "zuanshi", "kuangjin", "kuangjin").game;
        Assert.True(won.WingamePanel.activeSelf && !won.GameoverPanel.activeSelf);
        Assert.Equal(("800", "800"), (won.winsourcetext.text, won.winhighesttext.text));
        Assert.Equal(800, PlayerPrefs.GetInt("Highest", 0));
    }

    [Fact]
    public void ShopPausesTheRoundAndSellsForGold()
    {
        var play = Round();
        Grab(play, "zuanshi");
        Deliver(play);
        var game = play.game;
        play.Type("OnClickstop");
        Assert.True(game.ShopPanel.activeSelf);
        Assert.Equal("300", game.shopgoldtext.text);
        var (clock, angle) = (game.timego, game.transform.eulerAngles.z);
        play.Type("60");
        // While the shop is open, neither the clock nor the swing moves.
        Assert.Equal((clock, angle), (game.timego, game.transform.eulerAngles.z));

        play.Type("Onclickshopdali");
        play.Type("Onclickshopzhadan");
        play.Type("Onclickshoptime");
        // Three purchases take 300 down to 100, and each count goes from 2 to 3.
        Assert.Equal(("100", "100"), (game.sourcetext.text, game.shopgoldtext.text));
        Assert.Equal(("3", "3", "3"), (game.dalitext.text, game.boomtext.text, game.timeyaotext.text));
        foreach (var (enter, exit) in new[] { ("Entertriggerdali", "exitdali"), ("Enterboom", "exitboom"), ("Entertimeyaoshui", "exittimeyao") })
        {
            play.Type(enter);
            Assert.NotEmpty(game.informationtext.text);
            play.Type(exit);
            Assert.Empty(game.informationtext.text);
        }

        play.Type("Onclickbackshop");
        Assert.False(game.ShopPanel.activeSelf);
        play.Type("60");
        Assert.True(game.timego < clock);
    }

    [Fact]
    public void StrengthPotionSpeedsUpThePull()
    {
        var play = Round();
        var game = Grab(play, "kuangjin");
        play.Type("dali");
        // A strength potion raises the pull speed for kuangjin from 0.002 to 0.01 and uses one of
        // the two potions.
        Assert.Equal(0.01f, game.Nonespeed);
        Assert.Equal((1, "1"), (game.dalicount, game.dalitext.text));
    }

    [Fact]
    public void BombBlowsUpThePulledItemWithNoPoints()
    {
        var play = Round();
        var game = Grab(play, "kuangjin");
        play.Type("baozha");
        var blast = Find("Booma(Clone)");
        // The blast is copied in at Goutran's position. It destroys one of the two kuangjin, and
        // the claw returns empty at 0.01.
        Assert.Equal(game.Goutran.transform.position, blast.transform.position);
        Assert.Equal(1, Count("kuangjin"));
        Assert.Equal((0.01f, "1"), (game.Nonespeed, game.boomtext.text));
        Deliver(play);
        Assert.Equal(0, game.source);
        // Play ends a blast's animation 30 frames after it is first seen, so it is destroyed by
        // now.
        play.Type("30");
        Assert.True(blast == null);
    }

    [Fact]
    public void TimePotionAddsTenSeconds()
    {
        var play = Round();
        play.Type("Onclicktimegoy");
        Assert.Equal(70, play.game.timego);
        Assert.Equal("1", play.game.timeyaotext.text);
    }

    [Fact]
    public void AfterTheRoundMenuOrNextRound()
    {
        var play = RoundEndingWith(0);
        play.Type("OnclickNextGame");
        Assert.Equal("Gold Miner", play.scene);
        Assert.False(play.game.GameoverPanel.activeSelf);
        // The next round is rebuilt with a full clock, no score, and all 11 scripted objects
        // again.
        Assert.Equal((60f, 0, 11), (play.game.timego, play.game.source, UnityEngine.Object.FindObjectsOfType<GameBehaviour>().Length));

        play = RoundEndingWith(0);
        play.Type("Onclickmenu");
        Assert.Equal("MENU", play.scene);
        // Going back to the menu restores the 800x600 window.
        Assert.Equal((800, 600), (Screen.width, Screen.height));
    }

    [Fact]
    public void PotionAndBombDoNothingWithNothingPulledBackOrNoneLeft()
    {
        var play = Round();
        var game = play.game;
        // Neither the potion nor the bomb has any effect while the claw is only swinging.
        play.Type("dali");
        play.Type("baozha");
        Grab(play, "rock");
        Deliver(play);
        play.Type("down");
        Run(play, () => game.GameState == state.SHOUHUI);
        play.Type("dali");
        play.Type("baozha");
        // The throw at 704 is expected to come back empty, so both counts stay at 2 and no blast
        // appears.
        Assert.Equal((2, 2, 0), (game.dalicount, game.boomcount, Count("Booma(Clone)")));

        Deliver(play);
        Grab(play, "zuanshi");
        // Only two potions are left, so the third dali does nothing. The bomb leaves one.
        foreach (var word in new[] { "dali", "dali", "dali", "baozha" })
            play.Type(word);
        Deliver(play);
        Grab(play, "zuanshi");
        play.Type("baozha");
        Deliver(play);
        var item = Grab(play, "kuangjin").Dragobject;
        play.Type("dali");
        play.Type("baozha");
        // With nothing left, kuangjin keeps its slow pull and is not blown up.
        Assert.Equal((0, 0, 0.002f), (game.dalicount, game.boomcount, game.Nonespeed));
        Assert.True(item != null);
    }

    [Fact]
    public void TimePotionDoesNothingOnceTheClockRanOut()
    {
        var play = RoundEndingWith(0);
        var clock = play.game.timego;
        play.Type("Onclicktimegoy");
        // Once the clock has run out, the time potion is refused and not spent.
        Assert.Equal((clock, 2), (play.game.timego, play.game.timecount));
    }

    [Fact]
    public void BestScoreStaysWhenNotBeaten()
    {
        var lost = RoundEndingWith(500, "zuanshi").game;
        // A score of 300 does not beat 500, so the shown best stays 500.
        Assert.Equal("500", lost.Highesttext.text);
        var won = RoundEndingWith(1000, "zuanshi", "zuanshi", "kuangjin", "kuangjin").game;
        Assert.Equal("1000", won.winhighesttext.text);
        Assert.Equal(1000, PlayerPrefs.GetInt("Highest", 0));
    }

    [Fact]
    public void BuyingWithTooLittleGoldOnlyShowsTheMessage()
    {
        var play = Round();
        var game = Grab(play, "Sjinkuang");
        Deliver(play);
        play.Type("Onclickshoptime");
        // Sjinkuang pays 50, which is too little for the time potion.
        Assert.Equal((50, 2), (game.source, game.timecount));
        Assert.NotEmpty(game.informationtext.text);
        play.Type("Onclickshopdali");
        play.Type("Onclickshopzhadan");
        // The strength potion takes all 50 gold, so the bomb is then refused.
        Assert.Equal((0, 3, 2), (game.source, game.dalicount, game.boomcount));
    }
}
