/*
 * Shop checks for guns, targets, codes and coin packs. OpenShop gives a fresh install a chosen
 * nugget balance and opens a shop from the hub; price labels, popups, Manager prices and the
 * balance are then asserted. A price of 0 on M marks an owned item, as the purchase asserts show.
 */
using System.IO;
using Soomla.Store;
using UnityEngine.UI;
using Xunit;
using static Game;

public class ShopTests
{
    static void OpenShop(string button, int nuggets)
    {
        Install();
        StoreInventory.GiveItem("Nuggets", nuggets);
        Run("click Play", "click Level", "click " + button);
    }

    [Fact]
    public void GunShopSelectsBuysAndSendsShortPlayersToTheCoinPopup()
    {
        OpenShop("FireArm", 1000);
        Assert.Equal("Nuggets : 1000", Text("Nuggets"));
        Assert.Equal(1000, M.lCoins);
        Assert.Equal(new[] { "Selected", "BUY FOR 1700", "BUY FOR 800" }, new[] { Text("Price0"), Text("Price1"), Text("Price2") });
        // Gun 1 costs 1700, more than the 1000 held, so Buy must open the coin popup and leave the
        // balance alone.
        Run("click 1");
        Assert.True(OnScreen("ConfirmPop"));
        Assert.Equal("Are you sure you want to buy this Gun for 1700 ?", Text("Pricetext"));
        Run("click Buy");
        Assert.False(OnScreen("ConfirmPop"));
        Assert.True(OnScreen("BuyCoinPop"));
        Assert.Equal(1000, Nuggets);
        Run("click KeepPlaying");
        Assert.False(OnScreen("BuyCoinPop"));
        Run("click 2", "click NotNow");
        Assert.False(OnScreen("ConfirmPop"));
        // Gun 2 costs 800: buying leaves 200, sets its price to 0, selects it and prints its video
        // URL.
        Run("click 2", "click Buy");
        Assert.Equal(200, Nuggets);
        Assert.Equal(0, M.lPrice[2]);
        Assert.Equal(2, M.lCurrentCharacter);
        Assert.Equal(new[] { "Available", "Selected" }, new[] { Text("Price0"), Text("Price2") });
        Assert.Contains("PlayFullScreenMovie http://media.example/app-videos/weapon02.mp4", Out.ToString());
        Run("click 0");
        Assert.Equal(0, M.lCurrentCharacter);
        Run("click Watch3");
        Assert.Contains("PlayFullScreenMovie http://media.example/app-videos/weapon04.mp4", Out.ToString());
        // Ownership, coins and the chosen gun must survive a restart.
        Restart();
        Assert.Equal(0, M.lPrice[2]);
        Assert.Equal(200, M.lCoins);
        Assert.Equal(0, M.lCurrentCharacter);
    }

    [Fact]
    public void GunCodesAreRefused()
    {
        OpenShop("FireArm", 0);
        Run("click 3", "click UseCode");
        Assert.True(OnScreen("CodePop"));
        Assert.False(OnScreen("ConfirmPop"));
        // The server refuses the code, so the popup shows the sorry text in red and closes after a
        // second with gun 3 still at 3000.
        Run("type Code FREEGUN", "click Submit");
        Assert.Equal("Sorry We cannot connect you at this moment, Please try again later", Text("CodeStatus"));
        Assert.Equal(UnityEngine.Color.red, Get<Text>("CodeStatus").color);
        Assert.Contains("This code cannot be redeemed", Out.ToString());
        Run("wait 1");
        Assert.False(OnScreen("CodePop"));
        Assert.Equal(3000, M.lPrice[3]);
        Run("click 3", "click UseCode", "click Cancel");
        Assert.False(OnScreen("CodePop"));
    }

    [Fact]
    public void TargetShopBuysAndTogglesOwnedTargets()
    {
        OpenShop("Target", 500);
        Assert.Equal("BUY FOR 400", Text("Price2"));
        Run("click 0", "click Buy");
        Assert.True(OnScreen("BuyCoinPop"));
        Assert.Equal(500, Nuggets);
        // Target 2 costs 400, leaving 100; clicking an owned target then toggles lTargetPrice[2]
        // between 0 when selected and -10 when not.
        Run("click KeepPlaying", "click 2", "click Buy");
        Assert.Equal(100, Nuggets);
        Assert.Equal("SELECTED", Text("Price2"));
        Run("click 2");
        Assert.Equal(-10, M.lTargetPrice[2]);
        Assert.Equal("Available", Text("Price2"));
        Run("click 2");
        Assert.Equal(0, M.lTargetPrice[2]);
        Assert.Equal("SELECTED", Text("Price2"));
        // A refused code must leave target 1 at 600.
        Run("click 1", "click UseCode", "type Code X", "click Submit");
        Assert.Equal("Sorry We cannot connect you at this moment, Please try again later", Text("CodeStatus"));
        Run("wait 1");
        Assert.False(OnScreen("CodePop"));
        Assert.Equal(600, M.lTargetPrice[1]);
    }

    [Fact]
    public void CoinPacksGoToBillingWhichAnswersUnpaid()
    {
        Install();
        Run("click SideToggle", "click SideCoins", "click 100");
        // Billing answers unpaid by default, so no nuggets are added.
        Assert.Contains("Billing android.test.purchased322: unpaid", Out.ToString());
        Assert.Equal(0, Nuggets);
        // paysForTest is reset in finally so a failed click cannot leave later tests paying.
        Billing.paysForTest = true;
        try { Run("click 600"); }
        finally { Billing.paysForTest = false; }
        Assert.Equal(12000, Nuggets);
        Assert.Equal(12000, M.lCoins);
        // The 12000 must also be saved in the data folder's file under Coins.
        Assert.Contains("\"Coins\":12000", File.ReadAllText(Path.Combine(DataDir, "zzzzzzzzzz.dat")));
        Assert.Equal("Nuggets : 12000", Text("Nuggets"));
    }
}
