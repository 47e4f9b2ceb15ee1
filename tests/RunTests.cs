/*
 * Checks running in a PowerUps run: forward motion and the distance counter, swipes between lanes,
 * jumps and rolls, a stretch that blocks lane changes, upgrade levels read at start, and the
 * tunnel camera. Each test starts the level, steps time with the GameTest helpers, and compares
 * the hero's position At and its fields with fixed values.
 */
using UnityEngine;
using Xunit;

public class RunTests : GameTest {
    [Fact]
    public void Run_moves_forward_counts_distance_and_speeds_up() {
        Play(GameManager.MissionType.PowerUps, 9);
        Engine.Run(1);
        // Forward velocity sampled at 1 second must be lower than at 3 seconds, which shows the
        // run speeds up.
        float early = Hero.GetComponent<CharacterController>().velocity.z;
        Engine.Run(2);
        Assert.True(At.z > 15);
        Assert.True(GameManager.instanse.distanseNumber >= 5);
        Assert.Equal(GameManager.instanse.distanseNumber.ToString(), Text("Distanse"));
        Assert.True(Hero.GetComponent<CharacterController>().velocity.z > early);
        // Once distance checking stops, a further second of running must leave the counter where
        // it was.
        Hero.stopCheckDistanse();
        int distanse = GameManager.instanse.distanseNumber;
        Engine.Run(1);
        Assert.Equal(distanse, GameManager.instanse.distanseNumber);
    }

    [Fact]
    public void Swipes_change_lane_within_the_three_lanes() {
        Play(GameManager.MissionType.PowerUps, 9);
        Engine.Run(0.2F);
        // Lanes sit at x -2, 0 and 2. A second right at 2 and a third left at -2 change nothing.
        string[] swipes = { "right", "right", "left", "left", "left" };
        float[] lanes = { 2, 2, 0, -2, -2 };
        for (int i = 0; i < swipes.Length; i++) {
            Player.Swipe(swipes[i]);
            Engine.Run(0.5F);
            Assert.Equal(lanes[i], At.x, 2);
        }
    }

    [Fact]
    public void Swipe_up_jumps_and_swipe_down_rolls_under_the_barrier() {
        Play(GameManager.MissionType.PowerUps, 9);
        Engine.Run(0.5F);
        // The hero rises above 0.5 by 0.2 seconds after the up swipe and is back at exactly 0 a
        // second later.
        Player.Swipe("up");
        Engine.Run(0.2F);
        Assert.True(At.y > 0.5F);
        Engine.Run(1);
        Assert.Equal(0, At.y);
        // A roll begun at z 53.3 must carry the hero past z 57 alive, with no death saved.
        RunUntil(() => At.z > 53.3F);
        Player.Swipe("down");
        Engine.Run(1);
        Assert.True(At.z > 57);
        Assert.False(Hero.isDead);
        Assert.Equal(0, PlayerPrefs.GetInt("death"));
    }

    [Fact]
    public void One_way_stretch_blocks_lane_changes() {
        Play(GameManager.MissionType.PowerUps, 9);
        // Between z 21 and 25 a left swipe leaves x at 0, but past z 25 the same swipe reaches -2.
        RunUntil(() => At.z > 21);
        Player.Swipe("left");
        Engine.Run(0.5F);
        Assert.Equal(0, At.x);
        RunUntil(() => At.z > 25);
        Player.Swipe("left");
        Engine.Run(0.5F);
        Assert.Equal(-2, At.x, 2);
    }

    [Fact]
    public void Saved_upgrades_tune_the_timings() {
        // The levels are saved before Play so that start-up reads them. One Step then yields jump
        // 5 as 10.5, speed 5 as 0.25, swipe 5 as 0.1, magnet 3 as 16, and health 1 as 3 lives.
        PlayerPrefs.SetInt("Jump", 5);
        PlayerPrefs.SetInt("speed", 5);
        PlayerPrefs.SetInt("swipe", 5);
        PlayerPrefs.SetInt("magnet", 3);
        PlayerPrefs.SetInt("health", 1);
        Play(GameManager.MissionType.PowerUps, 9);
        Engine.Step();
        Assert.Equal(10.5F, Hero.jumpSpeed);
        Assert.Equal(0.25F, Hero.distanseSpeed);
        Assert.Equal(0.1F, Hero.swipeSpeed);
        Assert.Equal(16, Hero.magnetTime);
        Assert.Equal(3, GameManager.instanse.currentLifes);
    }

    [Fact]
    public void The_tunnel_lowers_the_local_camera() {
        Play(GameManager.MissionType.PowerUps, 99);
        RunUntil(() => At.z > 17);
        Player.Swipe("right");
        // After the right swipe at z 17, the hero is in the tunnel at z 128 with the local camera
        // below -1.5, and out of it by z 145.
        RunUntil(() => At.z > 128);
        Assert.True(Hero.isInTunnel);
        Assert.True(Hero.loacalCamera.transform.localPosition.y < -1.5F);
        RunUntil(() => At.z > 145);
        Assert.False(Hero.isInTunnel);
    }
}
