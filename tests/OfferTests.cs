/*
 * Checks the offers and reward buttons of the main screen: the starter pack and its timer, the
 * coin bar and store, rating, liking, the +1 reward and the quests button. Rewards are read from
 * DataController, and opened links are read from the printed OpenURL lines.
 */
using UnityEngine;
using Xunit;
using static Menu;

public class OfferTests
{
	const string pack = "Menu/StarterPackController/container", loading = "Menu/LoadingController/container";

	[Fact]
	public void StarterPackShowsTheOfferAndBuyShowsLoading()
	{
		start();
		var screen = run("MenuController.buttonStarterPackClicked");
		Assert.Contains(pack + "/coinLabel \"20,000 COINS\"", screen);
		Assert.Contains(pack + "/ticketLabel \"5 TICKET\"", screen);
		Assert.Contains(pack + "/oldPriceLabel \"$10\"", screen);
		Assert.Contains(pack + "/priceLabel \"$5\"", screen);
		run("wait 1");
		// Either text passes, since the clock may cross a second boundary during the wait.
		Assert.Contains(StarterPackController.instance.timeLeftLabel.text, new[] { "48:00:00", "47:59:59" });
		Assert.Contains(loading, run("StarterPackController.buttonBuyClicked"));

		Assert.DoesNotContain(pack, run("StarterPackController.buttonCloseClicked"));
		run("MenuController.buttonStarterPackClicked");
		Assert.DoesNotContain(pack, run("key Escape"));
	}

	[Fact]
	public void StarterPackClosesWhenTheOfferEnds()
	{
		start();
		Assert.Contains(pack, run("MenuController.buttonStarterPackClicked"));
		// An install time 172800 seconds back, which is 48 hours, ends the offer, so the next
		// frames close the pack and its icon.
		PlayerPrefs.SetInt("installTimeStamp", Utilities.currentTimestamp - 172800);
		var screen = run("wait 1");
		Assert.DoesNotContain(pack, screen);
		Assert.DoesNotContain(main + "starterPackIconGO", screen);
	}

	[Fact]
	public void CoinsBarFollowsCoinsAndStoreAddsFreeCoins()
	{
		start();
		// The store adds 500 free coins to the starting 0.
		Assert.Contains(bar + "coinsLabel \"500\"", run("SharedMenusController.buttonStoreClicked", "wait 1"));
		DataController.instance.addCoins(1234);
		// 500 plus 1234 gives 1,734, shown with a thousands separator.
		Assert.Contains(bar + "coinsLabel \"1,734\"", run("wait 1"));
		Assert.Contains(loading, run("SharedMenusController.buttonSigninClicked"));
	}

	[Fact]
	public void RateUsGivesCoinsOnceAndMakesWayForPlusOne()
	{
		start();
		var screen = run("MenuController.buttonRateUsClicked", "MenuController.buttonRateUsClicked", "wait 1");
		// Two taps open the rating page twice but pay 1000 coins only once.
		Assert.Equal(2, System.Array.FindAll(screen, line => line == "OpenURL http://rate.example/game").Length);
		Assert.Equal(1000, DataController.instance.coins);
		Assert.DoesNotContain(main + "rateIconGO", screen);
		Assert.Contains(main + "plusOneIconCoinsLabel \"1,500\"", screen);
	}

	[Fact]
	public void LikeUsOpensTheFacebookPage()
	{
		start();
		Assert.Contains("OpenURL http://like.example/game", run("MenuController.buttonLikeUsClicked"));
	}

	[Fact]
	public void PlusOneRewardsOnceAfterLoading()
	{
		start();
		Assert.Contains(loading, run("MenuController.buttonPlusOneClicked"));
		// The +1 reward waits behind the loading screen. After 3 s it shows a thank-you popup,
		// pays 1500 coins and records the offer as done.
		var screen = run("wait 3");
		Assert.DoesNotContain(loading, screen);
		Assert.Contains("Menu/PopupController/container/titleLabel \"THANK YOU\"", screen);
		Assert.DoesNotContain(main + "plusOneIconGO", screen);
		Assert.Equal(1500, DataController.instance.coins);
		Assert.True(DataController.instance.offerPlusOneCompleted);
	}

	[Fact]
	public void QuestsSavesItsUseAndTheOtherButtonsClick()
	{
		start();
		run("MenuController.buttonQuestsClicked");
		Assert.InRange(DataController.instance.featureUsageQuests, Utilities.currentTimestamp - 5, Utilities.currentTimestamp);
		// The pool's first source is stopped beforehand, so a play line seen afterwards comes from
		// the click that follows.
		MenuSoundController.instance.pool[0].sources[0].Stop();
		Assert.Contains("AudioPool/UI_CLICK plays UI_CLICK", run("MenuController.buttonAchievementsClicked"));
		MenuSoundController.instance.pool[0].sources[0].Stop();
		Assert.Contains("AudioPool/UI_CLICK plays UI_CLICK", run("MenuController.buttonHighScoresClicked"));
	}
}
