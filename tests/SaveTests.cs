/*
 * Checks that a cloud save snapshot can restore progress. The test seeds stored values and sets
 * one car's purchase, color, tire, upgrade and decal state, then serializes the CloudSaveData
 * built from them. It then changes coins, levels, upgrades and purchases, and expects reload to
 * bring back the serialized form.
 */
using Newtonsoft.Json;
using Xunit;
using static Menu;

public class SaveTests
{
	[Fact]
	public void CloudSaveReloadRestoresTheProgress()
	{
		start(data => {
			data.coins = 4200;
			data.tickets = 3;
			data.musicVolume = 0;
			data.lastSelectedCarIndex = 2;
			data.offerRateCompleted = true;
			data.offerGamesCompleted = "racer";
			data.unlockLevel("desert");
		});
		var pickup = ApplicationController.getCarWithModel("PICKUP");
		pickup.isPurchased = true;
		pickup.lastSelectedColor = pickup.availableColors[2];
		pickup.lastSelectedTire = pickup.availableTires[1];
		pickup.increaseMaxSpeedUpgradeLevel();
		pickup.increaseMaxSpeedUpgradeLevel();
		pickup.increaseHandlingUpgradeLevel();
		DataController.instance.setGarageItemPurchased("PICKUP", pickup.availableDecals[1]);
		var cloud = CloudSaveData.create();
		var saved = JsonConvert.SerializeObject(cloud);
		Assert.Equal(new[] { "desert" }, cloud.unlockedLevels);
		// The decal taken from availableDecals index 1 is expected to show up as index 1 under
		// cars[2].
		Assert.Equal(new[] { 1 }, cloud.cars[2].unlockedDecals);

		DataController.instance.coins = 1;
		DataController.instance.unlockLevel("snow");
		pickup.increaseMaxSpeedUpgradeLevel();
		pickup.isPurchased = false;
		DataController.instance.setGarageItemPurchased("COUPE", pickup.availableColors[1]);
		// reload is called on the earlier snapshot, and the JSON of a fresh create() is then
		// compared with the saved string, so every changed value must have come back.
		cloud.reload();
		Assert.Equal(saved, JsonConvert.SerializeObject(CloudSaveData.create()));
		// Two speed upgrades were saved, so the third one made after the snapshot must be undone.
		Assert.Equal(2, pickup.maxSpeedUpgradeLevel);
	}
}
