/*
 * Describes one car: serialized base stats, price, engine sound settings and cosmetic options,
 * plus properties that read and write the car's saved progress through DataController, keyed by
 * the model string. Upgrade levels, the purchase flag and the last chosen color, decal and tire
 * are held by DataController, not by this object, so two CarData objects with the same model see
 * the same progress. Upgraded stats and upgrade prices are recomputed from the stored levels on
 * every read.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CarData
{
    public string model;
    
    public bool hasExtraLife;
    
    /// <summary>
    /// Excluded from serialization, so it stays 0 after deserialization unless code assigns it.
    /// </summary>
    [System.NonSerialized]
    public int index;
    
    public int price;
    
    public float maxSpeed;
    public float braking;
    public float handling;
    public float acceleration;
    
    
    public int maxSpeedMaxUpgrades;
    public int brakingMaxUpgrades;
    public int handlingMaxUpgrades;
    public int accelerationMaxUpgrades;
    
    public int engineSoundID;
    public float enginePitchModifier;
    
    public CarColor[] availableColors;
    public CarDecal[] availableDecals;
    public CarTire[] availableTires;

    #region Upgrades

    public void increaseAccelerationUpgradeLevel() {
        DataController.instance.increaseAccelerationUpgradeLevel(model);
    }

    public void increaseBrakingUpgradeLevel() {
        DataController.instance.increaseBrakingSpeedUpgradeLevel(model);
    }

    /// <summary>
    /// Routes to DataController's strafe-speed method, while handlingUpgradeLevel reads through
    /// getHandlingUpgradeLevelForCar.
    /// </summary>
    public void increaseHandlingUpgradeLevel() {
        DataController.instance.increaseStrafeSpeedUpgradeLevel(model);
    }

    public void increaseMaxSpeedUpgradeLevel() {
        DataController.instance.increaseMaxSpeedUpgradeLevel(model);
    }

    public int accelerationUpgradeLevel {
        get {
            return DataController.instance.getAccelerationUpgradeLevelForCar(model);
        }
    }

    public int brakingUpgradeLevel {
        get {
            return DataController.instance.getBrakingUpgradeLevelForCar(model);
        }
    }

    public int handlingUpgradeLevel {
        get {
            return DataController.instance.getHandlingUpgradeLevelForCar(model);
        }
    }
	
	public bool isPurchased {
		get {
			// A car with price 0 counts as purchased whatever the stored flag says, and the setter
			// still writes the flag for it.
			return price == 0 || DataController.instance.isCarPurchased(model);
		}
		set {
			DataController.instance.setCarPurchased(model, value);
		}
	}

    public CarColor lastSelectedColor {
        get {
            int lastSelectedColor = DataController.instance.getLastSelectedColorForCar(model);
            // The stored number is used as a position in availableColors, while the setter stores
            // value.index, so a read returns the saved item only when each item's index equals its
            // position; a number outside the array throws IndexOutOfRangeException. Decals and
            // tires below work the same way.
            return availableColors[lastSelectedColor];
        }
        set {
            DataController.instance.setLastSelectedColorForCar(model, value.index);
        }
    }

    public CarDecal lastSelectedDecal {
        get {
            int lastSelectedDecal = DataController.instance.getLastSelectedDecalForCar(model);
            return availableDecals[lastSelectedDecal];
        }
        set {
            DataController.instance.setLastSelectedDecalForCar(model, value.index);
        }
    }

    public CarTire lastSelectedTire {
        get {
            int lastSelectedTire = DataController.instance.getLastSelectedTiresForCar(model);
            return availableTires[lastSelectedTire];
        }
        set {
            DataController.instance.setLastSelectedTiresForCar(model, value.index);
        }
    }

    public CarTire lowPolyTires {
        get {
            // Builds a new tire on every read with only folder set to "lowpoly"; it is not taken
            // from availableTires and is never saved.
            CarTire tire = new CarTire();
            tire.folder = "lowpoly";
            return tire;
        }
    }

    public int maxSpeedUpgradeLevel {
        get {
            return DataController.instance.getMaxSpeedUpgradeLevelForCar(model);
        }
    }

    public int upgradeAccelerationPrice {
        get {		
            // A tenth of the price plus a twentieth per level, floored to a multiple of 100, with
            // integer division along the way. Example: price 15500 at level 1 gives 1550 + 775 =
            // 2325, which becomes 2300.
            return Mathf.FloorToInt((price / 10 + accelerationUpgradeLevel * price / 20) / 100f) * 100;
        }
    }

    public int upgradeBrakingPrice {
        get {		
            return Mathf.FloorToInt((price / 10 + brakingUpgradeLevel * price / 20) / 100f) * 100;
        }
    }

    public float upgradedAcceleration {
        get {
            // Each level adds a fixed step: 3 for acceleration, 7.5 for braking and handling, 7.8
            // for max speed. Example: acceleration 20 at level 2 reads 26.
            return acceleration + accelerationUpgradeLevel * 100f * 0.03f;
        }
    }

    public float upgradedBraking {
        get {
            return braking + brakingUpgradeLevel * 250f * 0.03f;
        }
    }

    public float upgradedHandling {
        get {
            return handling + handlingUpgradeLevel * 250f * 0.03f;
        }
    }

    public float upgradedMaxSpeed {
        get {
            return maxSpeed + maxSpeedUpgradeLevel * 260f * 0.03f;
        }
    }

    public int upgradeHandlingPrice {
        get {		
            return Mathf.FloorToInt((price / 10 + handlingUpgradeLevel * price / 20) / 100f) * 100;
        }
    }

    public int upgradeMaxSpeedPrice {
        get {		
            return Mathf.FloorToInt((price / 10 + maxSpeedUpgradeLevel * price / 20) / 100f) * 100;
        }
    }

    #endregion
}
