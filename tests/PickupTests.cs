/*
 * Every test starts a PowerUps run with the same Play call, moves the clock through the GameTest
 * helpers, and reads the hero's power-up flags, the GameManager counters and the on-screen labels.
 * The z positions the tests wait for, such as 14, 16 or 40, therefore name the same spots along
 * the run. Magnet, shield, blinking and rocket are each switched on twice, and the later checks
 * show that the second call restarts the timer.
 */
using UnityEngine;
using Xunit;

public class PickupTests : GameTest {
    [Fact]
    public void Coins_count_and_the_magnet_pulls_near_coins_for_its_time() {
        Play(GameManager.MissionType.PowerUps, 9);
        // By z 14 five coins have been taken, and the Coins label must match the counter.
        RunUntil(() => At.z > 14);
        Assert.Equal(5, GameManager.instanse.coinNumber);
        Assert.Equal("5", Text("Coins"));
        // The magnet pickup moves the Progress label to 1/9.
        RunUntil(() => Hero.isPowerUpMagnet);
        Assert.Equal("1/9", Text("Progress"));
        RunUntil(() => At.z > 40);
        Assert.Equal(10, GameManager.instanse.coinNumber);
        // The magnet is still on 7 seconds later, and the next RunUntil, given 3.5 as its second
        // argument, waits for it to switch off.
        Engine.Run(7);
        Assert.True(Hero.isPowerUpMagnet);
        RunUntil(() => !Hero.isPowerUpMagnet, 3.5F);
    }

    [Fact]
    public void A_second_magnet_or_shield_pickup_restarts_its_timer() {
        Play(GameManager.MissionType.PowerUps, 9);
        RunUntil(() => Hero.isPowerUpMagnet);
        // The shield is switched on by hand so both timers run together, and after 5 seconds both
        // are started again.
        Hero.activatePowersShield();
        Engine.Run(5);
        Hero.activatePowersMagnet();
        Hero.activatePowersShield();
        // Both are still on 9 seconds after the restart and both are off 1.1 seconds later. Timers
        // counted from the first call would already have stopped 5 seconds sooner.
        Engine.Run(9);
        Assert.True(Hero.isPowerUpMagnet);
        Assert.True(Hero.isPowerUpShield);
        Engine.Run(1.1F);
        Assert.False(Hero.isPowerUpMagnet);
        Assert.False(Hero.isPowerUpShield);
    }

    [Fact]
    public void A_second_blinking_restarts_its_time() {
        Play(GameManager.MissionType.PowerUps, 9);
        RunUntil(() => At.z > 14);
        Hero.activateBlinking(4);
        Engine.Run(3);
        // The second call, 3 seconds into the first 4, must carry blinking through to z 57 with no
        // death saved.
        Hero.activateBlinking(4);
        RunUntil(() => At.z > 57, 5);
        Assert.Equal(0, PlayerPrefs.GetInt("death"));
    }

    [Fact]
    public void A_heart_adds_a_life() {
        Play(GameManager.MissionType.PowerUps, 9);
        Engine.Run(0.2F);
        // The left lane leads to the heart, and it raises the lives to 3 by z 16.
        Player.Swipe("left");
        RunUntil(() => At.z > 16);
        Assert.Equal(3, GameManager.instanse.currentLifes);
        Assert.Equal("3", Text("Lifes"));
    }

    [Fact]
    public void The_rocket_flies_over_a_coin_pack_and_lands_at_its_old_speed() {
        Play(GameManager.MissionType.PowerUps, 9);
        Engine.Run(0.2F);
        // The right lane leads to the rocket. Three seconds in, the hero flies at height 10 and
        // speed 11 and has gathered more than 5 coins.
        Player.Swipe("right");
        RunUntil(() => Hero.isPowerUpRocket);
        Engine.Run(3);
        Assert.Equal(10, At.y, 1);
        Assert.Equal(11, Hero.speed);
        Assert.True(GameManager.instanse.coinNumber > 5);
        // Taking the rocket again restarts its time, so it is still on after 11 seconds.
        Hero.activatePowersRocket();
        Engine.Run(11);
        Assert.True(Hero.isPowerUpRocket);
        RunUntil(() => !Hero.isPowerUpRocket, 3);
        // A second after the rocket ends, the hero is back at height 0 and speed 6, and MonetPack
        // is hidden.
        Engine.Run(1);
        Assert.Equal(0, At.y, 1);
        Assert.Equal(6, Hero.speed);
        Assert.False(Shown("MonetPack"));
    }

    [Fact]
    public void The_landing_leaves_a_lane_change_to_end_in_its_lane() {
        Play(GameManager.MissionType.PowerUps, 9);
        Engine.Run(0.2F);
        Player.Swipe("right");
        RunUntil(() => Hero.isPowerUpRocket);
        // At 12.8 seconds the rocket has not landed yet. The left swipe made then must still
        // finish, taking the hero from x 2 to 0.
        Engine.Run(12.8F);
        Player.Swipe("left");
        Engine.Run(1);
        Assert.Equal(0, At.x, 2);
    }
}
