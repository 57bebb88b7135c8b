using UnityEngine;
using Xunit;

// The scripts share static state (Game.instance, MENU.Width, the live scene).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void MenuChoosesTheWindowSizeThatTheGameOpensAt()
    {
        var play = new Play();
        var menu = (MENU)play.script;
        Assert.Equal((800, 600), (Screen.width, Screen.height));
        Assert.False(menu.ScreenPanel.activeSelf || menu.HelpPanel.activeSelf);

        play.Type("OnclickOption");
        Assert.True(menu.ScreenPanel.activeSelf);
        play.Type("screen1280_720");
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Assert.False(menu.ScreenPanel.activeSelf);

        play.Type("OnclickStart");
        Assert.Equal("Gold Miner", play.scene);
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
    }
}
