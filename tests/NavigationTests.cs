/*
 * Checks the back key and the overlays of the menu. Each Escape closes only the topmost open
 * screen, then steps back through the level menu, mode select, picture mode and the garage, and on
 * the main screen it quits.
 */
using System;
using UnityEngine;
using Xunit;
using static Menu;

public class NavigationTests
{
	[Fact]
	public void FreeCarOpensPassCodeAndBackKeyClosesIt()
	{
		start();
		Assert.Contains("Menu/PassCodeController/container", run("MenuController.buttonFreeCarClicked"));
		Assert.DoesNotContain("Menu/PassCodeController/container", run("key Escape"));
	}

	[Fact]
	public void BonusGameOpensOverHiddenMainScreenAndBackReturns()
	{
		start();
		var screen = run("MenuController.buttonBonusGameClicked");
		Assert.Contains("Menu/MiniGameController/container", screen);
		Assert.Contains(bar + "miniGameBG", screen);
		Assert.DoesNotContain(main + "playnowGO", screen);

		screen = run("MiniGameController.buttonBackClicked");
		Assert.DoesNotContain("Menu/MiniGameController/container", screen);
		Assert.DoesNotContain(bar + "miniGameBG", screen);
		Assert.Contains(main + "playnowGO", screen);
	}

	[Fact]
	public void BackKeyClosesTheTopmostThenStepsBackThenQuits()
	{
		start(data => data.nextBonusDate = DateTime.MinValue);
		// Four overlays open by command and two more by activating their containers, so seven are
		// up at once, counting the daily bonus.
		run("MenuController.buttonBonusGameClicked", "MenuController.buttonStarterPackClicked", "MenuController.buttonFreeCarClicked", "PopupController.display A B");
		HighlightController.instance.container.SetActive(true);
		StoreController.instance.container.SetActive(true);
		foreach (var overlay in new[] { "Popup", "PassCode", "StarterPack", "DailyBonus", "Store", "Highlight", "MiniGame" })
		{
			// run with no commands only shows the screen, so each overlay is checked before and
			// after one Escape, in this order.
			Assert.Contains("Menu/" + overlay + "Controller/container", run());
			Assert.DoesNotContain("Menu/" + overlay + "Controller/container", run("key Escape"));
		}
		Assert.Contains(main + "playnowGO", run());

		run("MenuController.buttonPlaynowClicked", "ShareController.buttonPictureClicked", "ModeSelectController.display", "LevelMenuController.display");
		Assert.Contains("Menu/ModeSelectController/container", run("key Escape"));
		// Leaving the level menu returns to mode select and sets menuState to MODESELECT.
		Assert.Equal(MenuState.MODESELECT, MenuController.menuState);
		Assert.DoesNotContain("Menu/ModeSelectController/container", run("key Escape"));
		Assert.Contains("Menu/ShareController/containerGO", run());
		Assert.Contains("Menu/GarageController/containerGO", run("key Escape"));
		Assert.Contains(main + "playnowGO", run("key Escape"));
		Assert.False(PlayerLoop.quit);
		// Escape on the main screen sets PlayerLoop.quit.
		run("key Escape");
		Assert.True(PlayerLoop.quit);
	}
}
