/*
 * Checks coin income: a spawned coin, the bonus box gift, and the free gift with its doubling
 * reward button. AdTrial's availability and answer steer which ad path the button takes.
 */
using Adtrial;
using UnityEngine;
using Xunit;

// Coins, bonus box, gift buttons and the reward screen's ad paths
public class RewardTests : GameTest
{
    [Fact]
    public void TouchingACoinAddsItsValue()
    {
        // A coin always spawns, and the next landing collects it.
        Game.coinChance = 1f;
        StartRun();
        JumpOnto();
        Assert.NotNull(GameObject.Find("Coin(Clone)"));
        JumpOnto();
        Assert.Equal(1, Profile.totalCoins);
        Assert.Equal("1", scene.CoinsText.text);
    }

    [Fact]
    public void HittingTheBonusBoxOpensABoxGiftThatClosesByItself()
    {
        // A bonus box comes after every point, and tapping after the first landing reaches it.
        Game.pointsBetweenBonusBoxes = 1;
        Game.coinChance = 0f;
        StartRun();
        JumpOnto();
        Tap();
        WaitUntil(() => scene.UI.CoinsRewardScreen.gameObject.activeSelf, 2f);
        Wait(1f);
        Assert.True(Click("RewardGift"));
        Wait(2f);
        Assert.Equal(Game.bonusBoxCoins, Profile.totalCoins);
        // A box gift offers no doubling, and its screen closes by itself.
        Assert.False(Click("RewardButton"));
        Wait(3.5f);
        Assert.False(scene.UI.CoinsRewardScreen.gameObject.activeSelf);
    }

    [Fact]
    public void GiftButtonGivesCoinsDoubledByTheAdAndWaitsBeforeTheNextGift()
    {
        OpenFreeGift();
        // The free gift gives 20, and the reward button doubles it to 40.
        Assert.Equal(20, Profile.totalCoins);
        Assert.True(Click("RewardButton"));
        Assert.Equal(40, Profile.totalCoins);
        Assert.Equal("40", scene.CoinsText.text);
        Wait(4f);
        Assert.False(scene.UI.CoinsRewardScreen.gameObject.activeSelf);
        // Afterwards the free gift is unavailable, but the daily gift opens.
        Assert.False(Click("FreeGiftButton"));
        Assert.True(Click("DailyGiftButton"));
    }

    [Theory]
    [InlineData(AdTrial.Answer.Rewarded, 40, false)]
    [InlineData(AdTrial.Answer.NoReward, 20, true)]
    [InlineData(AdTrial.Answer.NoAd, 20, true)]
    public void RewardButtonTriesAdTrialFirst(AdTrial.Answer answer, int coins, bool offeredAgain)
    {
        OpenFreeGift();
        AdTrial.Instance.Available = true;
        AdTrial.Instance.NextAnswer = answer;
        try
        {
            Assert.True(Click("RewardButton"));
        }
        finally
        {
            // Availability is reset in finally so it doesn't outlast this case when the click
            // assertion fails.
            AdTrial.Instance.Available = false;
        }
        Assert.Equal(coins, Profile.totalCoins);
        // Only a rewarded ad doubles the coins and removes the offer; otherwise the reward and OK
        // buttons stay usable.
        Assert.Equal(offeredAgain, scene.UI.CoinsRewardScreen.RewardButton.gameObject.activeSelf);
        Assert.Equal(offeredAgain, Click("OkButton"));
    }

    // Free gift opened: its coins granted, the offer to double them shown
    private void OpenFreeGift()
    {
        Wait(2.5f);
        Assert.True(Click("FreeGiftButton"));
        Wait(1f);
        Assert.True(Click("RewardGift"));
        Wait(3f);
    }
}
