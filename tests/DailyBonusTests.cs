/*
 * Drives the daily bonus screen through Menu: start sets saved data before the scene loads, and
 * run feeds commands and returns the printed lines plus the screen. The asserts look for screen
 * paths, with label text in quotes, or read DataController fields. The cases cover a first claim,
 * a streak that goes on or restarts, and the two ways to close.
 */
using System;
using UnityEngine;
using Xunit;
using static Menu;

public class DailyBonusTests
{
	const string slots = "Menu/DailyBonusController/container/";

	[Fact]
	public void FirstClaimGivesDayOneTicketOnceADay()
	{
		// A next bonus date of DateTime.MinValue is in the past, so the bonus screen is open at
		// start with day 1 ready to claim.
		var screen = start(data => data.nextBonusDate = DateTime.MinValue);
		Assert.Contains(slots + "day1/giftLabel \"1 TICKET\"", screen);
		Assert.Contains(slots + "day1/giftTicketBig", screen);
		Assert.Contains(slots + "day1/claimButtonGO", screen);
		Assert.Contains(slots + "day2/waitGO", screen);

		// A claim on day 1 gives one ticket and no coins and moves the next bonus to tomorrow.
		screen = run("DailyBonusController.buttonClaimNowClicked", "wait 1");
		Assert.Equal(1, DataController.instance.tickets);
		Assert.Equal(0, DataController.instance.coins);
		Assert.Equal(DateTime.Today.AddDays(1), DataController.instance.nextBonusDate);
		Assert.Contains(main + "freeTicketGO", screen);
		Assert.Equal(1, MenuController.instance.ticketParticles.particleCount);

		// A second claim on the same day leaves tickets at 1 and shows day 1 as claimed.
		screen = run("MenuController.buttonDailyBonusClicked", "DailyBonusController.buttonClaimNowClicked");
		Assert.Equal(1, DataController.instance.tickets);
		Assert.Contains(slots + "day1/claimedGO", screen);
		Assert.Contains(slots + "day2/waitGO", screen);
	}

	[Fact]
	public void StreakGrowsOnTheNextDayAndRestartsAfterAMissedDay()
	{
		start(data => { data.nextBonusDate = DateTime.Today; data.lastClaimedDailyBonusDayNumber = 1; });
		var screen = run("DailyBonusController.buttonClaimNowClicked");
		// Day 1 is claimed and the bonus is due today, so this claim is day 2: coins go from 0 to
		// 2000, one ticket is added and the day number becomes 2.
		Assert.Equal(new[] { 2000, 1, 2 }, new[] { DataController.instance.coins, DataController.instance.tickets, DataController.instance.lastClaimedDailyBonusDayNumber });
		Assert.Contains("AudioPool/COIN_COUNTING plays COIN_COUNTING", screen);
		Assert.True(SharedMenusController.instance.coinParticles.isPlaying);

		start(data => { data.nextBonusDate = DateTime.Today; data.lastClaimedDailyBonusDayNumber = 3; });
		run("DailyBonusController.buttonClaimNowClicked");
		Assert.Equal(new[] { 7000, 2, 4 }, new[] { DataController.instance.coins, DataController.instance.tickets, DataController.instance.lastClaimedDailyBonusDayNumber });

		// A due date of yesterday restarts the streak: day 1 again, with one ticket and no coins.
		start(data => { data.nextBonusDate = DateTime.Today.AddDays(-1); data.lastClaimedDailyBonusDayNumber = 3; });
		run("DailyBonusController.buttonClaimNowClicked");
		Assert.Equal(new[] { 0, 1, 1 }, new[] { DataController.instance.coins, DataController.instance.tickets, DataController.instance.lastClaimedDailyBonusDayNumber });
	}

	[Fact]
	public void CloseButtonAndBackKeyClose()
	{
		start();
		Assert.Contains("Menu/DailyBonusController/container", run("MenuController.buttonDailyBonusClicked"));
		Assert.DoesNotContain("Menu/DailyBonusController/container", run("DailyBonusController.buttonCloseClicked"));
		run("MenuController.buttonDailyBonusClicked");
		Assert.DoesNotContain("Menu/DailyBonusController/container", run("key Escape"));
	}
}
