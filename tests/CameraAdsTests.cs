/*
 * Plays the game through the host with tap, wait, click, pinch, drag, mouse, key and axis
 * commands, then checks the game objects, PlayerPrefs and the text that "show" prints. The tests
 * cover the drone and its cash box, the video ad offer and payout, the boost panel's video button,
 * the menu links and the rotation of interstitial networks, and the moves of the main camera and
 * the keyboard rig. Each test sets its saved keys before calling Play, because Play builds the
 * host that reads them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 14, 15 and 18: drones, video ads and the cameras.
public class CameraAdsTests : GameTest
{
    /// <summary>
    /// This runs after the GameTest constructor has pointed PLAYERPREFS_FILE at the test's temp
    /// file, so these keys are written to this test's own save before Play starts the host.
    /// </summary>
    public CameraAdsTests()
    {
        PlayerPrefs.SetInt("GuideNumber", 5);
        PlayerPrefs.SetInt("Bottom Panel", 1);
    }

    [Fact]
    public void ATappedDroneDropsACashBoxThatPaysOnTheGround()
    {
        PlayerPrefs.SetInt("HouseSlot0", 4);
        PlayerPrefs.SetString("HensInHouse0", "100");
        Play("wait 2");
        // The drone is found before the tap so that the same object can be checked after it is
        // destroyed at the end.
        GameObject drone = Host.Find("Drone(Clone)");
        // Cash is read before the tap so that the payout can be measured as a difference after the
        // box lands.
        int cash = int.Parse(Game.currCash);
        Run("tap Drone(Clone)");
        Assert.Equal(40, drone.GetComponent<WaypointAgent>().Speed);
        // With its collider off, the drone no longer answers taps while it flies away at speed 40.
        Assert.False(drone.GetComponent<BoxCollider>().enabled);
        Transform box = Host.Find("Drone Cash Box(Clone)").transform;
        // A null parent means the box has been detached from the drone and falls on its own.
        Assert.Null(box.parent);

        Run("wait 1.2");
        Assert.True(box.position.y < 0.5f);
        Text reward = Find<Text>("Drone Reward(Clone)/Reward");
        Assert.InRange(int.Parse(reward.text), 5000, 50000);
        // The 100 of slack on top of the shown reward leaves room for other earnings during the
        // 1.2 second wait.
        Assert.InRange(int.Parse(Game.currCash) - cash, int.Parse(reward.text), int.Parse(reward.text) + 100);
        // Count splits the screen text on the path, so 1 means the reward label is printed exactly
        // once.
        Assert.Equal(1, Count(Run("show"), "Drone Reward(Clone)/Reward"));

        Run("wait 3");
        // Both references compare equal to null only once the box and the drone have been
        // destroyed during the 3 second wait.
        Assert.True(box == null && drone == null);
        Assert.Null(Host.Find("Drone Reward(Clone)"));
    }

    [Fact]
    public void AReadyVideoIsOfferedAndPays()
    {
        Play("wait 5");
        // Notification returns the "#n" path of the notification whose icon sprite is named
        // "video", so the test does not depend on where that notification sits in the list.
        Run("click " + Notification("video"));
        Assert.Contains("Canvas/Video Ad/Cash: 2", Run("show"));
        int cash = int.Parse(Game.currCash);
        Assert.Contains("ad: Chartboost video", Run("click Canvas/Video Ad/Watch"));
        // The popup promised 2, and the extra 1 allows for income earned while the click runs.
        Assert.InRange(int.Parse(Game.currCash) - cash, 2, 3);
        Assert.False(Host.Find("Canvas/Video Ad").activeSelf);
    }

    // A video button is offered only while a video is ready.
    [Fact]
    public void TheVideoBoostFollowsTheAds()
    {
        Play("click Canvas/Bottom Panel/Buttons/Boost");
        Assert.True(Find<Button>("Canvas/Boost/Golden Eggs").interactable);
        // Clicking uses up the ready video, so the reopened panel has the button disabled; after
        // the 5 second wait it is enabled again.
        Run("click Canvas/Boost/Golden Eggs", "click Canvas/Bottom Panel/Buttons/Boost");
        Assert.False(Find<Button>("Canvas/Boost/Golden Eggs").interactable);
        Run("click Canvas/Boost/Close", "wait 5", "click Canvas/Bottom Panel/Buttons/Boost");
        Assert.True(Find<Button>("Canvas/Boost/Golden Eggs").interactable);
    }

    [Fact]
    public void AdButtonsReachEveryNetwork()
    {
        Play("wait 5", "click Canvas/Bottom Panel/Buttons/Menu");
        Assert.Contains("open url https://www.facebook.com/", Run("click Canvas/Main Menu/Links/Facebook"));
        Assert.Contains("open url https://play.google.com/store/apps/details?id=com.example.fruitgame", Run("click Canvas/Main Menu/Links/Rate"));
        Assert.Contains("open url https://play.google.com/store/apps/dev?id=", Run("click Canvas/Main Menu/Links/More Games"));
        Assert.Contains("open url https://www.facebook.com/notes/", Run("click Canvas/Main Menu/Links/Privacy"));
        // The same button is clicked three times, and the test expects Chartboost interstitial,
        // then AdMob interstitial, then Chartboost cross-promotion in that order.
        Assert.Contains("ad: Chartboost interstitial", Run("click Canvas/Main Menu/Links/Game Over Ad"));
        Assert.Contains("ad: AdMob interstitial", Run("click Canvas/Main Menu/Links/Game Over Ad"));
        Assert.Contains("ad: Chartboost cross-promotion", Run("click Canvas/Main Menu/Links/Game Over Ad"));
    }

    [Fact]
    public void TouchAndMouseMoveTheMainCamera()
    {
        Play();
        Camera cam = Find<Camera>("Main Camera");
        Run("pinch 600 1000");
        // The pinch brings the orthographic size to 22, down from 28, which is the size that Reset
        // Camera restores later.
        Assert.Equal(22, cam.orthographicSize);
        // The ray along the camera's forward axis must still hit a collider after the zoom, and
        // again after the drag, so that taps such as "tap Lab" can reach objects.
        Assert.True(Physics.Raycast(cam.transform.position, cam.transform.forward, out RaycastHit hit, Mathf.Infinity));
        Run("drag 540 1300 540 600");
        Assert.True(cam.transform.position.y > 110);
        Assert.True(Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, Mathf.Infinity));
        Run("tap Lab");
        Assert.True(Host.Find("Canvas/Laboratory").activeSelf);
        // The 0.5 and 1 second waits let the panel close and the camera return before "show"
        // reports it.
        Run("click Canvas/Laboratory/Close", "wait 0.5", "click Canvas/Reset Camera", "wait 1");
        Assert.Contains("camera Main Camera (main): position (110, 110, 0) size 28", Run("show"));

        // Moving 200 pixels to the right pushes the camera to negative z; the left mouse drag
        // after the reset, 100 pixels to the left, moves it to positive z.
        Run("drag 540 960 740 960");
        Assert.True(cam.transform.position.z < 0);
        Run("click Canvas/Reset Camera", "wait 1", "mouse 0 540 960 440 960");
        Assert.True(cam.transform.position.z > 0);
        Run("mouse 2 540 960 540 1160");
        Assert.True(cam.transform.position.y < 110);
        // After the last mouse drag, "show" reports a camera named Orbit View with a negative x, y
        // of 2 and z of -15.
        Assert.Matches(@"camera Orbit View: position \(-[\d.]+, 2, -15\)", Run("show"));
    }

    [Fact]
    public void TheKeyboardRigMovesTurnsAndSwitches()
    {
        Play();
        Transform target = Host.Find("Camera Target").transform;
        Assert.Contains("camera Camera Rig/Second Camera", Run("key Tab", "show"));
        // The second Tab goes on to the rig camera, and the scroll wheel leaves it at size 14
        // above (0, 30, 0).
        Assert.Contains("camera Camera Rig/Rig Camera: position (0, 30, 0) size 14", Run("key Tab", "axis Mouse ScrollWheel 0.1 0.1", "show"));

        Run("axis Horizontal 1 1");
        Assert.Equal(-10, target.position.x, 1);
        Run("key LeftShift", "axis Horizontal 1 1");
        // With LeftShift held, the same one-second axis input moves the target 20 units instead of
        // 10, from -10 to -30, and the rig camera follows it.
        Assert.Equal(-30, target.position.x, 1);
        Assert.Contains("Rig Camera: position (-30, 30, 0)", Run("show"));
        Run("key Space");
        // Space puts the target back at x 0; Alpha1 and Alpha2 then place it at z 5 and z -5.
        Assert.Equal(0, target.position.x, 1);
        Run("key Alpha1");
        Assert.Equal(5, target.position.z, 1);
        Run("key Alpha2");
        Assert.Equal(-5, target.position.z, 1);
        Run("key RightBracket");
        // The brackets turn the rig camera to 90 degrees and back to 0.
        Assert.Equal(90, Host.Find("Camera Rig/Rig Camera").transform.eulerAngles.y);
        Run("key LeftBracket");
        Assert.Equal(0, Host.Find("Camera Rig/Rig Camera").transform.eulerAngles.y);
    }
}
