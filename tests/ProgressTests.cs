/*
 * Plays the lab, the egg upgrades, prestige, the golden egg boosts and the welcome back reward
 * through the host. Each test starts with 100000 cash and the saved guide and bottom panel values,
 * then reads the results from PlayerPrefs, the fields of GameHandler and the "show" screen.
 * Holding a button buys repeatedly until time or cash runs out, and Restart or focus changes check
 * what the save carries over. Cash checks use ranges so that income earned during the waits does
 * not break them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 9 to 13: the lab, eggs, prestige, boosts and the away reward.
public class ProgressTests : GameTest
{
    public ProgressTests()
    {
        PlayerPrefs.SetString("CurrentEarning", "100000");
        PlayerPrefs.SetInt("GuideNumber", 5);
        PlayerPrefs.SetInt("Bottom Panel", 1);
    }

    [Fact]
    public void HoldingAResearchBuysLevelsAndUpgradesTheLab()
    {
        Play("tap Lab", "wait 0.2");
        string lab = Run("show");
        Assert.Contains("Canvas/Laboratory/0/Buy/Price: 10", lab);
        Assert.Contains("Canvas/Laboratory/Tiers/5: 5 To Unlock", lab);
        // Tier 5 is drawn at half alpha while it still needs 5 more research levels.
        Assert.Equal(0.5f, Find<CanvasGroup>("Canvas/Laboratory/5").alpha);

        // Holding the button for one second buys 4 levels of research 0, each adding 10 to the egg
        // laying rate, and then the Buy button is hidden.
        Run("hold Canvas/Laboratory/0/Buy 1");
        Assert.Equal(4, PlayerPrefs.GetInt("Comfortable Nests"));
        Assert.Equal(40, PlayerPrefs.GetFloat("EggLayingRate"));
        // The four levels together cost about 1555 of the 100000, with a few units of slack for
        // earnings during the hold.
        Assert.InRange(int.Parse(Game.currCash), 98440, 98450);
        lab = Run("show");
        Assert.Contains("Canvas/Laboratory/0/Level: x4", lab);
        Assert.Contains("Canvas/Laboratory/0/Bar Value: +40%", lab);
        Assert.DoesNotContain("Canvas/Laboratory/0/Buy", lab);
        Assert.Contains("Canvas/Laboratory/Tiers/5: 1 To Unlock", lab);

        Run("hold Canvas/Laboratory/3/Buy 0.1");
        // The one more level from research 3 unlocks tier 5 at full alpha, upgrades the lab model,
        // and raises house 0's capacity from 50 to "55".
        Assert.Equal(1f, Find<CanvasGroup>("Canvas/Laboratory/5").alpha);
        Assert.NotNull(Host.Find("Lab/Lab Pos/Lab 2(Clone)"));
        Assert.Equal("55", Game.houseCapacity[0]);
        Run("hold Canvas/Laboratory/8/Buy 0.1");
        Assert.NotNull(Host.Find("Transport Depot/Depot Pos/Depot 2(Clone)"));
        // Closing the panel and reopening it from the bottom panel must show the lab again.
        Run("click Canvas/Laboratory/Close", "click Canvas/Bottom Panel/Buttons/Lab");
        Assert.True(Host.Find("Canvas/Laboratory").activeSelf);
        // The depot model from research 8 must be rebuilt from the save after the restart.
        Restart();
        Assert.NotNull(Host.Find("Transport Depot/Depot Pos/Depot 2(Clone)"));
    }

    [Fact]
    public void ResearchStopsWhenCashRunsOut()
    {
        PlayerPrefs.SetString("CurrentEarning", "100");
        Play("tap Lab", "wait 0.2", "hold Canvas/Laboratory/1/Buy 1");
        // With 100 cash, the hold stops after one level; the button becomes disabled and a second
        // hold prints "cannot press".
        Assert.Equal(1, PlayerPrefs.GetInt("Nutritional Supplements"));
        Assert.False(Find<Button>("Canvas/Laboratory/1/Buy").interactable);
        Assert.Contains("cannot press", Run("hold Canvas/Laboratory/1/Buy 1"));
    }

    // The triple egg value research multiplies the earnings by three.
    [Fact]
    public void TripleEggValueRaisesEarnings()
    {
        PlayerPrefs.SetInt("ResearchUpgraded", 15);
        Play("tap Lab", "wait 0.2");
        Assert.Equal("1", Game.earningPerSec);
        // The one second wait lets the earnings per second update from "1" to "3" after the
        // research is bought.
        Run("hold Canvas/Laboratory/11/Buy 0.1", "wait 1");
        Assert.Equal("3", Game.earningPerSec);
    }

    [Fact]
    public void EggsAreBrowsedAndUpgraded()
    {
        Play("click Canvas/Top Bar/Egg Button");
        string egg = Run("show");
        Assert.Contains("Canvas/Egg/State: CURRENT EGG", egg);
        Assert.Contains("Canvas/Egg/Title Panel/Title: Plain Egg", egg);
        Run("click Canvas/Egg/Previous");
        // Previous on the first egg leaves the panel on the current egg.
        Assert.Contains("Canvas/Egg/State: CURRENT EGG", Run("show"));

        Run("click Canvas/Egg/Next");
        egg = Run("show");
        Assert.Contains("Canvas/Egg/Undiscovered Panel/Price: 5000", egg);
        // An egg not yet discovered shows its price and a placeholder image, with no title panel.
        Assert.Contains("Canvas/Egg/Unknown Egg: [unknown egg]", egg);
        Assert.DoesNotContain("Title Panel", egg);
        Run("click Canvas/Egg/Close");
        // Reopening the panel starts again on the current egg, not the undiscovered one shown last
        // time.
        Assert.DoesNotContain("Undiscovered Panel", Run("click Canvas/Top Bar/Egg Button", "show"));
        Run("click Canvas/Egg/Close");

        // Five hen clicks are what the test expects to discover the brown egg, after which its
        // value, title and an enabled 5000 upgrade appear.
        for (int i = 0; i < 5; i++)
        {
            Run("click Canvas/Bottom Panel/Hen Button");
        }
        Run("click Canvas/Top Bar/Egg Button", "click Canvas/Egg/Next");
        egg = Run("show");
        Assert.Contains("Canvas/Egg/Value Panel/Value: 5", egg);
        Assert.Contains("Canvas/Egg/Title Panel/Title: Brown Egg", egg);
        Assert.True(Find<Button>("Canvas/Egg/Upgrade").interactable);
        Assert.Contains("Canvas/Egg/Upgrade/Price: 5000", egg);
        Run("click Canvas/Egg/Upgrade", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("Egg Level"));
        // Upgrading the egg sets Egg Level to 1, empties house 0 and swaps in the second hatchery
        // model.
        Assert.Equal("0", PlayerPrefs.GetString("HensInHouse0"));
        Assert.Contains("Canvas/Top Bar/Egg Button: [Brown Egg]", Run("show"));
        Assert.NotNull(Host.Find("Hatchery/Hatchery Pos/Hatchery 2(Clone)"));

        Run("click Canvas/Top Bar/Egg Button", "click Canvas/Egg/Previous");
        Assert.Contains("Canvas/Egg/State: PREVIOUS EGG", Run("show"));
        Run("click Canvas/Egg/Next", "click Canvas/Egg/Next", "click Canvas/Egg/Next", "click Canvas/Egg/Next", "click Canvas/Egg/Next", "click Canvas/Egg/Next");
        // Six Next clicks from the previous egg reach an undiscovered egg whose price is shown in
        // its long form, 1.00B.
        Assert.Contains("Canvas/Egg/Undiscovered Panel/Price: 1.00B", Run("show"));
    }

    [Fact]
    public void PrestigeBanksSoulEggsAndResets()
    {
        PlayerPrefs.SetFloat("EggLayingRate", 40);
        PlayerPrefs.SetInt("HouseSlot1", 2);
        // The 12 seconds at an egg laying rate of 40, with a shed on lot 1, earn enough for a
        // prestige worth 1 soul egg.
        Play("wait 12", "click Canvas/Bottom Panel/Buttons/Prestige");
        string prestige = Run("show");
        Assert.Contains("Canvas/Prestige/Current: 1", prestige);
        Assert.Contains("Canvas/Prestige/Total: 0", prestige);
        Run("click Canvas/Prestige/Prestige", "wait 0.5");
        // Prestige banks the soul egg, then resets the current prestige, the research rate, the
        // house slot, the shed and the cash to "1".
        Assert.Equal(1, PlayerPrefs.GetFloat("SoulEggs"));
        Assert.Equal("0", PlayerPrefs.GetString("CurrentPrestige"));
        Assert.Equal(0, PlayerPrefs.GetFloat("EggLayingRate"));
        Assert.Equal(0, PlayerPrefs.GetInt("HouseSlot1"));
        Assert.Null(Host.Find("Houses/1/Shed(Clone)"));
        Assert.Equal("1", Game.currCash);
        string egg = Run("hold Canvas/Bottom Panel/Hen Button 1", "click Canvas/Top Bar/Egg Button", "click Canvas/Egg/Next", "show");
        Assert.Contains("Canvas/Egg/Title Panel/Title: Brown Egg", egg);
        // After the reset, one second of hen holding and the brown egg page show a farm value of
        // 13751.
        Assert.Contains("Canvas/Egg/Farm Value: 13751", egg);
        Run("click Canvas/Egg/Close");

        Run("wait 12", "click Canvas/Bottom Panel/Buttons/Prestige");
        // With one soul egg banked, the panel shows a bonus of +100%.
        Assert.Contains("Canvas/Prestige/Bonus: +100%", Run("show"));
        Run("click Canvas/Prestige/Prestige", "wait 0.5");
        Assert.Equal(2, PlayerPrefs.GetFloat("SoulEggs"));
    }

    [Fact]
    public void BoostsCostGoldenEggs()
    {
        // Two seconds of hen holding come first; with the golden eggs this leaves, the 2x cash
        // boost, which costs 8, cannot be clicked later on.
        Play("hold Canvas/Bottom Panel/Hen Button 2", "click Canvas/Bottom Panel/Buttons/Boost");
        string boost = Run("show");
        Assert.Contains("Canvas/Boost/Cash 2x/Cost: 8", boost);
        Assert.Contains("Canvas/Boost/WARP 480/Cost: 10", boost);
        Run("click Canvas/Boost/Infinite Hatchery", "wait 3");
        Assert.Equal(1, Game.fillAmountValue);
        Assert.Equal(5, Game.goldEggs);
        Assert.True(Host.Find("Canvas/Top Bar/Hatchery Timer").activeSelf);
        // Clicking the same boost again while it runs does not charge, so the golden egg count
        // stays at 5.
        Run("click Canvas/Bottom Panel/Buttons/Boost", "click Canvas/Boost/Infinite Hatchery", "click Canvas/Boost/Close");
        Assert.Equal(5, Game.goldEggs);

        int cash = int.Parse(Game.currCash);
        Run("click Canvas/Bottom Panel/Buttons/Boost", "click Canvas/Boost/WARP 60", "wait 0.1");
        Assert.Equal(2, Game.goldEggs);
        // WARP 60 costs 3 golden eggs, 5 down to 2, pays 60 to 62 cash, and sets a twirl angle on
        // the main camera.
        Assert.InRange(int.Parse(Game.currCash) - cash, 60, 62);
        Assert.True(Find<UnityStandardAssets.ImageEffects.Twirl>("Main Camera").angle > 0);
        Run("click Canvas/Bottom Panel/Buttons/Boost");
        Assert.False(Find<Image>("Canvas/Boost/Cash 2x").raycastTarget);
        Assert.Contains("ad: Chartboost video", Run("click Canvas/Boost/Golden Eggs"));
        // The video adds 5 golden eggs to the 2 in hand, while the saved GoldenEggs key reads 15.
        Assert.Equal(7, Game.goldEggs);
        Assert.Equal(15, PlayerPrefs.GetInt("GoldenEggs"));
    }

    [Fact]
    public void DoubleCashCountsDownAcrossARestart()
    {
        Play("click Canvas/Bottom Panel/Buttons/Boost", "click Canvas/Boost/Cash 2x", "wait 2");
        Assert.Equal("2", Game.earningPerSec);
        Assert.True(Host.Find("Canvas/Top Bar/Cash Boost").activeSelf);
        // The saved bonus of 2 is the doubled rate that must outlive the restart.
        Assert.Equal(2, PlayerPrefs.GetInt("BoostCashBonus"));

        Restart("wait 1");
        Assert.Equal("2", Game.earningPerSec);
        // The key name ends with a space and is used as it stands; the timer showing 1 : 59 : 5x
        // means that a few seconds of 7200 have passed, hence the 7190 to 7198 range.
        Assert.InRange(PlayerPrefs.GetInt("timeInSec "), 7190, 7198);
        Run("click Canvas/Bottom Panel/Buttons/Boost");
        Assert.Contains("Canvas/Boost/Cash 2x/Timer: 1 : 59 : 5", Run("show"));
    }

    [Fact]
    public void TheWelcomeBackRewardPaysTimeAway()
    {
        // The leaving time is saved ten minutes back in the round-trip "O" format; this key name
        // also ends with a space.
        PlayerPrefs.SetString("LeavingTime ", System.DateTime.Now.AddMinutes(-10).ToString("O"));
        PlayerPrefs.SetFloat("AdditionalChickens", 2);
        Play("wait 1");
        string welcome = Run("show");
        Assert.Contains("Canvas/Welcome Back/Cash: 10", welcome);
        Assert.Contains("Canvas/Welcome Back/Chickens: 20", welcome);
        // Ten minutes away fill a tenth of a sixth of the first silo, 10/60, and pay 10 cash.
        Assert.Equal(10 / 60f, Find<Image>("Canvas/Welcome Back/Silo 0/Fill").fillAmount, 3);
        // While the welcome back popup is open, the hen button does not respond.
        Assert.Contains("cannot press", Run("click Canvas/Bottom Panel/Hen Button"));
        Run("click Canvas/Welcome Back/Collect");
        Assert.Equal("20", Game.totalHens);
        // Collect adds the 20 chickens to the total and the 10 cash to the 100000, with a few more
        // earned meanwhile.
        Assert.InRange(int.Parse(Game.currCash), 100012, 100014);
        Assert.False(Host.Find("Canvas/Welcome Back").activeSelf);

        Run("focus off");
        PlayerPrefs.SetString("LeavingTime ", System.DateTime.Now.AddMinutes(-500).ToString("O"));
        // Focus off and on make the game read the leaving time again; after 500 minutes the cash
        // shown stops at 60.
        Run("focus on");
        welcome = Run("show");
        Assert.Contains("Canvas/Welcome Back/Cash: 60", welcome);
        Assert.Contains("Canvas/Welcome Back/Chickens: 30", welcome);
        Run("click Canvas/Welcome Back/Close");
        // Closing without collecting leaves the total hens at 20.
        Assert.Equal("20", Game.totalHens);

        PlayerPrefs.SetInt("SiloLevel", 2);
        Run("focus off");
        PlayerPrefs.SetString("LeavingTime ", System.DateTime.Now.AddMinutes(-90).ToString("O"));
        Run("focus on");
        // With a second silo, 90 minutes fill the first one and half of the second, as 60 + 30.
        Assert.Equal(1, Find<Image>("Canvas/Welcome Back/Silo 0/Fill").fillAmount);
        Assert.Equal(0.5f, Find<Image>("Canvas/Welcome Back/Silo 1/Fill").fillAmount, 3);
    }
}
