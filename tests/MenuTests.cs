using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : PlayTest
{
    [Fact]
    public void MainMenuPanelsOpenAndClose()
    {
        Restart(("TotalGBadges", 3), ("TotalSBadges", 5), ("TotalBBadges", 120));
        Do("click Info");
        Assert.True(Shown("InfoObj"));
        Do("click InfoClose", "click Medals");
        Assert.False(Shown("InfoObj"));
        Assert.Equal(new[] { " 3", " 5", "120" }, new[] { Text("GoldMedals"), Text("SilverMedals"), Text("BronzeMedals") });
        Do("click MedalsClose");
        Assert.False(Shown("MedalsObj"));
        Assert.Contains("interstitial ad shown", Do("key Escape"));
        Assert.True(Shown("QuitObj"));
        Do("click QuitClose");
        Assert.False(Shown("QuitObj"));
        Do("key Escape", "click Quit");
        Assert.True(Engine.quit);

        Restart(("NoAds", 1));
        Assert.DoesNotContain("interstitial", Do("key Escape"));
        Assert.True(Shown("QuitObj"));
    }

    [Fact]
    public void SoundToggleIsKeptAfterRestart()
    {
        Do("click Sound");
        Assert.Equal(0, AudioListener.volume);
        Restart();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("SoundOffImg", Obj("Sound").GetComponent<Image>().sprite.name);
        Do("click Sound");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("SoundOnImg", Obj("Sound").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void FinishedVideoPaysTwentyCoinsInMenuAndShop()
    {
        Assert.True(Shown("FreeCoins"));
        Do("click FreeCoins");
        Assert.Equal(20, Saved("NoOfCoinsCollected"));
        Do("click Play", "click FreeCoins");
        Assert.Equal("40", Text("Coins"));
        foreach (var result in new[] { "Skipped", "Failed" })
        {
            Environment.SetEnvironmentVariable("ADS_RESULT", result);
            Assert.Contains("video ad shown: " + result, Do("click FreeCoins"));
            Assert.Equal("40", Text("Coins"));
        }
        Do("key Escape", "click FreeCoins");
        Assert.Equal(40, Saved("NoOfCoinsCollected"));
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheirAddresses()
    {
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.rollingball", Do("click RateUs"));
        Assert.Contains("open URL https://play.google.com/store/apps/dev?id=", Do("click MoreGames"));
    }
}

public class ShopTests : PlayTest
{
    static BallsSelection Shop => Obj("Carousel").GetComponent<BallsSelection>();

    [Fact]
    public void BrowsingShowsPricePowerAndBuyOrSelect()
    {
        Do("click Play");
        Assert.False(Interactable("Previous"));
        Assert.True(Shown("Select") && !Shown("Buy"));
        var prices = new[] { "100", "200", "300", "500", "1000" };
        var powers = new[] { "", "", "Score Doubler", "Two Life Chances", "Three Life Chances" };
        for (int i = 0; i < 5; i++)
        {
            Do("click Next");
            Assert.Equal((i + 2, prices[i], powers[i]), (Shop.BallNumber, Text("Price"), Text("Power")));
            Assert.True(Shown("Buy") && !Shown("Select"));
        }
        Assert.False(Interactable("Next"));
        Assert.Contains("Next can't be clicked", Do("click Next"));
        Do("click Previous", "click Previous", "click Previous", "click Previous", "click Previous");
        Assert.Equal(1, Shop.BallNumber);
        Assert.False(Interactable("Previous"));
    }

    [Fact]
    public void BuyingTakesThePriceOnlyWithEnoughCoins()
    {
        Restart(("NoOfCoinsCollected", 250));
        Do("click Play", "click Next", "click Next", "click Buy");
        Assert.True(Shown("Select") && !Shown("Buy"));
        Assert.Equal(("50", 50, 1), (Text("Coins"), Saved("NoOfCoinsCollected"), Saved("IsBall3Bought?")));
        Do("click Next", "click Buy");
        Assert.True(Shown("NotEnoughMoney") && Shown("Buy"));
        Assert.Equal(("50", 0), (Text("Coins"), Saved("IsBall4Bought?")));
        Do("click Close");
        Assert.False(Shown("NotEnoughMoney"));

        Restart();
        Do("click Play", "click Next", "click Next");
        Assert.True(Shown("Select"));
    }

    [Fact]
    public void SelectSavesTheBallAndBackReturnsToTheMenu()
    {
        Restart(("IsBall2Bought?", 1));
        Do("click Play", "click Next", "click Select");
        Assert.Equal((2, 2), (Application.loadedLevel, Saved("BallSelected")));
        Do("click Balls");
        Assert.Equal((1, 2), (Application.loadedLevel, Shop.BallNumber));
        Assert.True(Interactable("Previous") && Shown("Select"));
        Do("click Back");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Single(Engine.Objects, o => o.name == "Music");
        Do("click Play");
        Assert.Contains("interstitial ad shown", Do("key Escape"));
        Assert.Equal(0, Application.loadedLevel);

        Restart(("NoAds", 1));
        Do("click Play");
        Assert.DoesNotContain("interstitial", Do("key Escape"));
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void ThemesLoadTheirLevels()
    {
        var themes = new[] { ("SunShine", 4), ("Night", 5), ("Cartooni", 6), ("Snow", 7), ("Rainy", 8), ("Fantasy", 9) };
        foreach (var (theme, level) in themes)
        {
            Restart();
            Do("click Play", "click Select");
            Assert.Contains("interstitial ad shown", Do("click " + theme));
            Assert.Equal(level, Application.loadedLevel);
        }
        int dayAds = 0;
        for (int i = 0; i < 20; i++)
        {
            Environment.SetEnvironmentVariable("RANDOM_SEED", "" + i);
            Restart();
            Do("click Play", "click Select");
            dayAds += Do("click Day").Contains("interstitial") ? 1 : 0;
            Assert.Equal(3, Application.loadedLevel);
        }
        Assert.InRange(dayAds, 1, 12);

        Restart();
        Do("click Play", "click Select", "click Balls");
        Assert.Equal(1, Application.loadedLevel);
        Do("click Select");
        Assert.Contains("video ad shown", Do("key Escape"));
        Assert.Equal(1, Application.loadedLevel);
        Restart(("NoAds", 1));
        Do("click Play", "click Select");
        Assert.DoesNotContain("interstitial", Do("click Night"));
    }

    [Fact]
    public void StoreAnswersUnpaidAndAPaidPurchaseAddsCoinsOrRemovesAds()
    {
        Do("click Play");
        foreach (var product in new[] { "Coins100", "Coins250", "Coins500", "Coins1000", "Coins5000", "NoAds" })
            Assert.Contains("PaymentDeclined", Do("click " + product));
        Assert.Equal((0, 0), (Saved("NoOfCoinsCollected"), Saved("NoAds")));

        var purchaser = Obj("Store").GetComponent<Purchaser>();
        purchaser.ProcessPurchase(new PurchaseEventArgs(new Product(Purchaser.PRODUCT_250COINS, ProductType.Consumable)));
        Do("wait 0.1");
        Assert.Equal("250", Text("Coins"));
        Do("click Next", "click Next", "click Buy");
        Assert.Equal(50, Saved("NoOfCoinsCollected"));

        purchaser.ProcessPurchase(new PurchaseEventArgs(new Product(Purchaser.PRODUCT_NO_ADS, ProductType.NonConsumable)));
        Assert.Equal(1, Saved("NoAds"));
        var printed = Do("key Escape", "click Play", "click Select", "click Night");
        Assert.DoesNotContain("interstitial", printed);
        Assert.DoesNotContain("banner", printed);
    }
}
