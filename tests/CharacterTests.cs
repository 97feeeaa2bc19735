/*
 * Tests buying a random character with coins, choosing owned characters in the shop, and store
 * purchases that need payment before they unlock. Each test sets coins or characters on the fresh
 * profile and lets the title intro pass. It then clicks UI by name and checks the profile, the
 * player's sprites and the save file.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Characters = GameManager.Characters;

// A character won for coins, the shop and the store
public class CharacterTests : GameTest
{
    [Fact]
    public void CharacterBuyButtonWinsANewCharacterForItsCost()
    {
        // 150 coins is 50 short of the 200-coin cost, so the button must not buy.
        Profile.totalCoins = 150;
        Wait(2.5f);
        Assert.Equal("ONLY 50 COINS TO GO!", scene.UI.CharacterBuyButton.WaitText.text);
        Assert.False(Click("CharacterBuyButton"));

        // With exactly the cost, buying leaves 0 coins, adds a second character besides Lama and
        // selects it, so both sprite renderers switch to its index.
        Profile.totalCoins = 200;
        Wait(0.1f);
        Assert.True(scene.UI.CharacterBuyButton.NewCharText.enabled);
        Assert.True(Click("CharacterBuyButton"));
        Assert.Equal(0, Profile.totalCoins);
        Assert.Equal(2, Profile.characters.Count);
        Assert.NotEqual(Characters.Lama, Profile.selectedCharacter);
        Assert.Same(Player.idleSprites[(int)Profile.selectedCharacter], Player.sprite.sprite);
        Assert.Same(Player.jumpSprites[(int)Profile.selectedCharacter], Player.jumpSprite.sprite);
    }

    [Fact]
    public void BuyRandomCharacterTakesNothingWhenCoinsAreShortOrAllAreOwned()
    {
        Wait(0.1f);
        Profile.totalCoins = 199;
        Game.BuyRandomCharacter();
        Assert.Equal(199, Profile.totalCoins);

        // With Panda and Fox added to the starting Lama, every character is owned, so even 1000
        // coins stay untouched.
        Profile.totalCoins = 1000;
        Profile.characters.Add(Characters.Panda);
        Profile.characters.Add(Characters.Fox);
        Game.BuyRandomCharacter();
        Assert.Equal(1000, Profile.totalCoins);
    }

    [Fact]
    public void ShopShowsItemsSelectsOwnedOnesAndTheStoreRefusesUnpaidPurchases()
    {
        Profile.characters.Add(Characters.Fox);
        Wait(2.5f);
        Assert.True(Click("ShopButton"));
        Wait(0.1f);
        ShopItem lama = Game.shopItems[0], fox = Game.shopItems[2];
        Assert.True(lama._checkMarkImage.gameObject.activeSelf);
        Assert.False(fox._lockerImage.gameObject.activeSelf);
        // Index 1 is the only character not owned here, so it alone shows the lock.
        Assert.True(Game.shopItems[1]._lockerImage.gameObject.activeSelf);

        Assert.True(Click("ShopItemFox"));
        Wait(0.1f);
        Assert.Equal(Characters.Fox, Profile.selectedCharacter);
        Assert.True(fox._checkMarkImage.gameObject.activeSelf);
        Assert.False(lama._checkMarkImage.gameObject.activeSelf);
        Assert.Same(Player.idleSprites[2], Player.sprite.sprite);

        // Payment was not set up, so the click goes through but Panda is never added.
        Assert.True(Click("BuyPanda"));
        Assert.DoesNotContain(Characters.Panda, Profile.characters);
    }

    [Fact]
    public void PaidPurchaseUnlocksAndSelectsTheItemsCharacter()
    {
        Wait(2.5f);
        Click("ShopButton");
        Wait(0.1f);
        UnityPurchasing.PayNextPurchase();
        Assert.True(Click("BuyPanda"));
        Assert.Contains(Characters.Panda, Profile.characters);
        Assert.Equal(Characters.Panda, Profile.selectedCharacter);
        // Reading the file back shows the unlock and selection were saved, not only held in
        // memory.
        Assert.Equal(Characters.Panda, SaveData.ReadFromFile(DataService.FilePath).selectedCharacter);
    }
}
