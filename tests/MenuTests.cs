/*
 * Drives the splash, main menu and level scenes through the Play base class and checks what a
 * player would notice: scene changes, stored PlayerPrefs, the AudioListener pause flag, camera
 * mounts, canvases and the text and images shown. Each test starts from a reset engine. Any
 * preferences are set before Menu() or Level() so the scene's start-up code reads them. Do() runs
 * text commands in order, such as waits, key presses and calls to named component methods.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SplashOpensTheMenuAfterThreeAndAHalfSeconds()
    {
        Engine.Load("Splash");
        // Still on Splash at 3.4 s but on MainMenu by 3.6 s, so the switch happens between those
        // two times.
        Do("wait 3.4");
        Assert.Equal("Splash", Application.loadedLevelName);
        Do("wait 0.2");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingScreenOutlivesLoadsAndCoversALevelLoad()
    {
        // UINumber is set to 2 before the splash so the next assert can show that the splash
        // resets it to 0.
        PlayerPrefs.SetInt("UINumber", 2);
        Engine.Load("Splash");
        Assert.Equal(0, Pref("UINumber"));
        // The 3.6 s wait passes the splash switch, so the menu and level calls run inside
        // MainMenu.
        Do("wait 3.6", "call MainMenuBttn_Click.setMenuNumber 2", "call LevelSelection.levelLoad 1_Level");
        Sees("scene Level1");
        // The loading panel is still visible right after the level loads and is gone 0.1 s later.
        Sees("gui loading");
        Do("wait 0.1");
        SeesNot("gui loading");
    }

    [Fact]
    public void FirstRunWritesTheDefaultsOnce()
    {
        PlayerPrefs.SetInt("TotalScore", 700);
        Menu();
        Assert.Equal(new[] { 1, 1, 0 }, new[] { Pref("car1"), Pref("car"), Pref("soundOnOff") });
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("VolumeLevel"));
        Sees("text ScoreText: Score : 700");
        // A second Menu() keeps car at 2, so the first-run defaults do not overwrite a value that
        // is already stored.
        PlayerPrefs.SetInt("car", 2);
        Menu();
        Assert.Equal(2, Pref("car"));
    }

    [Fact]
    public void SetMenuNumberEnablesOneCanvasAndTheCameraReopensOnIt()
    {
        Menu();
        Do("call MainMenuBttn_Click.setMenuNumber 2");
        // Only index 2 of the four canvases is enabled, and the index is also stored as UINumber.
        Assert.Equal(new[] { false, false, true, false }, Find<MainMenuBttn_Click>().canv.Select(c => c.enabled));
        Assert.Equal(2, Pref("UINumber"));
        // With UINumber still 2, reopening the menu and waiting 2 s shows LevelCanvas, backdrop 2
        // and the camera at (20, 2, -5).
        Menu();
        Do("wait 2");
        Sees("canvas LevelCanvas");
        Assert.True(Named("Backdrop2").activeSelf);
        Assert.False(Named("Backdrop0").activeSelf);
        Assert.Equal("(20.0, 2.0, -5.0)", Camera.main.transform.position.ToString());
    }

    [Fact]
    public void EscapeTogglesTheQuitMountAndWarningCancelReturns()
    {
        Menu();
        var camera = Find<Flying_Camera>();
        // Escape switches between Mount1 and Mount3. Warning cancel after an Escape leaves the
        // camera on Mount1.
        Do("call Flying_Camera.setMount Mount1", "call MainMenuBttn_Click.setMenuNumber 1");
        Assert.Equal("Mount1", camera.currentMount.name);
        Do("key Escape");
        Assert.Equal("Mount3", camera.currentMount.name);
        Do("key Escape");
        Assert.Equal("Mount1", camera.currentMount.name);
        Do("key Escape", "call MainMenuBttn_Click.warning_cancel");
        Assert.Equal("Mount1", camera.currentMount.name);
    }

    [Fact]
    public void FloatingCanvasesBob()
    {
        Menu();
        var canvas = Named("MenuCanvas").transform;
        Do("wait 1.5");
        // Compared to 3 decimals. For example, at Time.time 1.5, sin gives about 0.9975, so y is
        // about -0.1995.
        Assert.Equal(-0.2f * Mathf.Sin(Time.time), canvas.position.y, 3);
    }

    [Fact]
    public void SoundButtonTogglesAndOtherScreensOnlyUnpause()
    {
        Menu();
        Do("call MainMenuBttn_Click.soundOnOff");
        Assert.True(AudioListener.pause);
        Assert.Equal(1, Pref("soundOnOff"));
        Sees("image SoundButton: sound_off");
        // Clearing the pause by hand and reopening the menu shows that the stored soundOnOff of 1
        // pauses again. CarSelection.ResetGame keeps the pause, while LevelSelection.ResetGame
        // clears it.
        AudioListener.pause = false;
        Menu();
        Assert.True(AudioListener.pause);
        Do("call CarSelection.ResetGame");
        Assert.True(AudioListener.pause);
        Do("call MainMenuBttn_Click.soundOnOff");
        Assert.False(AudioListener.pause);
        Sees("image SoundButton: sound_on");
        AudioListener.pause = true;
        Do("call LevelSelection.ResetGame");
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void LevelUnpausesAndMuteSoundTogglesOnlyWhileSoundIsOn()
    {
        AudioListener.pause = true;
        Level(1);
        Assert.False(AudioListener.pause);
        // With soundOnOff at 0, muteSound pauses. After soundOnOff is set to 1, a second muteSound
        // leaves the pause on.
        Do("call soundControll.muteSound");
        Assert.True(AudioListener.pause);
        PlayerPrefs.SetInt("soundOnOff", 1);
        Do("call soundControll.muteSound");
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void ResetGameWipesPrefsAndReloadsTheScreens()
    {
        PlayerPrefs.SetInt("Coin", 900);
        PlayerPrefs.SetInt("Car1Level", 5);
        Menu();
        Do("call MainMenuBttn_Click.resetGame");
        // Reset zeroes Coin and Car1Level, sets car and car1 back to 1, shows 0 coins and locks
        // the level 2 button.
        Assert.Equal(new[] { 0, 1, 1, 0 }, new[] { Pref("Coin"), Pref("car"), Pref("car1"), Pref("Car1Level") });
        Assert.Equal("0", Find<CarSelection>().TotalCoin.text);
        Assert.False(Named("2_Level").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void QuitEndsTheRunAndMoreGamesOpensTheDeveloperPage()
    {
        Menu();
        Do("call MainMenuBttn_Click.Moregames");
        // Moregames writes an OpenURL line to the captured console. While warning_panel is active
        // it writes none.
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer", console.ToString());
        Find<MainMenuBttn_Click>().warning_panel.SetActive(true);
        // The capture is cleared so the next check sees only the second Moregames call.
        console.GetStringBuilder().Clear();
        Do("call MainMenuBttn_Click.Moregames");
        Assert.DoesNotContain("OpenURL", console.ToString());
        Do("call MainMenuBttn_Click.Quit_app");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuLionRoarsAfterTwoSecondsAndAgainSevenToNineLater()
    {
        Menu();
        var roar = Named("MenuLion").GetComponent<AudioSource>();
        // Silent at 1.9 s, then roaring with its animation by 2.1 s. After Stop it is silent for
        // another 6.8 s and roars again by 9.0 s.
        Do("wait 1.9");
        Assert.False(roar.isPlaying);
        Do("wait 0.2");
        Assert.True(roar.isPlaying && Named("MenuLion").GetComponent<Animation>().isPlaying);
        roar.Stop();
        Do("wait 6.8");
        Assert.False(roar.isPlaying);
        Do("wait 2.2");
        Assert.True(roar.isPlaying);
    }
}
