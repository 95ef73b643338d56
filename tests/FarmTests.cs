/*
 * Plays the farm's housing, shipping and delivery features through the host, starting each test
 * with 100000 cash saved as a string. The tests build and upgrade hen houses and check their
 * prices, saved slots, spawned models and paths, and that they survive a restart. They refuse a
 * purchase the player cannot afford, raise a full-house alert once, hire vehicles that drive and
 * come back, open fleet slots through research, and drop cash packages that open the gift popup.
 * Cash checks allow a few units of slack for income earned between reading and checking.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 6 to 8: housing, shipping and deliveries.
public class FarmTests : GameTest
{
    public FarmTests()
    {
        // The cash is saved as a string, like every amount the game handles; the base constructor
        // has already pointed the save at this test's temp file.
        PlayerPrefs.SetString("CurrentEarning", "100000");
        PlayerPrefs.SetInt("GuideNumber", 5);
    }

    [Fact]
    public void HousesAreBuiltChargedRealignedAndKept()
    {
        Play("tap Hen House Area");
        Assert.Contains("Canvas/Hen Housing/Max Capacity: 50", Run("show"));
        // Lot 0 starts with a house at level 0, while -1 marks lot 1 as not yet built.
        Assert.Equal(0, Find<LotBox>("Canvas/Hen Housing/Lots/0").houseLevel);
        Assert.Equal(-1, Find<LotBox>("Canvas/Hen Housing/Lots/1").houseLevel);
        Assert.True(Find<Collider>("Hen House Area").enabled);

        Run("click Canvas/Hen Housing/Lots/1/Build");
        string offers = Run("show");
        Assert.Contains("Canvas/House Upgrade/1/Name: Coop 50", offers);
        Assert.Contains("Canvas/House Upgrade/2/Price: 500", offers);
        offers = Run("click Canvas/House Upgrade/Close", "click Canvas/Hen Housing/Lots/1/Build", "show");
        // Closing the offer and opening it again must not change the price before a purchase.
        Assert.Contains("Canvas/House Upgrade/2/Price: 500", offers);
        Run("click Canvas/House Upgrade/2/Buy", "wait 0.5");
        // The cash is 100000 minus the price of 500, with up to 5 earned during the half second
        // wait.
        Assert.InRange(int.Parse(Game.currCash), 99500, 99505);
        Assert.Equal(2, PlayerPrefs.GetInt("HouseSlot1"));
        Assert.NotNull(Host.Find("Houses/1/Shed(Clone)"));
        Assert.True(Host.Find("Hen Path 1").activeSelf);
        // Both the new house and the last node of its hen path are expected at z 1, so the path
        // lines up with the house.
        Assert.Equal(1f, Host.Find("Houses/1").transform.position.z, 3);
        Assert.Equal(1f, Host.Find("Hen Path 1/Node 5").transform.position.z, 3);
        string housing = Run("show");
        // The maximum capacity rises from 50 to 250 once the shed is added to lot 1.
        Assert.Contains("Canvas/Hen Housing/Max Capacity: 250", housing);
        Assert.Contains("Canvas/Hen Housing/Lots/1/Name: Shed", housing);

        Run("click Canvas/Hen Housing/Lots/1/Upgrade");
        // Upgrading lot 1, which is at level 2, hides the level 2 offer and shows level 3.
        Assert.False(Host.Find("Canvas/House Upgrade/2").activeSelf);
        Assert.True(Host.Find("Canvas/House Upgrade/3").activeSelf);
        Run("click Canvas/House Upgrade/Close");
        Assert.True(Host.Find("Canvas/Hen Housing").activeSelf);
        // After one purchase, the level 2 price for the next lot rises from 500 to 505.
        Assert.Contains("Canvas/House Upgrade/2/Price: 505", Run("click Canvas/Hen Housing/Lots/2/Build", "show"));

        // Restart quits the host and starts a new one on the same save, so the shed must be
        // rebuilt from HouseSlot1.
        Restart();
        Assert.NotNull(Host.Find("Houses/1/Shed(Clone)"));
    }

    [Fact]
    public void AHouseThatCannotBeAffordedIsNotBought()
    {
        PlayerPrefs.SetString("CurrentEarning", "100");
        Play("tap Hen House Area", "click Canvas/Hen Housing/Lots/1/Build");
        Assert.False(Find<Button>("Canvas/House Upgrade/2/Buy").interactable);
        // The host prints "cannot click" for a button that is not interactable, and the saved slot
        // stays 0.
        Assert.Contains("cannot click", Run("click Canvas/House Upgrade/2/Buy"));
        Assert.Equal(0, PlayerPrefs.GetInt("HouseSlot1"));
    }

    [Fact]
    public void ANearlyFullHouseRaisesItsAlertOnce()
    {
        // 44 hens start in house 0, whose capacity the housing test shows as 50; no alert shows
        // until hens are added.
        PlayerPrefs.SetString("HensInHouse0", "44");
        Play("wait 2");
        Assert.False(Host.Find("Houses/0/Alert").activeSelf);
        Run("hold Canvas/Bottom Panel/Hen Button 0.5", "wait 2.5");
        Assert.True(Host.Find("Houses/0/Alert").activeSelf);
        Run("wait 4");
        // The four more seconds give a repeat a chance to appear; counting "[alert1]" as 1 shows
        // that the alert was raised only once.
        Assert.Equal(1, Count(Run("show"), "[alert1]"));
    }

    [Fact]
    public void VehiclesAreHiredChargedAndDriveInTurn()
    {
        Play("tap Transport Depot");
        string depot = Run("show");
        Assert.Contains("Canvas/Transport Manager/Vehicle Holder/Slot 0/Name: Pickup", depot);
        // Without fleet research, slot 0 is the only vehicle slot shown.
        Assert.DoesNotContain("Slot 1/", depot);
        Transform pickup = Host.Find("Pickup(Clone)").transform;
        Assert.True(pickup.position.z < 14);
        // The total vehicle capacity is a string; it goes from 100 with the pickup to 500 with the
        // van.
        Assert.Equal("100", Find<TransportManager>("Canvas/Transport Manager").totalVehicleCapacity);

        Run("click Canvas/Transport Manager/Vehicle Holder/Slot 0/Hire");
        // The pickup, being the vehicle already in the slot, is hidden from the upgrade offers.
        Assert.False(Host.Find("Canvas/Transport Manager/Vehicle Upgrade/Pickup").activeSelf);
        Run("click Canvas/Transport Manager/Vehicle Upgrade/Van/Buy");
        // The van's price is taken from 100000, with 5 either side for income earned in the
        // meantime.
        Assert.InRange(int.Parse(Game.currCash), 99195, 99205);
        Assert.Equal(2, PlayerPrefs.GetInt("VehicleSlot0"));
        Assert.Equal("500", Find<TransportManager>("Canvas/Transport Manager").totalVehicleCapacity);
        Transform van = Host.Find("Van(Clone)").transform;
        float wheel = van.Find("Wheel").eulerAngles.x;
        Run("wait 0.5");
        Assert.True(van.position.z < 14);
        // A wheel angle that changes over half a second shows that the wheels turn while the van
        // drives.
        Assert.NotEqual(wheel, van.Find("Wheel").eulerAngles.x);
        Run("wait 5");
        // The van is hidden after 5 seconds on the road and shown again after 5 more, so it makes
        // another trip.
        Assert.False(van.gameObject.activeSelf);
        Run("wait 5");
        Assert.True(van.gameObject.activeSelf);
    }

    [Fact]
    public void TheFleetResearchOpensSlotsAndFullShippingWarns()
    {
        // A Fleet level of 1 opens slot 1 but not slot 2.
        PlayerPrefs.SetFloat("Fleet", 1);
        PlayerPrefs.SetString("HensInHouse0", "48");
        Play("tap Transport Depot");
        Assert.Contains("Vehicle Holder/Slot 1/Name", Run("show"));
        Assert.DoesNotContain("Slot 2/", Run("show"));
        Run("click Canvas/Transport Manager/Vehicle Holder/Close", "wait 2");
        // With 48 hens in house 0, the depot raises its alert two seconds after the manager
        // closes.
        Assert.True(Host.Find("Transport Depot/Alert").activeSelf);
        Run("click " + Notification("truck"), "wait 0.5");
        Assert.True(Host.Find("Canvas/Depot Notification").activeSelf);
    }

    [Fact]
    public void TheCashVanDropsAPackageThatOpensTheGift()
    {
        PlayerPrefs.SetString("HensInHouse0", "40");
        // The 33 seconds give the cash van time to drop its package at the depot.
        Play("wait 33");
        GameObject package = Host.Find("Package Holder(Clone)");
        // The spawned package is held in the manager's packageHolder list, and its Package child
        // stands on Package Pos 0.
        Assert.Same(package, Find<TransportManager>("Canvas/Transport Manager").packageHolder[0]);
        Assert.Equal(Host.Find("Transport Depot/Package Pos 0").transform.position, package.transform.Find("Package").position);
        Run("tap Package Holder(Clone)", "wait 0.5");
        string gift = Run("show");
        Assert.Contains("Canvas/Gift/Gift Type: A ", gift);
        // The gift text has been filled in, so the "[gift]" placeholder is gone, and tapping
        // destroys the package.
        Assert.DoesNotContain("[gift]", gift);
        Assert.True(package == null);

        Run("click Canvas/Gift/Close", "wait 33");
        Run("click " + Notification("gift"), "wait 0.5");
        Assert.True(Host.Find("Canvas/Gift").activeSelf);
        // The second gift is reached through its notification, and no package holder is left in
        // the scene.
        Assert.Null(Host.Find("Package Holder(Clone)"));
    }

    // The gift that Collect credits is the one that the popup shows.
    [Fact]
    public void CollectCreditsTheGiftShown()
    {
        PlayerPrefs.SetInt("HouseSlot0", 4);
        PlayerPrefs.SetString("HensInHouse0", "1000");
        Play("wait 1");
        // Ten rounds each read the amount that the popup shows after SetActive(true) and check
        // that Collect pays at least that much, with up to 100 of slack for other earnings.
        for (int i = 0; i < 10; i++)
        {
            Host.Find("Canvas/Gift").SetActive(true);
            int shown = int.Parse(Find<Text>("Canvas/Gift/Cash").text);
            int cash = int.Parse(Game.currCash);
            Run("click Canvas/Gift/Collect");
            Assert.InRange(int.Parse(Game.currCash) - cash, shown, shown + 100);
        }
    }
}
