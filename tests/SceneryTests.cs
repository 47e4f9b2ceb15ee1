/*
 * Checks that the camera rig keeps within 1 of its anchor and that scenery the hero has passed is
 * moved further ahead. In the menu scene it checks that the sky camera turns and that a dragged
 * model keeps its offset from the pointer.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest {
    [Fact]
    public void Scenery_left_behind_jumps_ahead_and_the_camera_trails_its_anchor() {
        Play(GameManager.MissionType.PowerUps, 9);
        Engine.Run(2);
        Vector3 anchor = GameObject.Find("CameraAnchor").transform.position;
        Assert.True(Vector3.Distance(anchor, GameObject.Find("CameraRig").transform.position) < 1);
        // By z 63 Scenery1 has been moved ahead to 207.988, while Scenery2 is still at 69.33.
        RunUntil(() => At.z > 63);
        Assert.Equal(207.988F, GameObject.Find("Scenery1").transform.position.z, 2);
        Assert.Equal(69.33F, GameObject.Find("Scenery2").transform.position.z, 2);
    }

    [Fact]
    public void The_sky_camera_turns_and_a_dragged_model_follows_the_pointer_from_its_grab_point() {
        Engine.Load("menu");
        Engine.Run(1);
        Assert.NotEqual(Quaternion.identity, GameObject.Find("SkyCamera").transform.rotation);
        Player.Drag("Model", 500, 400);
        Assert.Equal(new Vector3(1, 2), GameObject.Find("Model").transform.position);
        // The press at 550,400 fixes the grab offset, so moving the pointer 100 right and 100 down
        // moves the model from (1,2) to (2,1).
        Input.SetMouse(new Vector3(550, 400), true);
        GameObject.Find("Model").SendMessage("OnMouseDown");
        Input.SetMouse(new Vector3(650, 300), true);
        GameObject.Find("Model").SendMessage("OnMouseDrag");
        Assert.Equal(new Vector3(2, 1), GameObject.Find("Model").transform.position);
    }
}
