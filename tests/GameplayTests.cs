/*
 * Checks the gameplay scene through the host. Each test sets the level and the driving-phase flag,
 * loads scene 1, drives the scene with Run, and reads the results from scene objects,
 * GameManager's fields and statics, the ad SDK and the printed output. Waits are counted in
 * half-second frames, so wait 0.5 is one frame.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.Cameras;
using UnitySampleAssets.Vehicles.Car;
using Xunit;
using static Program;

public class GameplayTests : SceneTest
{
    static GameManager Game
    {
        get { return GameObject.Find("GameManager").GetComponent<GameManager>(); }
    }

    static Text Label
    {
        get { return GameObject.Find("txtTimer").GetComponent<Text>(); }
    }

    static string Followed
    {
        get { return GameObject.Find("Car Camera Rig").GetComponent<AutoCam>().Target?.parent.name; }
    }

    // A GameManager field, static or not, by its name.
    static GameObject Field(string name)
    {
        // GetValue ignores the instance for a static field, so both kinds work; an unknown name
        // makes GetField return null, and the call then throws.
        return (GameObject)typeof(GameManager).GetField(name).GetValue(Game);
    }

    static void Play(int level, bool drivingPhase)
    {
        // Both values are set before the load, so the scene's scripts find them when Start runs.
        Preferences.Instance.Level = level;
        GameManager.level2check = drivingPhase;
        Load(1);
    }

    [Theory]
    [InlineData(1, false, "150", "cranecontrol cameracreane", "drivingcontrol storyTeller", "PlayerExcavator", "PlayerPainter", false)]
    [InlineData(1, true, "150", "end1 truckloded drivingcontrol", "cranecontrol", "PlayerExcavator", "PlayerPainter", true)]
    [InlineData(2, false, "170", "cameracreane cranecontrol Ptruck mud1 mud2 mud3", "drivingcontrol Prolar ppainter pmover pmixer", null, "PlayerPainter", true)]
    [InlineData(3, false, "250", "bridge Ptruck", "pmixer Prolar ppainter pmover ptrucck", "PlayerTruck", "PlayerTruck", false)]
    [InlineData(4, false, "150", "bridge Prolar", "Ptruck ppainter ptrucck pmover", "PlayerRolar", "PlayerRolar", true)]
    [InlineData(5, false, "150", "bridge ppainter", "Ptruck Prolar ptrucck pmover pmixer", "PlayerPainter", "PlayerRolar", true)]
    public void EachLevelStartsWithItsTimerObjectsCameraAndSpawns(int level, bool drivingPhase, string timer, string shown, string hidden, string followed, string placed, bool truckControl)
    {
        Play(level, drivingPhase);
        Assert.Equal(timer, Label.text);
        Assert.All(shown.Split(' '), name => Assert.True(Field(name).activeSelf, name));
        Assert.All(hidden.Split(' '), name => Assert.False(Field(name).activeSelf, name));
        // Only levels above 2 show their end arrow, at endArrow[level - 1]: level 3 checks
        // EndArrow3.
        Assert.Equal(level > 2, Game.endArrow[level - 1].activeSelf);
        Assert.Equal(followed, Followed);
        // Steering keeps its built 0.1 when no vehicle is followed, as on level 2, and is 0.5
        // otherwise.
        Assert.Equal(followed == null ? 0.1f : 0.5f, GameObject.Find("Steering").GetComponent<Scrollbar>().value);
        Assert.Equal(truckControl, GameManager.PlayerTruck.GetComponent<TruckControl>().enabled);
        LevelManager spawns = Game.gameObject.GetComponent<LevelManager>();
        // On level 3 the placed vehicle, PlayerTruck, must stand on truckSpawns[2], at (300, 0,
        // 50).
        Assert.Equal(spawns.truckSpawns[level - 1].position, Field(placed).transform.position);
        Assert.Equal(spawns.playerSpawns[level - 1].position, GameManager.PlayerExcavator.transform.position);
        // Only the current level's placing spawn stays active: level 4 leaves just index 3.
        Assert.Equal(new[] { level - 1 }, Enumerable.Range(0, 5).Where(i => spawns.placingSpawns[i].gameObject.activeSelf));
    }

    [Fact]
    public void TheTimerCountsDownThenGameOverFreezesTheGame()
    {
        Play(1, false);
        Run("wait 2");
        Assert.Equal("149", Label.text);
        Run("wait 149");
        Assert.Equal("0", Label.text);
        Run("wait 1");
        // Game over first plays its dial while time still runs; the freeze, the paused audio and
        // ad sequence 2 follow two seconds later.
        Assert.Contains("CarTiltControlWithButtons plays dialGameOver 0", Output);
        Assert.Equal(1, Time.timeScale);
        Run("wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(2, GSSdk.Instance.LastSequence);
        Run("wait 3");
        // At timeScale 0 the frames pass no game time, so the timer stays at 0.
        Assert.Equal("0", Label.text);
    }

    [Fact]
    public void PauseFreezesTwoSecondsLaterAndContinueResumesOrCancelsTheFreeze()
    {
        // With the ad-removal flag on, the freeze asks for no ad sequence and LastSequence stays
        // -1.
        PlayerPrefs.SetInt("cts_unlock_remove_ads", 1);
        Play(3, false);
        Run("Paused");
        Run("wait 1");
        // Continue within two seconds of Paused cancels the pending freeze, so time is still
        // running three seconds later.
        Run("Continue");
        Run("wait 3");
        Assert.Equal(1, Time.timeScale);
        Run("Paused");
        Run("wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(-1, GSSdk.Instance.LastSequence);
        Run("wait 3");
        // While frozen, three more seconds leave the label at 245; only after Continue does it
        // tick on to 244.
        Assert.Equal("245", Label.text);
        Run("Continue");
        Run("wait 1");
        Assert.Equal("244", Label.text);
        Assert.False(AudioListener.pause);
        // The newline makes this match dialPause alone, not dialPauseOut.
        Assert.Contains("plays dialPause" + Environment.NewLine, Output);
        Assert.Contains("plays dialPauseOut", Output);
    }

    [Fact]
    public void TruckAndExcavatorTurnTheCameraAndHandOverTheControlsHalfASecondLater()
    {
        Play(1, false);
        Run("wait 1");
        // The camera and the end arrow change at once, while the controls change only after the
        // next half-second frame.
        Run("Truck");
        Assert.True(Game.endArrow[0].activeSelf);
        Assert.False(Game.storyTeller.activeSelf);
        Assert.Equal("PlayerTruck", Followed);
        Assert.True(Game.ControlsExcavator.activeSelf);
        Run("wait 0.5");
        Assert.False(Game.ControlsExcavator.activeSelf);
        Assert.True(GameManager.PlayerTruck.GetComponent<CarUserControl>().enabled);
        Run("Excavator");
        Assert.Equal("PlayerExcavator", Followed);
        Run("wait 0.5");
        Assert.True(Game.ControlsExcavator.activeSelf);
        Assert.False(GameManager.PlayerTruck.GetComponent<CarUserControl>().enabled);
        Assert.Equal(5f, GameManager.PlayerTruck.GetComponent<Rigidbody>().drag);
    }

    [Fact]
    public void TheStoryTellerShowsWhileExcavatorAndTruckAreClose()
    {
        Play(1, false);
        // The excavator stands on level 1's player spawn at (100, 0, 0), so (103, 0, 4) is 5 away
        // and (100, 0, 50) is 50 away.
        Run("move PlayerTruck 103 0 4");
        Run("wait 0.5");
        Assert.True(Game.storyTeller.activeSelf);
        Run("move PlayerTruck 100 0 50");
        Run("wait 0.5");
        Assert.False(Game.storyTeller.activeSelf);
    }

    /// <summary>
    /// Rows give level, unlock before, driving phase, unlock after and whether next is shown: level
    /// 3 with 3 unlocked gives 4, level 2 with 3 keeps 3, level 1 in its driving phase gives 3, and
    /// level 5 gives 6 with no next button.
    /// </summary>
    [Theory]
    [InlineData(3, 3, false, 4, true)]
    [InlineData(2, 3, false, 3, true)]
    [InlineData(1, 1, true, 3, true)]
    [InlineData(2, 3, true, 3, true)]
    [InlineData(5, 5, false, 6, false)]
    public void FinishingShowsTheBridgeCompletesTheLevelAndUnlocksFromTheHighest(int level, int unlocked, bool drivingPhase, int unlockedAfter, bool nextShown)
    {
        Preferences.Instance.LevelUnlock = unlocked;
        Play(level, drivingPhase);
        Run("end3");
        Assert.Contains("shown: BridgeBuilt", Output);
        Assert.Null(GameObject.Find("BridgePart"));
        Assert.Contains("plays levelCompleteAnim", Output);
        Assert.Null(GameObject.Find("btnPaused"));
        Assert.Equal(unlockedAfter, Preferences.Instance.LevelUnlock);
        Assert.Equal(nextShown, Game.btnNext.activeSelf);
        Run("wait 2");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void NextLevelDrivesLevelOneThenMovesOnRetryReloadsAndMenuReturns()
    {
        Play(1, false);
        Run("btnNextLevel");
        // From level 1's first phase, the first press keeps level 1 and loads its driving phase
        // with TruckLoaded; the second press moves to level 2.
        Assert.Equal(1, Preferences.Instance.Level);
        Assert.NotNull(GameObject.Find("TruckLoaded"));
        Run("btnNextLevel");
        Assert.Equal(2, Preferences.Instance.Level);
        Run("wait 3");
        Run("btnRetry");
        // Retry rebuilds level 2, whose timer starts at 170.
        Assert.Equal("170", Label.text);
        Run("btnMenu");
        Run("Play");
        Assert.NotNull(GameObject.Find("levelselection"));
        Run("_5");
        Run("wait 3");
        Run("btnNextLevel");
        // 148 is still the countdown from level 5's start, so btnNextLevel on the last level built
        // no new scene.
        Assert.Equal("148", Label.text);
    }
}
