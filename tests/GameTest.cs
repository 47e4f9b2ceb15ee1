using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared engine and no saved data, and loads the scenes of example/ as
/// the program does; Player passes the input in.
/// </summary>
public abstract class GameTest {
    static bool registered;

    protected GameTest() {
        if (!registered) {
            Scenes.Register();
            registered = true;
        }
        Engine.Clear();
        PlayerPrefs.DeleteAll();
    }

    protected static HeroAI Hero => HeroAI.instanse;
    protected static Vector3 At => HeroAI.instanse.transform.position;
    protected static string Text(string label) => GameObject.Find(label).GetComponent<tk2dTextMesh>().text;
    protected static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// The run as the map starts it for a level of this mission.
    /// </summary>
    protected static void Play(GameManager.MissionType type, int target) {
        GameManager.offType = type;
        GameManager.maxValue = target;
        GameManager.currentLevel = 1;
        Engine.Load("Track1");
    }

    protected static void RunUntil(Func<bool> done, float seconds = 30) {
        for (int i = 0; i < seconds / Engine.step && !done(); i++) Engine.Step();
        Assert.True(done());
    }
}
