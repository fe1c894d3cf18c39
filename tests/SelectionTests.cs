/*
 * Plays the lion selection screen and the level selection screen. It checks the lion shown, lock
 * and price labels, button states, coin purchases, saved choices, level unlocking per lion and
 * paging. Screen() sets up preferences before each scene loads, and Open() reads whether a level
 * button can be pressed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : Play
{
    /// <summary>
    /// car1 is set to 1 so the first lion is owned, and Coin sets the balance. Both are set before
    /// the load so the scene's start-up reads them, and one Step runs the first frame.
    /// </summary>
    static void Screen(string scene, int coins = 0)
    {
        PlayerPrefs.SetInt("car1", 1);
        PlayerPrefs.SetInt("Coin", coins);
        Engine.Load(scene);
        Engine.Step();
    }

    /// <summary>
    /// Level buttons are named "&lt;n&gt;_Level", so 3 looks up "3_Level".
    /// </summary>
    static bool Open(int level) => Named(level + "_Level").GetComponent<Button>().interactable;

    [Fact]
    public void BrowsingShowsEachLionWithItsLockPriceAndButtons()
    {
        Screen("Vehicleselect");
        Sees("image car_: lion1");
        Sees("button Prev: locked");
        SeesNot("image lockIcon");
        // Right moves to lion2, which is locked at 20000. Two more presses stop at lion3, priced
        // 40000, where Next is locked.
        Do("call CarSelection.right_bttn");
        Sees("image car_: lion2");
        Sees("image lockIcon");
        Sees("text CostText: 20000");
        Sees("button Prev: pressable");
        Sees("button Next: pressable");
        Do("call CarSelection.right_bttn", "call CarSelection.right_bttn");
        Sees("image car_: lion3");
        Sees("text CostText: 40000");
        Sees("button Next: locked");
        // Left from lion1 stays on lion1, and an owned lion shows no price.
        Do("call CarSelection.busselection 1", "call CarSelection.left_bttn");
        Sees("image car_: lion1");
        SeesNot("text CostText");
    }

    [Fact]
    public void SpecBarsEaseToTheShownLion()
    {
        Screen("Vehicleselect");
        // After 2 s, lion3's four bars have eased to widths 65, 70, 50 and 90.
        Do("call CarSelection.busselection 3", "wait 2");
        foreach (var bar in new[] { "spec1: none 65x", "spec2: none 70x", "spec3: none 50x", "spec4: none 90x" }) Sees("image " + bar);
    }

    [Fact]
    public void BuyingTakesThePriceAndASecondBuyIsCheckedAgainstWhatIsLeft()
    {
        Screen("Vehicleselect", 45000);
        // With 45000 coins, lion3 at 40000 leaves 5000 and sets car3 to 1. Buying the owned lion
        // again shows no store message.
        Do("call CarSelection.busselection 3", "call CarSelection.Buy_bttn");
        Assert.Equal(new[] { 5000, 1 }, new[] { Pref("Coin"), Pref("car3") });
        Sees("text TotalCoin: 5000");
        SeesNot("button Buy");
        Do("call CarSelection.Buy_bttn Buy");
        SeesNot("text store");
        // Lion2 costs 20000, which is more than the 5000 left, so it stays unowned and the balance
        // stays unchanged. Left clears the message.
        Do("call CarSelection.busselection 2", "call CarSelection.Buy_bttn");
        Assert.Equal(new[] { 5000, 0 }, new[] { Pref("Coin"), Pref("car2") });
        Sees("text store: Not enough coins");
        Do("call CarSelection.left_bttn");
        SeesNot("text store");
    }

    [Fact]
    public void DriveSavesOnlyAnOwnedLionAndBackOpensTheMenu()
    {
        Screen("Vehicleselect", 20000);
        // Driving an unowned lion leaves car at 0. Buying lion2 with exactly 20000 and then
        // driving saves car as 2.
        Do("call CarSelection.busselection 3", "call CarSelection.Drive_bttn");
        Assert.Equal(0, Pref("car"));
        Do("call CarSelection.busselection 2", "call CarSelection.Buy_bttn", "call CarSelection.Drive_bttn");
        Assert.Equal(2, Pref("car"));
        PlayerPrefs.SetInt("Coin", 70);
        // ResetGame returns to lion1 and rereads Coin, here 70.
        Do("call CarSelection.ResetGame");
        Sees("image car_: lion1");
        Sees("text TotalCoin: 70");
        Do("call CarSelection.Back_bttn");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void EachLionUnlocksItsOwnLevels()
    {
        PlayerPrefs.SetInt("car", 2);
        PlayerPrefs.SetInt("Car2Level", 3);
        Screen("LevelSelection");
        // Open levels are the stored level plus one: Car2Level 3 opens 1 to 4, Car3Level 1 opens 1
        // and 2, and lion1 with Car1Level unset opens only level 1.
        Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(1, 5).Select(Open));
        Sees("text Label: LEVEL 2");
        Assert.Equal("level_icon1", Named("6_Level").GetComponent<Image>().overrideSprite.name);
        PlayerPrefs.SetInt("car", 3);
        PlayerPrefs.SetInt("Car3Level", 1);
        Do("call LevelSelection.ResetGame");
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(1, 3).Select(Open));
        PlayerPrefs.SetInt("car", 1);
        Do("call LevelSelection.ResetGame");
        Assert.Equal(new[] { true, false }, Enumerable.Range(1, 2).Select(Open));
        // Loading the locked levels 2 and 3 leaves the scene on LevelSelection.
        Do("call LevelSelection.levelLoad 2_Level", "call LevelSelection.levelLoad 3_Level");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void PagesShowTwoButtonsWithinTenPages()
    {
        Screen("LevelSelection");
        // Left on the first page stays put. Right shows 3 and 4 but not 2 or 5, so each page holds
        // two buttons.
        Do("call LevelSelection.left_bttn");
        Sees("button 1_Level");
        Do("call LevelSelection.right_bttn");
        Sees("button 3_Level");
        Sees("button 4_Level");
        SeesNot("button 2_Level");
        SeesNot("button 5_Level");
        // A 200-pixel swipe from 300 to 100 moves one page forward. A 30-pixel swipe does nothing,
        // and a swipe from 100 to 300 goes back.
        Do("swipe 300 100");
        Sees("button 5_Level");
        Do("swipe 100 130");
        Sees("button 5_Level");
        Do("swipe 100 300");
        Sees("button 3_Level");
        // Ten presses from the second page would pass page 10, but paging stops there, showing 19
        // and 20.
        for (int i = 0; i < 10; i++) Do("call LevelSelection.right_bttn");
        Sees("button 19_Level");
        Sees("button 20_Level");
    }

    [Fact]
    public void ALevelButtonPlaysItsLevelAndBackOpensLionSelection()
    {
        PlayerPrefs.SetInt("car", 1);
        PlayerPrefs.SetInt("Car1Level", 1);
        Screen("LevelSelection");
        PlayerPrefs.SetInt("UINumber", 2);
        // Car1Level 1 opens level 2. Loading it stores CurrentLevel 2, resets UINumber to 0 and
        // opens scene Level1.
        Do("call LevelSelection.levelLoad 2_Level");
        Assert.Equal(new[] { 2, 0 }, new[] { Pref("CurrentLevel"), Pref("UINumber") });
        Assert.Equal("Level1", Application.loadedLevelName);
        Screen("LevelSelection");
        Do("call LevelSelection.LevelSelection_Back");
        Assert.Equal("Vehicleselect", Application.loadedLevelName);
    }
}
