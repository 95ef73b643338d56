/*
 * Drives the game through scripted commands ("wait", "click", "hold", "tap", "show") and checks
 * screen text, PlayerPrefs and static game state. Each test seeds PlayerPrefs before Play starts
 * the game. It then reads counters such as Game.totalHens and GameHandler.numberOfActiveHens,
 * which the running game updates. Restart, or quitting the Host and creating a new one, checks
 * what survives between sessions. Text from Run("show") is matched by substring, so assertions
 * depend on the exact path and label format it prints.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 1 to 5, 16 and 17: consent and splash, start and save, the top bar, hatching, guides, the
// main menu and popups.
public class StartTests : GameTest
{
    [Fact]
    public void ConsentOnceThenStraightToGameplay()
    {
        // The Host is built directly rather than through Play, so the first launch shows the
        // consent screen. The second launch below checks that the stored ConsentPopUp flag skips
        // it.
        host = new Host();
        Assert.Contains("Canvas/Consent/Message", Run("wait 2", "show"));
        Assert.Contains("open url https://privacy.example/privacy-policy.html", Run("click Canvas/Consent/Privacy"));
        string screen = Run("click Canvas/Consent/Accept", "wait 1.2", "show");
        Assert.Contains("camera Main Camera (main)", screen);
        GameObject ads = Host.Find("Ads");
        Assert.True(ads.activeSelf && ads.CompareTag("admob"));
        Assert.Equal(1, PlayerPrefs.GetInt("ConsentPopUp"));

        // Quitting and creating a new Host acts as a relaunch, and PlayerPrefs keep ConsentPopUp.
        // The hen button is therefore clickable after one second with no consent screen in the
        // way.
        host.Quit();
        host = new Host();
        Run("wait 1", "click Canvas/Bottom Panel/Hen Button");
        // A single click hatches exactly one hen, and totalHens is compared as a string.
        Assert.Equal("1", Game.totalHens);
        Assert.Contains("camera Main Camera (main)", Run("wait 0.2", "show"));
    }

    [Fact]
    public void GameStartsFromTheSaveAndContinuesAfterRestart()
    {
        // Seeding 7 golden eggs, which differs from the 10 a fresh farm shows, lets the restart
        // check prove that goldEggs is read back from the save.
        PlayerPrefs.SetInt("GoldenEggs", 7);
        Play("hold Canvas/Bottom Panel/Hen Button 1", "wait 3");
        Assert.NotNull(Host.Find("Houses/0/Coop(Clone)"));
        Assert.Null(Host.Find("Houses/1/Coop(Clone)"));
        Assert.NotNull(Host.Find("Hatchery/Hatchery Pos/Hatchery 1(Clone)"));
        Assert.NotNull(Host.Find("Lab/Lab Pos/Lab 1(Clone)"));
        // One second of holding gives five hens, all in house 0, saved as the string "5".
        Assert.Equal("5", PlayerPrefs.GetString("HensInHouse0"));
        int cash = int.Parse(Game.currCash);
        Assert.True(cash >= 3);

        Restart();
        Assert.Equal("5", Game.totalHens);
        Assert.Equal(7, Game.goldEggs);
        // The restart must not lose cash, though the comparison lets it be higher.
        Assert.True(int.Parse(Game.currCash) >= cash);
        Assert.NotEmpty(PlayerPrefs.GetString("LeavingTime "));
    }

    [Fact]
    public void TopBarShowsTheFarmAndALowHatchery()
    {
        Play("wait 1");
        string screen = Run("show");
        Assert.Contains("Canvas/Top Bar/Hens: 0", screen);
        Assert.Contains("Canvas/Top Bar/Cash Per Sec: 1/sec", screen);
        Assert.Contains("Canvas/Top Bar/Golden Eggs: 10", screen);
        Image bar = Find<Image>("Canvas/Top Bar/Hatchery Bar");
        // A green channel above 0.5 marks a full, healthy hatchery bar. After five seconds of
        // holding it drops to at most 0.2 and turns red.
        Assert.True(bar.color.g > 0.5f);

        Run("hold Canvas/Bottom Panel/Hen Button 5");
        screen = Run("show");
        Assert.Contains("Canvas/Top Bar/Hens: " + Game.totalHens, screen);
        Assert.True(int.Parse(Game.totalHens) > 16);
        // The fill is formatted with "0.##" to match the show text: 0.15 prints as "0.15" and 0.1
        // as "0.1".
        Assert.Contains("Canvas/Top Bar/Hatchery Bar: fill " + bar.fillAmount.ToString("0.##") + " colour (0.85, 0.01, 0.01, 1)", screen);
        Assert.True(bar.fillAmount <= 0.2f);
    }

    [Fact]
    public void HensHatchWalkHomeAndRunningOnesRaiseEarnings()
    {
        PlayerPrefs.SetFloat("EggValueBonus", 10);
        Play("click Canvas/Bottom Panel/Hen Button");
        Transform hen = Host.Find("Hen(Clone)").transform;
        Vector3 start = hen.position;
        Run("wait 0.5");
        // The new hen moves away from its hatch point within half a second.
        Assert.NotEqual(start, hen.position);

        Run("hold Canvas/Bottom Panel/Hen Button 1.5");
        int hens = int.Parse(Game.totalHens);
        Assert.True(hens > 6);
        Assert.Equal(Game.totalHens, Game.numberOfHens[0]);
        Assert.Equal(hens, GameHandler.numberOfActiveHens);
        // The bonus is 1 plus 0.1 per active hen, printed with "F" (two decimals), so 7 hens give
        // "1.70x".
        Assert.Contains("Canvas/Running Chicken Bonus/Bonus: " + (1 + hens * 0.1f).ToString("F") + "x", Run("show"));

        // After ten seconds every hen has walked home and been destroyed, so the active count, the
        // bonus and its label are all gone.
        Run("wait 10");
        Assert.Equal(0, GameHandler.numberOfActiveHens);
        Assert.Equal(0, Game.runningChickenBonus_);
        Assert.DoesNotContain("Running Chicken Bonus", Run("show"));
        Assert.Null(Host.Find("Hen(Clone)"));
    }

    [Fact]
    public void AnEmptyHatcheryWarnsOnce()
    {
        Play("hold Canvas/Bottom Panel/Hen Button 6");
        // Six seconds of holding empties the hatchery at 20 hens. That shows one chicken
        // notification and stores Bottom Panel1 = 1.
        Assert.Equal(0, Game.fillAmountValue);
        Assert.Equal("20", Game.totalHens);
        Assert.Contains("Icon: [chicken]", Run("show"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bottom Panel1"));

        // Emptying the hatchery a second time must not add another chicken notification.
        Run("wait 11", "hold Canvas/Bottom Panel/Hen Button 6");
        Assert.Equal(1, Count(Run("show"), "[chicken]"));
    }

    [Fact]
    public void GuidesFollowTheHenCount()
    {
        // House slot 4 with 145 hens starts the save where guide 1 and the bottom panel buttons
        // are already showing.
        PlayerPrefs.SetInt("HouseSlot0", 4);
        PlayerPrefs.SetString("HensInHouse0", "145");
        Play("wait 1");
        Assert.True(Host.Find("Canvas/Bottom Panel/Guide 3").activeSelf);
        Assert.True(Host.Find("Canvas/Bottom Panel/Buttons").activeSelf);
        Assert.True(Host.Find("Canvas/Guides/Guide 1").activeSelf);

        // More hatching advances GuideNumber to 1 and opens guide 2 with blur and the popup
        // blocker. After 8.5 seconds the number reaches 3 and both are cleared.
        Run("hold Canvas/Bottom Panel/Hen Button 1.5", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("GuideNumber"));
        Assert.True(Host.Find("Canvas/Guides/Guide 2").activeSelf);
        Assert.True(Find<UnityStandardAssets.ImageEffects.Blur>("Main Camera").enabled);
        Assert.True(Host.Find("Popup Blocker").activeSelf);
        Run("wait 8.5");
        Assert.Equal(3, PlayerPrefs.GetInt("GuideNumber"));
        Assert.False(Find<UnityStandardAssets.ImageEffects.Blur>("Main Camera").enabled);
        Assert.False(Host.Find("Popup Blocker").activeSelf);
        // Clicking the chicken notification destroys guide 3 rather than hiding it. Once its OK is
        // clicked, no chicken notification remains.
        Run("click " + Notification("chicken"));
        Assert.Null(Host.Find("Canvas/Guides/Guide 3"));
        Run("wait 0.5", "click Canvas/Chicken Guide/OK", "wait 8");
        Assert.False(Host.Find("Canvas/Chicken Guide").activeSelf);
        Assert.Equal(0, Count(Run("show"), "[chicken]"));
    }

    // GuideManager's last stage posts its notification once and moves on.
    [Fact]
    public void TheLastGuideIsPostedOnce()
    {
        PlayerPrefs.SetInt("HouseSlot0", 4);
        PlayerPrefs.SetString("HensInHouse0", "260");
        // Starting at stage 4 with 260 hens, two seconds are enough to reach stage 5.
        PlayerPrefs.SetInt("GuideNumber", 4);
        Play("wait 2");
        Assert.Equal(5, PlayerPrefs.GetInt("GuideNumber"));
        Assert.Equal(1, Count(Run("show"), "[lab]"));
    }

    [Fact]
    public void TheLabAlertComesAt250HensAndItsPopupsClose()
    {
        // The saved hens total 48 + 201 = 249, so the one clicked hen makes exactly 250, the count
        // that raises the lab alert.
        PlayerPrefs.SetInt("HouseSlot1", 4);
        PlayerPrefs.SetString("HensInHouse0", "48");
        PlayerPrefs.SetString("HensInHouse1", "201");
        PlayerPrefs.SetInt("GuideNumber", 3);
        Play("wait 1", "click Canvas/Bottom Panel/Hen Button", "wait 0.5");
        string screen = Run("show");
        Assert.Contains("Canvas/Lab Alert/Text", screen);
        // Two lab notifications are expected here. Each click opens the lab guide, and after the
        // second click the alert itself is destroyed.
        Assert.Equal(2, Count(screen, "[lab]"));
        Run("click " + Notification("lab"), "wait 0.5", "click Canvas/Lab Guide/OK", "wait 0.5");
        Run("click " + Notification("lab"), "wait 0.5");
        Assert.True(Host.Find("Canvas/Lab Guide").activeSelf);
        Assert.Null(Host.Find("Canvas/Lab Alert"));
        Run("click Canvas/Lab Guide/OK", "wait 0.5");
        Assert.False(Host.Find("Canvas/Lab Guide").activeSelf);

        // Tapping a world object opens its panel, just as clicking a UI element does.
        Run("tap Silo", "wait 0.5");
        Assert.True(Host.Find("Canvas/Grain Silo").activeSelf);
        Run("click Canvas/Grain Silo/Close", "wait 0.5");
        Assert.False(Host.Find("Canvas/Grain Silo").activeSelf);

        Run("wait 2");
        Assert.True(Host.Find("Houses/0/Alert").activeSelf);
        string alert = Notification("alert1");
        // The house alert and truck notifications differ in Animator root motion: off for the
        // alert, on for the truck.
        Assert.False(Host.Find(alert).GetComponent<Animator>().applyRootMotion);
        Assert.True(Host.Find(Notification("truck")).GetComponent<Animator>().applyRootMotion);
        Run("click " + alert, "wait 0.5");
        Assert.True(Host.Find("Canvas/House Notification").activeSelf);
        Run("click Canvas/House Notification/OK");
        Assert.False(Host.Find("Canvas/House Notification").activeSelf);
    }

    [Fact]
    public void MainMenuKeepsTheSoundAndOpensLinks()
    {
        // Seeding Bottom Panel = 1 makes the Menu button clickable right away.
        PlayerPrefs.SetInt("Bottom Panel", 1);
        Play("click Canvas/Bottom Panel/Buttons/Menu", "click Canvas/Main Menu/Sound");
        // Toggling sound off stores Music = 0 and sets AudioListener.volume to 0. The restart
        // below checks that the off state is restored before toggling it back on.
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Contains("Canvas/Main Menu/Sound: [sound off]", Run("show"));
        Assert.Equal(0, AudioListener.volume);
        // Each menu link is checked through the "open url" line that its click returns.
        Assert.Contains("open url https://play.google.com/store/apps/details?id=com.example.tinyhens", Run("click Canvas/Main Menu/Rate"));
        Assert.Contains("open url https://play.google.com/store/apps/developer", Run("click Canvas/Main Menu/More Games"));
        Assert.Contains("open url https://examplestudio.example/2018/11/privacy-policy.html", Run("click Canvas/Main Menu/Privacy"));
        Run("click Canvas/Main Menu/Close");
        Assert.False(Host.Find("Canvas/Main Menu").activeSelf);

        Restart("click Canvas/Bottom Panel/Buttons/Menu");
        Assert.Contains("Canvas/Main Menu/Sound: [sound off]", Run("show"));
        Run("click Canvas/Main Menu/Sound");
        Assert.Contains("Canvas/Main Menu/Sound: [sound on]", Run("show"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
    }

    [Fact]
    public void PopupsBlurAndBlockTheFarmUntilClosed()
    {
        // Tapping the newspaper consumes it and opens the gift popup, which sets gameState to
        // isPopupEnable and blurs the camera.
        Play("tap Newspaper");
        GameObject blocker = Host.Find("Popup Blocker");
        string screen = Run("show");
        Assert.Contains("camera Main Camera (main): position (110, 110, 0) size 28 blurred", screen);
        Assert.Contains("Canvas/Gift/Close: button", screen);
        Assert.Equal(GameHandler.gameStates.isPopupEnable, GameHandler.gameState);
        Assert.Null(Host.Find("Newspaper"));
        // The blocker is checked after half a second. While it is active, tapping the lab does not
        // open the laboratory.
        Run("wait 0.5");
        Assert.True(blocker.activeSelf);
        Run("tap Lab", "wait 0.5");
        Assert.False(Host.Find("Canvas/Laboratory").activeSelf);

        // Closing the gift clears the blur, the blocker and the panel, after which the same lab
        // tap opens the laboratory.
        Run("click Canvas/Gift/Close", "wait 0.5");
        Assert.False(Find<UnityStandardAssets.ImageEffects.Blur>("Main Camera").enabled);
        Assert.False(blocker.activeSelf);
        Assert.False(Host.Find("Canvas/Gift").activeSelf);
        Run("tap Lab");
        Assert.True(Host.Find("Canvas/Laboratory").activeSelf);
    }
}
