/*
 * Plays an AvoidBoss run with a target of 1: boss time is on a second after a swipe right past z
 * 17, and reaching 1/1 with the shield ends it with maxLifes at 8 and the boss hidden 2.1 s later,
 * back 1 s after that.
 */
using UnityEngine;
using Xunit;

public class BossTests : GameTest {
    [Fact]
    public void Obstacles_beat_the_boss_which_comes_back_five_lives_stronger() {
        Play(GameManager.MissionType.AvoidBoss, 1);
        RunUntil(() => At.z > 17);
        Player.Swipe("right");
        Engine.Run(1);
        BossAI boss = GameObject.Find("Boss").GetComponent<BossAI>();
        Assert.True(RoadsAI.instance.isBossTime);
        RunUntil(() => Hero.isPowerUpShield);
        Player.Swipe("left");
        RunUntil(() => Text("Progress") == "1/1");
        Assert.False(RoadsAI.instance.isBossTime);
        Assert.False(Shown("LeftBlock2"));
        Assert.Equal(8, boss.maxLifes);
        Engine.Run(2.1F);
        Assert.False(Shown("Boss"));
        Engine.Run(1);
        Assert.True(Shown("Boss"));
    }
}
