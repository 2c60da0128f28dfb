/*
 * Stores the player's settings and progress through one lazily created instance whose properties
 * read or write PlayerPrefs on every access. Nothing is cached, so each read reflects the latest
 * write. Flags are stored as the ints 1 and 0. Coins, tickets and the two volumes also raise
 * static events after each write. Per-car keys are the model, a dot and a suffix, and level keys
 * are "level." plus the id. A missing key reads as zero, false or empty, except the volumes, which
 * read 1.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's saved data, one for the program. Every value is kept in PlayerPrefs; per car values
/// are keyed by model, garage items by model, type and index.
/// </summary>
public class DataController
{
    public delegate void coinsChangedDelegate();
    public delegate void ticketsChangedDelegate();
    public delegate void volumeChangedDelegate(float volume);

    /// <summary>
    /// The setters raise these right after the write, so a handler that reads the property gets the
    /// new value. They are raised even when the value is unchanged.
    /// </summary>
    public static event coinsChangedDelegate coinsChanged;
    public static event ticketsChangedDelegate ticketsChanged;
    public static event volumeChangedDelegate sfxVolumeChanged;
    public static event volumeChangedDelegate musicVolumeChanged;

    private static DataController _instance;

    /// <summary>
    /// Created on first access. The instance keeps no values of its own, so it stays current after
    /// clearAll without being rebuilt.
    /// </summary>
    public static DataController instance {
        get {
            if (_instance == null) {
                _instance = new DataController();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Only a stored 1 reads as true. A missing key reads 0, so every flag starts false.
    /// </summary>
    private bool getBool(string key) {
        return PlayerPrefs.GetInt(key) == 1;
    }

    private void setBool(string key, bool value) {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// A missing key counts from 0, so the first call stores 1.
    /// </summary>
    private void increase(string key) {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
    }

    public int coins {
        get { return PlayerPrefs.GetInt("coins"); }
        set {
            PlayerPrefs.SetInt("coins", value);
            if (coinsChanged != null) coinsChanged();
        }
    }

    public int tickets {
        get { return PlayerPrefs.GetInt("tickets"); }
        set {
            PlayerPrefs.SetInt("tickets", value);
            if (ticketsChanged != null) ticketsChanged();
        }
    }

    /// <summary>
    /// Goes through the coins setter, so coinsChanged fires once. For example, 120 coins plus 500
    /// stores 620.
    /// </summary>
    public void addCoins(int amount) {
        coins += amount;
    }

    public float musicVolume {
        // Both volumes default to 1 when never set, while sensitivity and the other numbers read
        // 0.
        get { return PlayerPrefs.GetFloat("musicVolume", 1); }
        set {
            PlayerPrefs.SetFloat("musicVolume", value);
            if (musicVolumeChanged != null) musicVolumeChanged(value);
        }
    }

    public float sfxVolume {
        get { return PlayerPrefs.GetFloat("sfxVolume", 1); }
        set {
            PlayerPrefs.SetFloat("sfxVolume", value);
            if (sfxVolumeChanged != null) sfxVolumeChanged(value);
        }
    }

    public float sensitivity {
        get { return PlayerPrefs.GetFloat("sensitivity"); }
        set { PlayerPrefs.SetFloat("sensitivity", value); }
    }

    public ControlMode controlMode {
        // Stored as the enum's int. An unset key reads 0, which is GYRO here and TOP and MANUEL
        // below. The cast does not check the range.
        get { return (ControlMode)PlayerPrefs.GetInt("controlMode"); }
        set { PlayerPrefs.SetInt("controlMode", (int)value); }
    }

    public CameraMode cameraMode {
        get { return (CameraMode)PlayerPrefs.GetInt("cameraMode"); }
        set { PlayerPrefs.SetInt("cameraMode", (int)value); }
    }

    public AccelerationMode accelerationMode {
        get { return (AccelerationMode)PlayerPrefs.GetInt("accelerationMode"); }
        set { PlayerPrefs.SetInt("accelerationMode", (int)value); }
    }

    public int qualityLevel {
        get { return PlayerPrefs.GetInt("qualityLevel"); }
        set { PlayerPrefs.SetInt("qualityLevel", value); }
    }

    /// <summary>
    /// An index into ApplicationController.cars, which GarageController reads.
    /// </summary>
    public int lastSelectedCarIndex {
        get { return PlayerPrefs.GetInt("lastSelectedCarIndex"); }
        set { PlayerPrefs.SetInt("lastSelectedCarIndex", value); }
    }

    public bool offerFacebookCompleted {
        get { return getBool("offerFacebookCompleted"); }
        set { setBool("offerFacebookCompleted", value); }
    }

    public bool offerGooglePlusCompleted {
        get { return getBool("offerGooglePlusCompleted"); }
        set { setBool("offerGooglePlusCompleted", value); }
    }

    public bool offerRateCompleted {
        get { return getBool("offerRateCompleted"); }
        set { setBool("offerRateCompleted", value); }
    }

    public bool offerPlusOneCompleted {
        get { return getBool("offerPlusOneCompleted"); }
        set { setBool("offerPlusOneCompleted", value); }
    }

    public string offerGamesCompleted {
        get { return PlayerPrefs.GetString("offerGamesCompleted"); }
        set { PlayerPrefs.SetString("offerGamesCompleted", value); }
    }

    /// <summary>
    /// The time of the first run, stamped when first read.
    /// </summary>
    public int installTimeStamp {
        // Reading stamps the key when it is missing, so every later read returns that first time
        // until clearAll removes it.
        get {
            if (!PlayerPrefs.HasKey("installTimeStamp")) {
                PlayerPrefs.SetInt("installTimeStamp", Utilities.currentTimestamp);
            }
            return PlayerPrefs.GetInt("installTimeStamp");
        }
    }

    public int launchCount {
        get { return PlayerPrefs.GetInt("launchCount"); }
        set { PlayerPrefs.SetInt("launchCount", value); }
    }

    public int codes {
        get { return PlayerPrefs.GetInt("codes"); }
        set { PlayerPrefs.SetInt("codes", value); }
    }

    public int featureUsageQuests {
        get { return PlayerPrefs.GetInt("featureUsageQuests"); }
        set { PlayerPrefs.SetInt("featureUsageQuests", value); }
    }

    public int featureUsageDailyBonus {
        get { return PlayerPrefs.GetInt("featureUsageDailyBonus"); }
        set { PlayerPrefs.SetInt("featureUsageDailyBonus", value); }
    }

    public int featureUsagePasscode {
        get { return PlayerPrefs.GetInt("featureUsagePasscode"); }
        set { PlayerPrefs.SetInt("featureUsagePasscode", value); }
    }

    public int lastClaimedDailyBonusDayNumber {
        get { return PlayerPrefs.GetInt("lastClaimedDailyBonusDayNumber"); }
        set { PlayerPrefs.SetInt("lastClaimedDailyBonusDayNumber", value); }
    }

    public DateTime nextBonusDate {
        // Kept as a tick count in a string. A missing key parses "0", the smallest DateTime, so
        // any current time is past it. Only ticks are stored, so the DateTimeKind is lost.
        get { return new DateTime(long.Parse(PlayerPrefs.GetString("nextBonusDate", "0"))); }
        set { PlayerPrefs.SetString("nextBonusDate", value.Ticks.ToString()); }
    }

    public bool isCarPurchased(string model) {
        return getBool(model + ".purchased");
    }

    public void setCarPurchased(string model, bool purchased) {
        setBool(model + ".purchased", purchased);
    }

    public int getAccelerationUpgradeLevelForCar(string model) {
        return PlayerPrefs.GetInt(model + ".accelerationUpgradeLevel");
    }

    public int getBrakingUpgradeLevelForCar(string model) {
        return PlayerPrefs.GetInt(model + ".brakingUpgradeLevel");
    }

    public int getHandlingUpgradeLevelForCar(string model) {
        return PlayerPrefs.GetInt(model + ".handlingUpgradeLevel");
    }

    public int getMaxSpeedUpgradeLevelForCar(string model) {
        return PlayerPrefs.GetInt(model + ".maxSpeedUpgradeLevel");
    }

    public void increaseAccelerationUpgradeLevel(string model) {
        increase(model + ".accelerationUpgradeLevel");
    }

    /// <summary>
    /// Writes the brakingUpgradeLevel key that getBrakingUpgradeLevelForCar reads.
    /// </summary>
    public void increaseBrakingSpeedUpgradeLevel(string model) {
        increase(model + ".brakingUpgradeLevel");
    }

    /// <summary>
    /// Writes handlingUpgradeLevel, the key that getHandlingUpgradeLevelForCar reads.
    /// </summary>
    public void increaseStrafeSpeedUpgradeLevel(string model) {
        increase(model + ".handlingUpgradeLevel");
    }

    public void increaseMaxSpeedUpgradeLevel(string model) {
        increase(model + ".maxSpeedUpgradeLevel");
    }

    public int getLastSelectedColorForCar(string model) {
        return PlayerPrefs.GetInt(model + ".lastSelectedColor");
    }

    public void setLastSelectedColorForCar(string model, int index) {
        PlayerPrefs.SetInt(model + ".lastSelectedColor", index);
    }

    public int getLastSelectedDecalForCar(string model) {
        return PlayerPrefs.GetInt(model + ".lastSelectedDecal");
    }

    public void setLastSelectedDecalForCar(string model, int index) {
        PlayerPrefs.SetInt(model + ".lastSelectedDecal", index);
    }

    public int getLastSelectedTiresForCar(string model) {
        return PlayerPrefs.GetInt(model + ".lastSelectedTire");
    }

    public void setLastSelectedTiresForCar(string model, int index) {
        PlayerPrefs.SetInt(model + ".lastSelectedTire", index);
    }

    public bool isGarageItemPurchased(string model, GarageItem item) {
        // The key joins model, type and index with dots. For example, ROADSTER with a CarColor of
        // index 2 gives ROADSTER.color.2.
        return getBool(model + "." + item.type + "." + item.index);
    }

    public void setGarageItemPurchased(string model, GarageItem item) {
        // Only ever writes true, so clearAll is the one way to drop a purchase.
        setBool(model + "." + item.type + "." + item.index, true);
    }

    public bool isLevelUnlocked(string id) {
        // The key is "level." plus the id, for example level.city.
        return getBool("level." + id);
    }

    public void unlockLevel(string id) {
        setBool("level." + id, true);
    }

    public void clearAll() {
        // Removes every key, including purchases, settings and the install stamp, and raises none
        // of the change events.
        PlayerPrefs.DeleteAll();
    }
}
