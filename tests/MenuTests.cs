/*
 * Checks the menu scene through the host: tests load scene 0, press buttons by method name with
 * Run, and read the six panels' states, the ad SDK, the store, Preferences and the printed output.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

public class MenuTests : SceneTest
{
    static CanvasMenu Menu
    {
        get { return GameObject.Find("Canvas").GetComponent<CanvasMenu>(); }
    }

    static bool[] Panels()
    {
        CanvasMenu menu = Menu;
        // The order is menu, level selection, help, exit, please-wait, like; once the menu has
        // started, only menu is shown.
        return new[] { menu.menu, menu.levelselection, menu.help, menu.exit, menu.pleaseWait, menu.like }.Select(o => o.activeSelf).ToArray();
    }

    [Fact]
    public void OpeningTheMenuRunsTimeShowsAdsAndOnlyTheMenuAndAsksForARatingEveryThirdLoad()
    {
        // Time is frozen and audio muted first, to show that opening the menu undoes both.
        Time.timeScale = 0;
        AudioListener.pause = true;
        Load(0);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.True(GSSdk.Instance.BannerShown);
        Assert.Equal(0, GSSdk.Instance.LastSequence);
        Assert.Contains("analytics: screen Main menu", Output);
        Assert.Equal(new[] { true, false, false, false, false, false }, Panels());
        // The rating panel stays hidden on the second load and shows on the third.
        Load(0);
        Assert.False(Menu.like.activeSelf);
        Load(0);
        Assert.True(Menu.like.activeSelf);
        Assert.Contains("Canvas plays RateUsAnim", Output);
    }

    [Fact]
    public void WithAdsRemovedTheMenuAndPlayShowNoAds()
    {
        // goods[0]'s item id is the ad-removal flag; set to 1, it means no banner is shown and no
        // sequence is asked for.
        PlayerPrefs.SetInt(Soomla.SoomlaTest.goods[0].ItemId, 1);
        Load(0);
        Run("Play");
        Assert.False(GSSdk.Instance.BannerShown);
        Assert.Equal(-1, GSSdk.Instance.LastSequence);
    }

    [Fact]
    public void PlayShowsTheLevelSelectionAndBackReturns()
    {
        Load(0);
        Run("Play");
        Assert.Equal(new[] { false, true, false, false, false, false }, Panels());
        Assert.Equal(1, GSSdk.Instance.LastSequence);
        Run("btnBackToMenu");
        Assert.Equal(new[] { true, false, false, false, false, false }, Panels());
    }

    /// <summary>
    /// _1a picks level 1 in its driving phase, which the gameplay scene shows with TruckLoaded.
    /// </summary>
    [Theory]
    [InlineData("_1", 1, false)]
    [InlineData("_1a", 1, true)]
    [InlineData("_4", 4, false)]
    public void PickingALevelLoadsTheGameplaySceneForIt(string button, int level, bool drivingPhase)
    {
        Load(0);
        Run("Play");
        Run(button);
        Assert.Contains("shown: pleaseWait", Output);
        Assert.Equal(1, Scene);
        Assert.Equal(level, Preferences.Instance.Level);
        Assert.Equal(drivingPhase, GameManager.level2check);
        Assert.Contains("analytics: screen Play level: " + level, Output);
        Assert.Equal(drivingPhase, GameObject.Find("TruckLoaded") != null);
    }

    [Fact]
    public void RemovingAdsIsRefusedUnpaidAndAdsKeepShowing()
    {
        Load(0);
        Run("RemoveAdsUp");
        Run("restore");
        Assert.Contains("refused (unpaid)", Output);
        Assert.Contains("analytics: ButtonClick MainMenuScreen RemoveAds 0", Output);
        Assert.Contains("store: nothing to restore", Output);
        // The store refuses the purchase and never sets the flag, so Play still asks for ad
        // sequence 1.
        Assert.False(PlayerPrefsX.GetBool("cts_unlock_remove_ads"));
        Run("Play");
        Assert.Equal(1, GSSdk.Instance.LastSequence);
    }

    [Fact]
    public void HelpShowsItsPanelAndCloseHelpReturns()
    {
        Load(0);
        Run("Help");
        Assert.True(Menu.help.activeSelf);
        Run("CloseHelp");
        Assert.Equal(new[] { true, false, false, false, false, false }, Panels());
    }

    [Fact]
    public void EscapeOrExitAsksAndYesQuits()
    {
        Load(0);
        // esc holds Escape down for one frame, which opens the exit panel just as the Exit button
        // does.
        Run("esc");
        Assert.True(Menu.exit.activeSelf);
        Run("NoExit");
        Assert.False(Menu.exit.activeSelf);
        Run("Exit");
        Assert.True(Menu.exit.activeSelf);
        Assert.DoesNotContain("quit", Output);
        Run("YesExit");
        Assert.Contains("quit", Output);
    }

    [Fact]
    public void RateAndMoreFunOpenTheirAddressesAndTheAnimationButtonsPlay()
    {
        Load(0);
        foreach (string button in new[] { "Rate", "MoreFun", "Later", "menustart", "menuback" })
        {
            Run(button);
        }
        foreach (string line in new[] { "open " + GSSdk.Instance.RateUsURL(), "open " + GSSdk.Instance.MoreFunURL(), "plays RateUsOut", "plays MainMenuAnim", "plays menuback" })
        {
            Assert.Contains(line, Output);
        }
    }
}
