using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests;

public class BootTests
{
    // C1: the menu scene boots through Main's stages to the main menu.
    [Fact]
    public void TheMenuSceneBootsToTheMainMenu()
    {
        Play.Start();

        Assert.Equal("MainMenu", Player.Scene);
        Assert.True(Player.IsMenuActive("MenuMain"));
        Assert.Contains(Play.BridgeCalls("init"), c => c.Contains("AndroidInterface"));
        Assert.Empty(Play.Errors);
    }
}
