/*
 * Starts the menu with seeded stored values and checks the main screen and the popups it opens.
 * The checks cover coin labels with group separators, icons shown or hidden by completed offers,
 * tickets and install age, the daily bonus coming before the review prompt, and the review prompt
 * appearing on some launch counts.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Menu;

public class StartTests
{
	[Fact]
	public void StartShowsTheMainScreenWithSavedCoinsAndMusic()
	{
		var screen = start(data => data.coins = 1500);
		Assert.Contains(main + "playnowGO", screen);
		// 1500 stored coins are shown with a group separator as 1,500.
		Assert.Contains(bar + "coinsLabel \"1,500\"", screen);
		Assert.Contains(main + "rateIconCoinsLabel \"1,000\"", screen);
		Assert.Contains(main + "starterPackIconGO", screen);
		Assert.DoesNotContain(main + "freeTicketGO", screen);
		Assert.Contains("Menu/MenuSoundController/audioMusic plays menu music", screen);
		// start counts a launch, so a first run leaves launchCount at 1.
		Assert.Equal(1, DataController.instance.launchCount);
	}

	[Fact]
	public void IconsFollowTheOffersAndTickets()
	{
		var screen = start(data => { data.offerRateCompleted = true; data.tickets = 2; });
		Assert.DoesNotContain(main + "rateIconGO", screen);
		// Once the rate offer is done, the plusOne icon and its coin label are expected to show.
		Assert.Contains(main + "plusOneIconCoinsLabel \"1,500\"", screen);
		Assert.Contains(main + "freeTicketGO", screen);

		screen = start(data => {
			data.offerRateCompleted = data.offerPlusOneCompleted = true;
			// Moving installTimeStamp back by 172800 seconds is expected to hide the starter pack
			// icon.
			PlayerPrefs.SetInt("installTimeStamp", Utilities.currentTimestamp - 172800);
		});
		Assert.DoesNotContain(main + "plusOneIconGO", screen);
		Assert.DoesNotContain(main + "starterPackIconGO", screen);
	}

	[Fact]
	public void DailyBonusThenReviewOpenOneAfterAnother()
	{
		// DateTime.MinValue puts the next bonus date in the past, so the bonus is due and the
		// review popup waits until it is claimed.
		var screen = start(data => { data.nextBonusDate = DateTime.MinValue; data.launchCount = 2; });
		Assert.Contains("Menu/DailyBonusController/container", screen);
		Assert.DoesNotContain("Menu/PopupController/container", screen);

		screen = run("DailyBonusController.buttonClaimNowClicked");
		Assert.DoesNotContain("Menu/DailyBonusController/container", screen);
		Assert.Contains("Menu/PopupController/container/titleLabel \"ENJOYING THE GAME?\"", screen);
	}

	[Fact]
	public void ReviewIsAskedOnListedLaunchesOnceARunUntilRated()
	{
		const string question = "Menu/PopupController/container/messageLabel \"Would you rate it in the store?\"";
		// Launch counts 6 and 2 ask for a review but 7 does not, and a completed rate offer
		// suppresses the question.
		Assert.Contains(question, start(data => data.launchCount = 6));
		Assert.DoesNotContain(question, start(data => data.launchCount = 7));
		Assert.DoesNotContain(question, start(data => { data.launchCount = 2; data.offerRateCompleted = true; }));

		Assert.Contains(question, start(data => data.launchCount = 2));
		run("click NO");
		// After NO, reloading the level with the same launch count must not ask again within the
		// same run.
		DataController.instance.launchCount = 2;
		Application.LoadLevel(0);
		Assert.DoesNotContain(question, run("wait 0.2"));
	}

	[Fact]
	public void ReviewYesMarksTheRateOfferAndOpensItsAddress()
	{
		start(data => data.launchCount = 2);
		// YES is expected to open the rate address, mark the offer complete and close the popup.
		var screen = run("click YES");
		Assert.Contains("OpenURL http://rate.example/game", screen);
		Assert.True(DataController.instance.offerRateCompleted);
		Assert.DoesNotContain("Menu/PopupController/container", screen);

		start(data => data.launchCount = 2);
		run("click NO");
		// NO leaves the rate offer incomplete.
		Assert.False(DataController.instance.offerRateCompleted);
	}

	[Fact]
	public void SettingsChangedRefreshesIconsAndStarterPack()
	{
		start();
		OnlineSettings.instance.settings.offerRateCoins = 2500;
		OnlineSettings.instance.settings.starterPack.coins = 30000;
		// settingsChanged is a private static delegate on OnlineSettings; it is read by reflection
		// and invoked to simulate a settings update.
		var settingsChanged = (Delegate)typeof(OnlineSettings).GetField("settingsChanged", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		settingsChanged.DynamicInvoke();
		Assert.Contains(main + "rateIconCoinsLabel \"2,500\"", run());
		// The starter pack label takes its coins from the new settings and is formatted as 30,000
		// COINS.
		Assert.Equal("30,000 COINS", StarterPackController.instance.coinLabel.text);
	}
}
