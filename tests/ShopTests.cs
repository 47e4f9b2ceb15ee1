/*
 * Covers the upgrade shop and the character shop: prices and their colours, buying with saved
 * coins, the level cap, ad countdowns, the rate prompt that replaces ads after enough deaths, and
 * browsing, buying and picking characters. All state is in PlayerPrefs, so each test saves keys
 * such as coins, death or rate before loading a scene. Buttons are pressed through Player.Tap with
 * an object name and a handler name, and the saved keys are read back afterwards.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest {
    [Fact]
    public void Upgrades_show_their_price_and_buying_spends_coins_and_raises_the_level() {
        // 250 coins buy the first magnet level for 100, which leaves 150. The next price, 200,
        // then shows red and a second tap changes nothing.
        PlayerPrefs.SetInt("coins", 250);
        Engine.Load("shop");
        Engine.Step();
        Assert.Equal("100", Text("magnetPrice"));
        Assert.Equal(Color.white, GameObject.Find("magnetPrice").GetComponent<tk2dTextMesh>().color);
        Player.Tap("magnet", "onUp");
        Assert.Equal(150, PlayerPrefs.GetInt("coins"));
        Assert.Equal("150", Text("ShopCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("magnet"));
        Assert.True(Shown("magnetLevel1"));
        Assert.Equal("200", Text("magnetPrice"));
        Assert.Equal(Color.red, GameObject.Find("magnetPrice").GetComponent<tk2dTextMesh>().color);
        Player.Tap("magnet", "onUp");
        Assert.Equal(150, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("magnet"));
    }

    [Fact]
    public void An_upgrade_stops_at_level_five() {
        PlayerPrefs.SetInt("coins", 5000);
        // Level 4 plus one purchase reaches the cap of 5, after which both the up and watch
        // buttons are hidden.
        PlayerPrefs.SetInt("shield", 4);
        Engine.Load("shop");
        Engine.Step();
        Player.Tap("shield", "onUp");
        Assert.Equal(5, PlayerPrefs.GetInt("shield"));
        Assert.False(Shown("shieldUp"));
        Assert.False(Shown("shieldWatch"));
    }

    [Fact]
    public void Watched_ads_count_down_to_a_free_level() {
        Engine.Load("shop");
        Engine.Step();
        // The first watch grants level 1 at once and hides the watch button. The label then counts
        // down from 3, and the third ad after that gives level 2.
        Player.Tap("rocket", "watchVideo");
        Assert.Equal(1, PlayerPrefs.GetInt("rocket"));
        Assert.Equal("Watch 3 short Ads to Upgrate", Text("rocketWatchLabel"));
        Assert.False(Shown("rocketWatchBtn"));
        Player.Tap("rocket", "watchVideo");
        Player.Tap("rocket", "watchVideo");
        Assert.Equal("Watch 1 short Ads to Upgrate", Text("rocketWatchLabel"));
        Player.Tap("rocket", "watchVideo");
        Assert.Equal(2, PlayerPrefs.GetInt("rocket"));
    }

    [Fact]
    public void The_rate_prompt_takes_the_place_of_the_ads_after_enough_deaths() {
        // With 3 deaths saved, speedRate takes the place of speedWatch. Once rate is saved as 1,
        // the ad option returns.
        PlayerPrefs.SetInt("death", 3);
        Engine.Load("shop");
        Engine.Step();
        Assert.True(Shown("speedRate"));
        Assert.False(Shown("speedWatch"));
        PlayerPrefs.SetInt("rate", 1);
        Engine.Load("shop");
        Engine.Step();
        Assert.False(Shown("speedRate"));
        Assert.True(Shown("speedWatch"));
    }

    [Fact]
    public void Characters_browse_within_the_five_and_are_bought_and_selected() {
        PlayerPrefs.SetInt("coins", 600);
        Engine.Load("dogshop");
        Engine.Step();
        Assert.False(Shown("DogWatch"));
        // Left at the first character keeps Dogs at x 0. Five rights stop at -8, four steps of 2,
        // so browsing ends at the fifth character, priced 2000.
        Player.Tap("DogShop", "onLeft");
        Assert.Equal(0, GameObject.Find("Dogs").transform.localPosition.x);
        for (int i = 0; i < 5; i++) {
            Player.Tap("DogShop", "onRight");
            Engine.Run(0.3F);
        }
        Assert.Equal(-8, GameObject.Find("Dogs").transform.localPosition.x, 2);
        Assert.Equal("2000", Text("DogPrice"));
        // Three lefts from the fifth land on a character bought for 500 of the 600 coins.
        // Selecting it saves dog as 2.
        for (int i = 0; i < 3; i++) {
            Player.Tap("DogShop", "onLeft");
            Engine.Run(0.3F);
        }
        Player.Tap("DogShop", "onBuy");
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal("100", Text("DogCoins"));
        Player.Tap("DogShop", "onSelect");
        Assert.Equal(2, PlayerPrefs.GetInt("dog"));
        Assert.True(Shown("Selected"));
        Player.Tap("DogShop", "onBack");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void Watched_ads_unlock_the_character_on_show() {
        Engine.Load("dogshop");
        Engine.Step();
        // Two rights and a left end one step from the start, on the character saved as dog_2,
        // which needs 2 ads.
        Player.Tap("DogShop", "onRight");
        Player.Tap("DogShop", "onRight");
        Engine.Run(0.3F);
        Player.Tap("DogShop", "onLeft");
        Engine.Run(0.3F);
        Assert.Equal("Watch 2 Ads to unlock this character", Text("WatchLeft"));
        Player.Tap("DogShop", "watchToUnlock");
        Assert.Equal("Watch remaining 1 Ads to unlock this character", Text("WatchLeft"));
        Player.Tap("DogShop", "watchToUnlock");
        Assert.Equal(1, PlayerPrefs.GetInt("dog_2"));
        Assert.True(Shown("Select"));
        Assert.False(Shown("DogWatch"));
    }

    [Fact]
    public void Rating_unlocks_the_character_on_show() {
        // With 3 deaths the Rate button is offered, and rating saves both dog_2 and rate as 1.
        PlayerPrefs.SetInt("death", 3);
        Engine.Load("dogshop");
        Engine.Step();
        Player.Tap("DogShop", "onRight");
        Engine.Run(0.3F);
        Assert.True(Shown("Rate"));
        Player.Tap("DogShop", "rateNow");
        Assert.Equal(1, PlayerPrefs.GetInt("dog_2"));
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        Assert.True(Shown("Select"));
    }
}
