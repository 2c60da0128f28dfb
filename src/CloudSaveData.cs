/*
 * Snapshots the player's progress into a plain object and writes it back. create reads coins,
 * tickets, volumes, offer flags and the selected car from DataController, unlocked level ids from
 * LevelMenuController and per-car state from ApplicationController's cars. reload wipes
 * DataController with clearAll and then replays each saved value through the same setters the game
 * uses. Cosmetic items go both ways as index numbers into each car's available arrays, so both
 * sides depend on those arrays keeping the same contents and order.
 */
using System.Collections.Generic;

public class CloudSaveData
{
    public int coins;
    public int tickets;

    public int lastSelectedCarIndex;
    public int lastSelectedColor;
    public int lastSelectedTire;
    public int lastSelectedDecal;
    
    public bool offerFacebookCompleted;
    public bool offerGooglePlusCompleted;
    public bool offerRateCompleted;
    public string offerGamesCompleted;

    public float musicVolume;
    public float sfxVolume;

    public List<string> unlockedLevels;

    public List<CloudCarData> cars;

    public static CloudSaveData create() {
        var result = new CloudSaveData();
        result.coins = DataController.instance.coins;
        result.tickets = DataController.instance.tickets;

        result.musicVolume = DataController.instance.musicVolume;
        result.sfxVolume = DataController.instance.sfxVolume;
        
        result.lastSelectedCarIndex = DataController.instance.lastSelectedCarIndex;

        result.offerFacebookCompleted = DataController.instance.offerFacebookCompleted;
        result.offerGooglePlusCompleted = DataController.instance.offerGooglePlusCompleted;
        result.offerRateCompleted = DataController.instance.offerRateCompleted;
        result.offerGamesCompleted = DataController.instance.offerGamesCompleted;

        // Only unlocked levels are kept, by id; a level missing from the list was locked when
        // saved.
        result.unlockedLevels = new List<string>();
        foreach (var item in LevelMenuController.instance.levels) {
            if (item.isUnlocked) {
                result.unlockedLevels.Add(item.id);
            }
        }

        result.cars = new List<CloudCarData>();
        foreach (var car in ApplicationController.instance.cars) {
            var newCar = new CloudCarData();
            newCar.model = car.model;
            newCar.isPurchased = car.isPurchased;
            // These go through CarData's getters, which index the car's arrays, so a stored
            // selection outside its array throws here.
            newCar.lastSelectedTire = car.lastSelectedTire.index;
            newCar.lastSelectedDecal = car.lastSelectedDecal.index;
            newCar.lastSelectedColor = car.lastSelectedColor.index;
            newCar.maxSpeedUpgradeLevel = car.maxSpeedUpgradeLevel;
            newCar.brakingUpgradeLevel = car.brakingUpgradeLevel;
            newCar.accelerationUpgradeLevel = car.accelerationUpgradeLevel;
            newCar.handlingUpgradeLevel = car.handlingUpgradeLevel;

            // Saves item.index for each available item that DataController reports as purchased
            // for this model.
            newCar.unlockedColors = new List<int>();
            foreach (var item in car.availableColors) {
                if (DataController.instance.isGarageItemPurchased(newCar.model, item)) {
                    newCar.unlockedColors.Add(item.index);
                }
            }

            newCar.unlockedDecals = new List<int>();
            foreach (var item in car.availableDecals) {
                if (DataController.instance.isGarageItemPurchased(newCar.model, item)) {
                    newCar.unlockedDecals.Add(item.index);
                }
            }
            
            newCar.unlockedTires = new List<int>();
            foreach (var item in car.availableTires) {
                if (DataController.instance.isGarageItemPurchased(newCar.model, item)) {
                    newCar.unlockedTires.Add(item.index);
                }
            }
            result.cars.Add(newCar);
        }

        return result;
    }

    public string description() {
        var purchasedCars = 0;
        foreach (var car in cars) {
            if (car.isPurchased) {
                purchasedCars++;
            }
        }
        return "clouddescription";
    }

    public void reload() {
        // Clearing first means the replay only adds the saved values on top of what clearAll
        // leaves behind.
        DataController.instance.clearAll();

        DataController.instance.coins = coins;
        DataController.instance.tickets =  tickets;

        DataController.instance.musicVolume = musicVolume;
        DataController.instance.sfxVolume = sfxVolume;

        DataController.instance.lastSelectedCarIndex =  lastSelectedCarIndex;

        DataController.instance.offerFacebookCompleted = offerFacebookCompleted;
        DataController.instance.offerGooglePlusCompleted = offerGooglePlusCompleted;
        DataController.instance.offerRateCompleted = offerRateCompleted;
        DataController.instance.offerGamesCompleted =  offerGamesCompleted;

        foreach (var item in unlockedLevels) {
            DataController.instance.unlockLevel(item);
        }
        
        foreach (var car in cars) {
            // Cars are matched by model string, not by list position.
            var carData = ApplicationController.getCarWithModel(car.model);
            // Goes through CarData.isPurchased, which writes the flag even for a car with price 0.
            carData.isPurchased = car.isPurchased;
            DataController.instance.setLastSelectedColorForCar(carData.model, car.lastSelectedColor);
            DataController.instance.setLastSelectedTiresForCar(carData.model, car.lastSelectedTire);
            DataController.instance.setLastSelectedDecalForCar(carData.model, car.lastSelectedDecal);

            // Levels come back by repeated increases: a saved acceleration level of 3 calls
            // increaseAccelerationUpgradeLevel three times, which yields 3 only if the level after
            // clearAll is 0.
            for (int i = 0; i < car.accelerationUpgradeLevel; i++) {
                carData.increaseAccelerationUpgradeLevel();
            }
            for (int i = 0; i < car.maxSpeedUpgradeLevel; i++) {
                carData.increaseMaxSpeedUpgradeLevel();
            }
            for (int i = 0; i < car.brakingUpgradeLevel; i++) {
                carData.increaseBrakingUpgradeLevel();
            }
            for (int i = 0; i < car.handlingUpgradeLevel; i++) {
                carData.increaseHandlingUpgradeLevel();
            }

            // Saved ids are used as positions in availableColors, availableDecals and
            // availableTires, while create stored item.index, so each item's index must equal its
            // position; an id beyond the array throws.
            foreach (var id in car.unlockedColors) {
                DataController.instance.setGarageItemPurchased(carData.model, carData.availableColors[id]);
            }
            foreach (var id in car.unlockedDecals) {
                DataController.instance.setGarageItemPurchased(carData.model, carData.availableDecals[id]);
            }
            foreach (var id in car.unlockedTires) {
                DataController.instance.setGarageItemPurchased(carData.model, carData.availableTires[id]);
            }
        }
    }
}
