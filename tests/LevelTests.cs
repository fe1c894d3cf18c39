/*
 * Exercises a level scene end to end through the Play base class. Each test sets up a level with
 * Level (number, lion, coins) or Engine.Load, then drives it with command strings passed to Do
 * ("wait", "call", "key", "axis"). Results are checked on what is shown, through Sees and SeesNot,
 * and on the PlayerPrefs values read by Pref. PlayerPrefs keep their values across the several
 * Level calls inside one test, so a later run in a test can depend on what an earlier run stored.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Relies on the animals being the children of EnemyContainer, in the order the tests index
    /// them.
    /// </summary>
    static GameObject Animal(int i) => Named("EnemyContainer").transform.GetChild(i).gameObject;
    static GamePlay Game => Find<GamePlay>();

    [Fact]
    public void ALevelIsSetUpFromTheTables()
    {
        // Lion 2 on level 12 is the case checked; the three animals' waypointsNumber values
        // differ, so each animal is shown to get its own route.
        Level(12, car: 2);
        Assert.Equal("(0.0, 0.0, 60.0)", LionAt.ToString());
        Assert.Equal("Lion2(Clone)", PlayerPrefs.GetString("carName"));
        Assert.True(Named("Props11(Clone)"));
        Assert.Equal(new[] { "Deer(Clone)", "Buffalo(Clone)", "Boar(Clone)" }, Enumerable.Range(0, 3).Select(i => Animal(i).name));
        Assert.Equal(new[] { 2, 9, 1 }, Enumerable.Range(0, 3).Select(i => Animal(i).GetComponent<AIAnimal>().waypointsNumber));
        Sees("text parking_txt: Animal Left : 3");
        Sees("text Distance_mesh: LEVEL : 12");
        Sees("text coin_txt: 0");
        Sees("slider health: 100");
    }

    [Fact]
    public void TheTutorialShowsForTheFirstPlaysOfLevelOne()
    {
        // UIcheck is stored before the level starts, so this run still counts as one of the first
        // plays. The second Level(1) below must then show no tutorial.
        PlayerPrefs.SetInt("UIcheck", 5);
        Level(1);
        Sees("text TutorialTitle");
        Do("call GamePlay.hideTutorial");
        SeesNot("text TutorialTitle");
        Sees("text parking_txt");
        Level(1);
        SeesNot("text TutorialTitle");
    }

    [Fact]
    public void BetaLevelsRunOutIntoExtraTimeAndTheVideoAddsFortySeconds()
    {
        Level(1);
        Do("wait 1");
        // One second in, the display reads 18. The remaining 19 seconds of the next wait therefore
        // take the level-one clock to zero.
        Sees("text timer_txt: 18");
        Do("wait 19");
        Sees("text ExtraTimeTitle");
        Assert.Equal(0, Time.timeScale);
        // Time is stopped under the extra-time offer, and Escape must not open the pause panel on
        // top of it.
        Do("key Escape");
        SeesNot("text PausedTitle");
        Do("call GamePlay.getMoreTime");
        // The clock stood at zero, so the 40 seconds, rounded to one decimal place, come from the
        // video alone.
        Assert.Equal(40, timer.timeLeft, 1);
        Sees("text timer_txt: 39");
        // Waiting just past those 40 seconds and then declining more time ends on the time-up
        // panel with nothing scored.
        Do("wait 40.1", "call GamePlay.cancelMoreTime");
        Sees("text TimeUpTitle");
        Sees("text score_txt: Score : 0");
    }

    [Fact]
    public void AlphaIsUntimedAndTheVideoBeforeTimeRunsOutGivesLifeInstead()
    {
        Engine.Load("Level1");
        PlayerPrefs.SetInt("car", 1);
        PlayerPrefs.SetInt("CurrentLevel", 1);
        // The game type is switched right after loading and before any frame runs, so the
        // 30-second wait finds the level still playing and timeLeft still 0.
        Game.gametype = GamePlay.GameType.Alpha;
        Do("wait 30");
        Sees("text parking_txt");
        Assert.Equal(0, timer.timeLeft);
        Level(1);
        // In a fresh level the video, taken before time runs out, sets the health slider to 40
        // instead of adding time, and the clock keeps its 19 to 20 seconds.
        Do("call GamePlay.getMoreTime");
        Sees("slider health: 40");
        Assert.InRange(timer.timeLeft, 19, 20);
    }

    [Fact]
    public void TheStickAndKeysRunAndTurnTheLionAndTheCameraFollows()
    {
        Level(1);
        var voice = ParkingTrigger.PlayerCar.GetComponent<lionAudioControl>();
        Do("call LionControll.Move 0,1", "wait 0.5");
        // 5 to 7 units in 0.5 s bound the run speed to 10 to 14 units a second.
        Assert.InRange(LionAt.z, 5, 7);
        Assert.True(ParkingTrigger.PlayerCar.transform.FindChild("Lion").GetComponent<Animation>().IsPlaying("run"));
        Assert.True(voice.lionAudioSource.isPlaying && voice.lionAudioSource.clip == voice.lionSound_3);
        // The camera must trail 5 to 11 units behind the lion along z.
        Assert.InRange(LionAt.z - Camera.main.transform.position.z, 5, 11);
        Do("call LionControll.MoveEnd", "axis Horizontal 1", "wait 0.9", "axis Horizontal 0");
        // 85 to 95 degrees in 0.9 s put the turn rate at about 94 to 106 degrees a second.
        Assert.InRange(ParkingTrigger.PlayerCar.transform.eulerAngles.y, 85, 95);
        var follow = Find<SmoothFollowCSharp>();
        // Two calls reach CameraTarget2, and two more bring back CameraTarget1.
        Do("call SmoothFollowCSharp.camera_change", "call SmoothFollowCSharp.camera_change");
        Assert.Equal("CameraTarget2", follow.target.name);
        Do("call SmoothFollowCSharp.camera_change", "call SmoothFollowCSharp.camera_change");
        Assert.Equal("CameraTarget1", follow.target.name);
        var label = Animal(0).transform.FindChild("Label");
        // The label must face the same way as the camera. The vectors are compared as one-decimal
        // strings, so float noise does not fail the check.
        Assert.Equal((Camera.main.transform.rotation * Vector3.forward).ToString(), (label.rotation * Vector3.forward).ToString());
        Do("call LionControll.Move 0,1", "wait 0.2");
        // A fresh run keeps the third roar clip rather than switching to another sound.
        Assert.Same(voice.lionSound_3, voice.lionAudioSource.clip);
    }

    [Fact]
    public void AnimalsWalkToTheirWaypoints()
    {
        Level(3);
        Do("wait 11");
        // After 11 s both animals stand on their waypoints, and full health shows that neither
        // attacked on the way.
        Assert.Equal(new[] { "(20.0, 0.0, 20.0)", "(20.0, 0.0, 40.0)" }, Enumerable.Range(0, 2).Select(i => Animal(i).transform.position.ToString()));
        Sees("slider health: 100");
    }

    [Fact]
    public void AnAnimalThatSeesTheLionComesAtItAndHurtsIt()
    {
        Level(1);
        MeetZebra();
        Assert.True(Animal(0).GetComponent<AIAnimal>().playerOnSight);
        Assert.InRange(Vector3.Distance(Animal(0).transform.position, LionAt), 0, 2);
        Do("wait 1");
        // One second in contact costs 20 health.
        Sees("slider health: 80");
    }

    [Fact]
    public void APounceOrABiteBringsDownAnAnimalInReachFor500Coins()
    {
        Level(3);
        // An attack out of reach must leave the animal standing.
        Do("call LionControll.Attack_2");
        Assert.True(Animal(0).activeSelf);
        MeetZebra();
        Do("call LionControll.JumpInput", "call LionControll.JumpInputDone");
        Assert.False(Animal(0).activeSelf);
        Sees("text coin_txt: 500");
        // Level 3 starts with two animals, so one kill leaves 1.
        Sees("text parking_txt: Animal Left : 1");
        Level(1);
        MeetZebra();
        Do("call LionControll.Attack_2");
        Assert.False(Animal(0).activeSelf);
        Assert.Equal(500, Pref("Coin"));
        Level(1);
        var voice = ParkingTrigger.PlayerCar.GetComponent<lionAudioControl>();
        Do("axis Jump 1", "wait 0.5");
        // The roar is stopped while Jump is still held, so the check below shows that holding the
        // key does not restart it in later frames.
        voice.lionAudioSource.Stop();
        Do("wait 0.1", "axis Jump 0");
        Assert.False(voice.lionAudioSource.isPlaying);
    }

    [Fact]
    public void TheLastAnimalWinsRaisesProgressAndShowsScoreTimeAndCoinsInTurn()
    {
        Level(1);
        MeetZebra();
        Do("call LionControll.JumpInput");
        Sees("text LevelCompleteTitle");
        Assert.Equal(1, Pref("Car1Level"));
        int score = Pref("TotalScore"), life = (int)Game.healthSlider.GetComponent<UnityEngine.UI.Slider>().value;
        // The score is 1000, plus 10 per life point, plus 10 per whole second left; for example,
        // 80 life and 18 s left give 1000 + 800 + 180 = 1980.
        Assert.Equal(1000 + life * 10 + (int)timer.timeLeft * 10, score);
        Sees("text score_txt: Score : " + score);
        // The score panel moves from score to time to coins, one second apart.
        Do("wait 1");
        Sees("text score_txt: Time : " + (int)timer.timeLeft);
        Do("wait 1");
        Sees("text score_txt: Coin : 500");
        // Declining both offers after a win must keep the complete panel and leave TotalScore
        // unchanged.
        Do("call GamePlay.cancelMoreLife", "call GamePlay.cancelMoreTime");
        Sees("text LevelCompleteTitle");
        Assert.Equal(score, Pref("TotalScore"));
    }

    static void WinLevel(int level, int car)
    {
        Level(level, car);
        while (GamePlay.ParkingAreaLeft > 0) Do("call GamePlay.enemyDown");
    }

    [Fact]
    public void ProgressRisesOnlyForTheNewestLevelOfTheLionAndNotPastTwenty()
    {
        // With Car3Level at 3, level 4 is the newest level for lion 3. Winning level 2 leaves the
        // value alone, and winning level 4 raises it to 4.
        PlayerPrefs.SetInt("Car3Level", 3);
        WinLevel(2, 3);
        Assert.Equal(3, Pref("Car3Level"));
        WinLevel(4, 3);
        Assert.Equal(4, Pref("Car3Level"));
        PlayerPrefs.SetInt("Car2Level", 19);
        // Level 20 is the last level: winning it keeps 19 and opens the all-levels-done panel.
        WinLevel(20, 2);
        Assert.Equal(19, Pref("Car2Level"));
        Sees("text AllLevelsDoneTitle");
    }

    [Fact]
    public void AtZeroLifeHundredCoinsBuyTwentyLife()
    {
        Level(1, coins: 100);
        MeetZebra();
        // The wait is long enough for the zebra to take all 100 life, so the extra-life offer
        // appears.
        Do("wait 9.5");
        Sees("text ExtraLifeTitle");
        Do("key Escape");
        SeesNot("text PausedTitle");
        Do("call GamePlay.getMoreLife");
        Sees("slider health: 20");
        // Buying the 20 life costs exactly the 100 coins the level started with.
        Assert.Equal(0, Pref("Coin"));
        Do("call GamePlay.cancelMoreLife");
        Sees("text LevelFailedTitle");
    }

    [Fact]
    public void WithoutCoinsZeroLifeFailsAndNothingRevivesIt()
    {
        // 99 coins is one short of the price, so zero life fails at once; getMoreLife afterwards
        // neither revives the lion nor takes coins.
        Level(1, coins: 99);
        MeetZebra();
        Do("wait 9.5");
        Sees("text LevelFailedTitle");
        Do("call GamePlay.getMoreLife");
        Sees("text LevelFailedTitle");
        Assert.Equal(99, Pref("Coin"));
    }

    [Fact]
    public void EscapePausesTimeBehindThePausePanelAndResumes()
    {
        Level(1);
        Do("key Escape");
        Sees("text PausedTitle");
        // The AD class logs this only after RequestInterstitial has been called, so the line also
        // shows that an interstitial was requested before the pause.
        Assert.Contains("Interstitial ad shown", console.ToString());
        Assert.Equal(0, Time.timeScale);
        Do("key Escape");
        Sees("text parking_txt");
        Assert.Equal(1, Time.timeScale);
        // Cancelling the warning must return to the pause panel, not to play.
        Do("call GamePlay.Pause", "call GamePlay.warning_cancel");
        Sees("text PausedTitle");
        Do("call GamePlay.Resume");
        SeesNot("text PausedTitle");
    }

    [Fact]
    public void NextRetryLevelMenuAndQuitOpenTheirScenes()
    {
        Level(4);
        // Next and Retry are each followed by a 1.2 s wait before the HUD is read; Retry stays on
        // level 5, the level that Next opened.
        Do("call GamePlay.Next", "wait 1.2");
        Sees("text Distance_mesh: LEVEL : 5");
        Do("call GamePlay.Retry", "wait 1.2");
        Sees("text Distance_mesh: LEVEL : 5");
        Do("call GamePlay.Level");
        Sees("canvas LevelCanvas");
        Level(1);
        Do("call GamePlay.Menu");
        Sees("canvas MenuCanvas");
        Level(1);
        Do("call GamePlay.Quit_app");
        // Quit_app opens the LevelSelection scene rather than ending the application.
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void TheMinimapButtonTogglesTheMinimap()
    {
        Level(1);
        Do("call GamePlay.hideMiniMap");
        Assert.False(Game.MiniMap.activeSelf);
        // The label shows "+" while the minimap is hidden and "-" while it is shown.
        Sees("text Label: +");
        Do("call GamePlay.hideMiniMap");
        Assert.True(Game.MiniMap.activeSelf);
        Sees("text Label: -");
    }

    [Fact]
    public void ResetPositionPutsTheLionBackOnTheStartPoint()
    {
        Level(1);
        Do("call LionControll.Move 0,1", "wait 0.5", "call LionControll.MoveEnd", "call GamePlay.resetPostion");
        Assert.Equal("(0.0, 0.0, 0.0)", LionAt.ToString());
    }

    [Fact]
    public void TheHouseAdPicksAGameAndOpensItsStorePage()
    {
        Level(1);
        Do("key Escape", "wait 0.1");
        Assert.True(RandomAd.AdLoaded);
        Sees("image HouseAd: game" + RandomAd.AdNumber);
        // AdNumber is forced to 7 so that the store page AD1 opens is known in advance.
        RandomAd.AdNumber = 7;
        Do("call GamePlay.AD1");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.dordelix.trainsimulatordrive", console.ToString());
    }

    [Fact]
    public void TheTouchAreaShowsOrHidesAndPinsToACorner()
    {
        Level(1);
        Sees("image TouchArea: none 100x100");
        Do("call ETCArea.ApplyPreset TopRight");
        // TopRight sizes the area to half the 800x480 screen.
        Sees("image TouchArea: none 400x240");
        var area = Find<ETCArea>().rectTransform();
        // With a centre pivot, an anchor at (1, 1) and a position of minus half the size, (-200,
        // -120), keep the 400x240 area just inside the top-right corner.
        Assert.Equal("(1.0, 1.0) (400.0, 240.0) (-200.0, -120.0)", $"{area.anchorMax} {area.sizeDelta} {area.anchoredPosition}");
        Do("call ETCArea.ApplyPreset BottomLeft");
        // BottomLeft mirrors this: anchor (0, 0) and position +(200, 120).
        Assert.Equal("(0.0, 0.0) (200.0, 120.0)", $"{area.anchorMin} {area.anchoredPosition}");
        Find<ETCArea>().show = false;
        // Awake is called again so that the cleared show flag takes effect and hides the area.
        Do("call ETCArea.Awake");
        SeesNot("image TouchArea");
    }

    [Fact]
    public void DeleteRemovesItsObjectAfterThreeSecondsOrAtOnce()
    {
        Level(1);
        Do("wait 1.7");
        Assert.True(GameObject.Find("HitEffect"));
        // The two waits place the HitEffect's removal between 1.7 and 1.9 seconds after the level
        // starts.
        Do("wait 0.2");
        Assert.False(GameObject.Find("HitEffect"));
        Engine.Load("Level1");
        // deleteMe removes the object at once, before any frame runs.
        Do("call delete.deleteMe");
        Assert.False(GameObject.Find("HitEffect"));
    }

    [Fact]
    public void ComponentExtensionsGiveTheRectTransformAndRemap()
    {
        Level(1);
        Assert.Same(Named("TouchArea").transform, Find<ETCArea>().rectTransform());
        // GamePlay sits on an object with a plain Transform, so rectTransform gives null.
        Assert.Null(Game.rectTransform());
        // 5 is halfway along 0..10, so it maps to halfway along 0..100, which is 50.
        Assert.Equal(50f, 5f.Remap(0, 10, 0, 100));
    }
}
