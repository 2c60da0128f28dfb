/*
 * Drives the settings panel through the Menu helpers. start seeds stored values, and run performs
 * named actions and clicks and returns a screen dump that is searched for path strings. Assertions
 * check both the labels in that dump and the values left in DataController and on the audio
 * sources.
 */
using UnityEngine;
using Xunit;
using static Menu;

public class SettingsTests
{
	/// <summary>
	/// Path prefix shared by the settings controls in the screen dump.
	/// </summary>
	const string settings = "Menu/SettingsController/container/";

	[Fact]
	public void SettingsShowStoredValuesAndSaveChanges()
	{
		start(data => {
			data.sfxVolume = 0;
			data.controlMode = ControlMode.JOYSTICK;
			data.cameraMode = CameraMode.HOOD;
			data.accelerationMode = AccelerationMode.AUTO;
			data.qualityLevel = 1;
			data.sensitivity = 0.5f;
		});
		var screen = run("MenuController.buttonSettingsClicked");
		Assert.Contains(settings + "sfxToggle/offTransform", screen);
		Assert.Contains(settings + "musicToggle/onTransform", screen);
		Assert.Contains(settings + "controlList/label \"joystick\"", screen);
		Assert.Contains(settings + "cameraList/label \"HOOD\"", screen);
		Assert.Contains(settings + "accelerationList/label \"AUTO\"", screen);
		// A stored qualityLevel of 1 is expected to read MEDIUM.
		Assert.Contains(settings + "qualityList/label \"MEDIUM\"", screen);
		Assert.Equal(0.5f, SettingsController.instance.sensitivitySlider.value);
		// With sfxVolume 0, the first source in the first sound pool must be silent.
		Assert.Equal(0, MenuSoundController.instance.pool[0].sources[0].volume);

		// Each list click steps to its next value: JOYSTICK becomes GYRO, HOOD becomes BACK, AUTO
		// becomes MANUEL and quality 1 becomes 2. Each toggle flips, so sfx goes from 0 to 1 and
		// music, shown on, goes to 0.
		screen = run("click sfxToggle", "click musicToggle", "click controlList", "click cameraList", "click accelerationList", "click qualityList", "SettingsController.sensitivityChanged 0.8");
		Assert.Contains(settings + "sfxToggle/onTransform", screen);
		Assert.Contains(settings + "controlList/label \"GYRO\"", screen);
		// The seven settings are compared as one array, so a single mismatch shows all of them
		// together.
		Assert.Equal(new object[] { 1f, 0f, ControlMode.GYRO, CameraMode.BACK, AccelerationMode.MANUEL, 2, 0.8f },
			new object[] { DataController.instance.sfxVolume, DataController.instance.musicVolume, DataController.instance.controlMode, DataController.instance.cameraMode, DataController.instance.accelerationMode, DataController.instance.qualityLevel, DataController.instance.sensitivity });
		Assert.Equal(1, MenuSoundController.instance.pool[0].sources[0].volume);
		Assert.Equal(0, MenuSoundController.instance.audioMusic.volume);
	}

	[Fact]
	public void ResetAsksThenClearsAndReloads()
	{
		start(data => data.coins = 800);
		run("MenuController.buttonSettingsClicked", "SettingsController.buttonResetGameClicked");
		// Cancelling the reset prompt must keep the coins and leave the settings panel open.
		var screen = run("click CANCEL");
		Assert.Equal(800, DataController.instance.coins);
		Assert.Contains(settings + "resetButton", screen);

		run("SettingsController.buttonResetGameClicked");
		// Confirming reset clears coins to 0 and reloads, so launchCount counts one fresh launch
		// and the settings panel is gone.
		screen = run("click RESET");
		Assert.Equal(0, DataController.instance.coins);
		Assert.Equal(1, DataController.instance.launchCount);
		Assert.Contains(bar + "coinsLabel \"0\"", screen);
		Assert.DoesNotContain(settings + "resetButton", screen);
	}

	[Fact]
	public void SignOutCloudAndCloseButtons()
	{
		start();
		// Signing out is expected to close the settings panel.
		Assert.DoesNotContain(settings + "resetButton", run("MenuController.buttonSettingsClicked", "SettingsController.buttonSignoutClicked"));
		run("MenuController.buttonSettingsClicked");
		// The click source is stopped first, so the next assertion passes only if the cloud button
		// plays the click again.
		MenuSoundController.instance.pool[0].sources[0].Stop();
		Assert.Contains("AudioPool/UI_CLICK plays UI_CLICK", run("SettingsController.buttonCloudClicked"));
		Assert.DoesNotContain(settings + "resetButton", run("SettingsController.buttonCloseClicked"));
	}
}
