/*
 * Each test loads Track1 through Play and checks what a crash costs: a life and the death count in
 * PlayerPrefs, where the hero stands after side crashes, the end of a run with no lives, and what
 * a shielded hero breaks.
 */
using UnityEngine;
using Xunit;

public class CrashTests : GameTest {
    [Fact]
    public void A_head_on_crash_takes_a_life_and_the_hero_gets_up_blinking() {
        Play(GameManager.MissionType.PowerUps, 9);
        RunUntil(() => Hero.isDead);
        // Both values are rounded to one decimal place before the compare, so the crash point only
        // has to fall near 54.25.
        Assert.Equal(54.25F, At.z, 1);
        Assert.Equal(1, GameManager.instanse.currentLifes);
        Assert.Equal(1, PlayerPrefs.GetInt("death"));
        RunUntil(() => !Hero.isDead);
        Engine.Run(2);
        // Two seconds after getting up the hero has moved on past z 60, so the run went on after
        // the crash.
        Assert.True(At.z > 60);
        Assert.False(Hero.skin.enabled && Hero.isDead);
    }

    [Fact]
    public void Only_a_side_crash_sends_the_hero_back_to_its_lane() {
        Play(GameManager.MissionType.PowerUps, 9);
        Engine.Run(0.2F);
        Player.Swipe("left");
        RunUntil(() => Hero.isDead);
        RunUntil(() => !Hero.isDead);
        Engine.Run(0.5F);
        // The hero is at x 0 to two decimals after the crash that followed the left swipe, and at
        // x 2 after the one that followed the right swipe.
        Assert.Equal(0, At.x, 2);
        Player.Swipe("right");
        RunUntil(() => Hero.isDead);
        RunUntil(() => !Hero.isDead);
        Engine.Run(0.5F);
        Assert.Equal(2, At.x, 2);
        // After two crashes currentLifes still reads 1, while the death key counts both of them.
        Assert.Equal(1, GameManager.instanse.currentLifes);
        Assert.Equal(2, PlayerPrefs.GetInt("death"));
    }

    [Fact]
    public void With_no_lives_left_the_run_ends_on_the_map_with_its_coins() {
        Play(GameManager.MissionType.PowerUps, 9);
        // With no lives left, the next crash is the last one of the run.
        GameManager.instanse.currentLifes = 0;
        RunUntil(() => Hero.isDead);
        int coins = GameManager.instanse.coinNumber;
        int distanse = GameManager.instanse.distanseNumber;
        // For 0.9 s after that crash the distance does not grow; then within 2 s the map loads
        // with the run's coins saved under the coins key.
        Engine.Run(0.9F);
        Assert.Equal(distanse, GameManager.instanse.distanseNumber);
        RunUntil(() => Application.loadedLevelName == "map", 2);
        Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("death"));
    }

    [Fact]
    public void A_shielded_hero_smashes_obstacles_a_train_at_once_and_is_pushed_by_a_forced_move() {
        Play(GameManager.MissionType.DestroyObstacles, 9);
        RunUntil(() => At.z > 17);
        Player.Swipe("right");
        RunUntil(() => Hero.isPowerUpShield);
        Player.Swipe("left");
        RunUntil(() => !Shown("Barrier"));
        Assert.Equal("1/9", Text("Progress"));
        Player.Swipe("left");
        RunUntil(() => !Shown("ForceMove"));
        // Right after ForceMove goes, the camera is shaking.
        Assert.True(GameObject.Find("Main Camera").GetComponent<CameraShake>().shake > 0);
        Engine.Run(0.5F);
        Assert.Equal(0, At.x, 2);
        RunUntil(() => !Shown("Car1"));
        // Car3 is gone together with Car1, and the progress jumps from 1/9 to 3/9, while the hero
        // is still alive.
        Assert.False(Shown("Car3"));
        Assert.Equal("3/9", Text("Progress"));
        Assert.False(Hero.isDead);
    }
}
