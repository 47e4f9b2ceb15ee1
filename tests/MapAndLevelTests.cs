/*
 * Covers the map scene and the end of a level: which level buttons are locked for a saved
 * curLevel, where Btn2, Play, Back, Restart and Menu lead, and what the LevelComplete panel shows
 * and writes to stars_1, coins and curLevel.
 */
using UnityEngine;
using Xunit;

public class MapAndLevelTests : GameTest {
    [Fact]
    public void Map_unlocks_level_one_and_starts_only_unlocked_levels() {
        Engine.Load("map");
        Engine.Step();
        Assert.Equal("Current Level 1", Text("CurrentLevel"));
        Assert.Equal("1", Text("Btn1Label"));
        Assert.False(Shown("Btn1Lock"));
        Assert.True(Shown("Btn2Lock"));
        Player.Tap("Btn2", "onPressLevel");
        // The tap on the locked Btn2 leaves the map loaded two seconds later.
        Engine.Run(2);
        Assert.Equal("map", Application.loadedLevelName);
        Player.Tap("Map", "onPlay");
        Engine.Run(2);
        Assert.Equal("Track1", Application.loadedLevelName);
        // Play on the map starts Track1 as a PowerUps mission with a target of 2 for level 1.
        Assert.Equal(GameManager.MissionType.PowerUps, GameManager.instanse.mType);
        Assert.Equal(2, GameManager.maxValue);
        Assert.Equal(1, GameManager.currentLevel);
    }

    [Fact]
    public void Map_shows_saved_stars_and_Back_loads_the_menu() {
        // With curLevel 2 saved, Btn2 is open and Btn3 still locked; stars_1 at 2 shows the second
        // star but not the third.
        PlayerPrefs.SetInt("curLevel", 2);
        PlayerPrefs.SetInt("stars_1", 2);
        Engine.Load("map");
        Engine.Step();
        Assert.True(Shown("Btn1Star2"));
        Assert.False(Shown("Btn1Star3"));
        Assert.Equal("2", Text("Btn2Label"));
        Assert.True(Shown("Btn3Lock"));
        Player.Tap("Map", "onBack");
        Engine.Run(2);
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void Reaching_the_target_places_the_finish_and_the_panel_shows_the_result() {
        PlayerPrefs.SetInt("curLevel", 1);
        Play(GameManager.MissionType.PowerUps, 2);
        // Past z 28 a swipe right meets the second power-up, the Finish appears, and the panel
        // follows within 10 s.
        RunUntil(() => At.z > 28);
        Player.Swipe("right");
        RunUntil(() => Shown("Finish"));
        RunUntil(() => Shown("LevelComplete"), 10);
        int distanse = GameManager.instanse.distanseNumber;
        // Once the panel is up, the distance stops counting for the next two seconds and the hero
        // stays dead.
        Engine.Run(2);
        Assert.Equal(distanse, GameManager.instanse.distanseNumber);
        Assert.True(Hero.isDead);
        Assert.False(Shown("GameGUI"));
        Assert.True(Shown("Star3"));
        Assert.Equal(GameManager.instanse.coinNumber.ToString(), Text("LevelCoins"));
        Assert.Equal(distanse.ToString(), Text("LevelDistanse"));
        Assert.Equal(GameManager.instanse.coinNumber, PlayerPrefs.GetInt("coins"));
        // A finished level 1 saves three stars and raises curLevel from 1 to 2.
        Assert.Equal(3, PlayerPrefs.GetInt("stars_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("curLevel"));
        Player.Tap("LevelComplete", "onRestart");
        Engine.Run(1.5F);
        Assert.Equal("Track1", Application.loadedLevelName);
    }

    [Fact]
    public void Saved_stars_only_rise_and_an_old_level_unlocks_nothing() {
        // Level 1 was already passed with three stars and curLevel is 3; a run that ends with no
        // lives left shows one star, yet stars_1 stays 3 and curLevel stays 3.
        PlayerPrefs.SetInt("curLevel", 3);
        PlayerPrefs.SetInt("stars_1", 3);
        Play(GameManager.MissionType.PowerUps, 1);
        GameManager.instanse.currentLifes = 0;
        RunUntil(() => Shown("LevelComplete"));
        Engine.Step();
        Assert.True(Shown("Star1"));
        Assert.False(Shown("Star2"));
        Assert.Equal(3, PlayerPrefs.GetInt("stars_1"));
        Assert.Equal(3, PlayerPrefs.GetInt("curLevel"));
        Player.Tap("LevelComplete", "onMenu");
        Engine.Run(1.5F);
        Assert.Equal("menu", Application.loadedLevelName);
    }
}
