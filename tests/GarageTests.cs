/*
 * Checks the garage through Menu: opening it from the main screen, switching car models, the lock
 * on taps during a transition, picture mode and sharing, and the upgrade, purchase and selection
 * data of CarData. Screens are read as lines of paths, and car data is read straight from
 * ApplicationController.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Menu;

public class GarageTests
{
	const string garage = "Menu/GarageController/containerGO";

	[Fact]
	public void PlayNowOpensTheGarageOnTheLastCarAndBackReturns()
	{
		// Car index 1 opens the garage on ROADSTER, and the garage camera replaces the play-now
		// one.
		start(data => data.lastSelectedCarIndex = 1);
		var screen = run("MenuController.buttonPlaynowClicked");
		Assert.Contains(garage + "/carModelLabel \"ROADSTER\"", screen);
		Assert.DoesNotContain(main + "playnowGO", screen);
		Assert.DoesNotContain(main + "starterPackIconGO", screen);
		Assert.Equal(CameraType.GARAGE, Object.FindObjectOfType<GarageCameraController>().cameraType);

		screen = run("MenuController.displaySelectedCarModelInGarage PICKUP");
		Assert.Contains(garage + "/carModelLabel \"PICKUP\"", screen);
		Assert.Contains(garage + "/carModelLabel \"ROADSTER\"", run("MenuController.displaySelectedCarModelInGarage TRUCK"));

		screen = run("key Escape");
		Assert.DoesNotContain(garage, screen);
		Assert.Contains(main + "playnowGO", screen);
		Assert.Contains(main + "starterPackIconGO", screen);
		Assert.Equal(CameraType.PLAYNOW, Object.FindObjectOfType<GarageCameraController>().cameraType);
	}

	[Fact]
	public void TapDuringTransitionIsIgnored()
	{
		start(data => data.qualityLevel = 2);
		run("MenuController.buttonPlaynowClicked");
		Assert.Contains(garage, run("MenuController.buttonGarageBackClicked"));
		// Taps right after a screen change are dropped. The first back tap leaves the garage up,
		// the one after 0.2 s goes through, and a play-now tap made at once after it is ignored
		// until a second has passed.
		run("wait 0.2", "MenuController.buttonGarageBackClicked");
		Assert.Contains(main + "playnowGO", run("MenuController.buttonPlaynowClicked"));
		Assert.DoesNotContain(main + "playnowGO", run("wait 1", "MenuController.buttonPlaynowClicked"));
	}

	[Fact]
	public void PictureModeSharesAScreenshot()
	{
		start();
		run("MenuController.buttonPlaynowClicked");
		var screen = run("ShareController.buttonPictureClicked");
		Assert.DoesNotContain(garage, screen);
		Assert.DoesNotContain(bar + "coinsLabel \"0\"", screen);
		Assert.Contains("Menu/ShareController/containerGO", screen);

		screen = run("ShareController.buttonPictureShareClicked");
		// The newest PNG in persistentDataPath is the shared screenshot, and its first four bytes
		// are the PNG file signature.
		var png = Directory.GetFiles(Application.persistentDataPath, "*.png").OrderBy(File.GetLastWriteTime).Last();
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
		Assert.Contains("android.net.Uri.parse(file://" + png + ")", screen);
		Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", screen);

		screen = run("key Escape");
		Assert.Contains(garage, screen);
		Assert.Contains(bar + "coinsLabel \"0\"", screen);
	}

	[Fact]
	public void UpgradesPricesAndItemsFollowCarData()
	{
		start();
		var roadster = ApplicationController.getCarWithModel("ROADSTER");
		Assert.Equal(2000, roadster.upgradeAccelerationPrice);
		roadster.increaseAccelerationUpgradeLevel();
		roadster.increaseBrakingUpgradeLevel();
		roadster.increaseHandlingUpgradeLevel();
		roadster.increaseMaxSpeedUpgradeLevel();
		roadster.increaseMaxSpeedUpgradeLevel();
		Assert.Equal(new[] { 1, 1, 1, 2 }, new[] { roadster.accelerationUpgradeLevel, roadster.brakingUpgradeLevel, roadster.handlingUpgradeLevel, roadster.maxSpeedUpgradeLevel });
		// Prices for ROADSTER go up 1000 a level: 2000 at level 0, 3000 at level 1 and 4000 at
		// level 2.
		Assert.Equal(new[] { 3000, 3000, 3000, 4000 }, new[] { roadster.upgradeAccelerationPrice, roadster.upgradeBrakingPrice, roadster.upgradeHandlingPrice, roadster.upgradeMaxSpeedPrice });
		Assert.Equal(new[] { 43f, 57.5f, 57.5f, 195.6f }, new[] { roadster.upgradedAcceleration, roadster.upgradedBraking, roadster.upgradedHandling, roadster.upgradedMaxSpeed });
		// Upgrade levels belong to each car, so PICKUP stays at 0.
		Assert.Equal(0, ApplicationController.getCarWithModel("PICKUP").accelerationUpgradeLevel);

		// A CarData made here, not taken from ApplicationController, still gets an acceleration
		// price: 1800 at level 1.
		var odd = new CarData { model = "ODD", price = 12345 };
		odd.increaseAccelerationUpgradeLevel();
		Assert.Equal(1800, odd.upgradeAccelerationPrice);

		Assert.True(ApplicationController.getCarWithModel("COUPE").isPurchased);
		Assert.False(roadster.isPurchased);
		roadster.isPurchased = true;
		Assert.True(roadster.isPurchased);

		roadster.lastSelectedColor = roadster.availableColors[2];
		roadster.lastSelectedDecal = roadster.availableDecals[1];
		roadster.lastSelectedTire = roadster.availableTires[1];
		// Selected items report their index in the car's available lists.
		Assert.Equal(new[] { 2, 1, 1 }, new[] { roadster.lastSelectedColor.index, roadster.lastSelectedDecal.index, roadster.lastSelectedTire.index });
		Assert.Equal("lowpoly", roadster.lowPolyTires.folder);
	}
}
