/*
 * Building shop logic over the list of building entries kept on one PlayerData object. Queries
 * filter that list by status and by the player's highest level. CanPurchase combines the
 * dependency, unlock and cost checks that PurchaseBuilding relies on before spending coins.
 * Purchases are persisted by saving through the player manager reached via Databases.instance, and
 * loadDefaults seeds the list with a fixed catalogue.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class NewBuildings {

	/// <summary>
	/// Entries live in playerData.Purchases, so every query and change acts on the player's own
	/// list.
	/// </summary>
	private PlayerData playerData;

	public NewBuildings(PlayerData player)
	{
		Debug.Log("Passed playerData for "+player.Name);
		playerData = player;
	}

	public List<buildingData> GetPurchased()
	{
		return playerData.Purchases.Where(building => building.status == buildingData.Status.kePurchased).ToList();
	}
	
	public List<buildingData> GetUnlocked()
	{
		// Not yet purchased and with unlockLevel at or below the player's highest level, whatever
		// the stored status says.
		return playerData.Purchases.Where(building => building.status != buildingData.Status.kePurchased && IsUnlocked(building)).ToList();
	}

	public buildingData GetBuilding(string name)
	{
		// Returns the first entry with this name, or null if there is none.
		return playerData.Purchases.Where(building => building.name == name).FirstOrDefault();
	}
	
	public bool PurchaseBuilding(buildingData cBuilding) {
		if(cBuilding == null)
		{
			return false;
		}
		// Coins are spent before the status changes and before the save, so the saved data holds
		// both; the event fires last, after saving.
		if(cBuilding!=null && CanPurchase(cBuilding))
		{
			playerData.UseCoins (cBuilding.price);
			cBuilding.status = buildingData.Status.kePurchased;
			saveData();
			EventManager.OnBuildingPurchased(cBuilding);
			return true;
		}
		return false;

	}
	
	public bool IsPurchased(buildingData building) {
		if(building == null)
		{
			return false;
		}
		return (building.status == buildingData.Status.kePurchased);
	}
	
	public bool IsUnlocked(buildingData building) {
		if(building == null)
		{
			return false;
		}
		if(building.unlockLevel  > playerData.GetHighestLevel())
		{
			return false;
		}
		return true;
	}
	
	public bool CanAfford(buildingData building) {
		if(building == null)
		{
			return false;
		}
		if(building.price > playerData.GetCoins()) 
		{
			return false;
		}
		return true;
	}
	
	public bool HasDependencies(buildingData building) {
		if(building == null)
		{
			return false;
		}
		// Names that match no entry are skipped, so an unknown requirement counts as met, and an
		// empty array passes.
		foreach(string requirement in building.requires)
		{
			buildingData cBuilding = GetBuilding(requirement);
			if(cBuilding != null){
				if(cBuilding.status != buildingData.Status.kePurchased)
				{
					return false;
				}
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// E.g. cannons1 needs ship1 purchased, a highest level of at least 2 and at least 200 coins.
	/// </summary>
	public bool CanPurchase(buildingData building) {
		if(building == null)
		{
			return false;
		}
		if(!HasDependencies(building))
		{
			return false;
		}
		// Dependencies are enforced even when the cheat flag is set; only the unlock level and the
		// price are waived.
		if(DataCapture.enable_cheat)
		{
			return true;
		}
		if(!IsUnlocked(building))
		{
			return false;
		}
		if(!CanAfford(building)) 
		{
			return false;
		}
		return true;
	}
	
	public buildingData AddBuilding(string _name, string _powerupImage, int _price, int _unlockLevel, string[] _requires)
	{
		buildingData building = new buildingData{
			name = _name,
			powerupImage = _powerupImage,
			price = _price,
			unlockLevel = _unlockLevel,
			requires = _requires
		};
		// Purchases must already be non-null; new entries start with status keLocked, the enum's
		// first value.
		playerData.Purchases.Add(building);
		return building;
	}

	private string playerBuildingsKey {get { 
			return playerData.Name+"_buildings";
		}
	}

	public void Load()
	{
		// Seeds defaults only when there is no list or it is empty; an existing list is kept as it
		// is.
		if(playerData.Purchases == null || (playerData.Purchases != null && playerData.Purchases.Count == 0))
		{
			loadDefaults();
		}
	}

	private void saveData()
	{
		// Saves the whole player manager state, not only the buildings.
		Databases.instance.playerManager.Save(false);
	}
	
	public void loadDefaults()
	{
		// Replaces the list outright, so any purchased statuses on it are lost.
		playerData.Purchases = new List<buildingData>();
		AddBuilding ("smithy1", "cutlass", 1000, 12, new string[]{});
		AddBuilding ("smithy2", "cutlass", 4000, 24, new string[]{"smithy1"});
		AddBuilding ("smithy3", "cutlass", 6000, 36, new string[]{"smithy2"});
		AddBuilding ("alchemist1", "cutlass", 500, 6, new string[]{});
		AddBuilding ("alchemist2", "cutlass", 3000, 18, new string[]{"alchemist1"});
		AddBuilding ("alchemist3", "cutlass", 4000, 20, new string[]{"alchemist2"});
		
		AddBuilding ("gunpowderstore1", "cutlass", 750, 7, new string[]{});
		AddBuilding ("gunpowderstore2", "cutlass", 3000, 21, new string[]{"gunpowderstore1"});
		AddBuilding ("gunpowderstore3", "cutlass", 5000, 30, new string[]{"gunpowderstore2"});
		AddBuilding ("hardwarestore1", "cutlass", 1000, 9, new string[]{});
		AddBuilding ("hardwarestore2", "cutlass", 4000, 35, new string[]{"hardwarestore1"});
		AddBuilding ("hardwarestore3", "cutlass", 6000, 40, new string[]{"hardwarestore2"});
		AddBuilding ("jewellers1", "cutlass", 1000, 20, new string[]{});
		AddBuilding ("jewellers2", "cutlass", 3000, 32, new string[]{"jewellers1"});
		AddBuilding ("jewellers3", "cutlass", 5000, 60, new string[]{"jewellers2"});
		
		// Cannon, ship and mast entries reference each other; e.g. ship2 needs ship1, cannons1 and
		// mast1 all purchased.
		AddBuilding ("cannons1", "cutlass", 200, 2, new string[]{"ship1"});
		AddBuilding ("cannons2", "cutlass", 300, 37, new string[]{"ship2"});
		AddBuilding ("cannons3", "cutlass", 500, 56, new string[]{"ship3"});
		AddBuilding("ship1", "cutlass", 0, 1, new string[]{});
		
		AddBuilding ("ship2", "cutlass", 500, 30, new string[]{"ship1","cannons1","mast1"});
		AddBuilding ("ship3", "cutlass", 600, 45, new string[]{"ship2","cannons2","mast2"});
		AddBuilding ("mast1", "cutlass", 100, 9, new string[]{"ship1"});
		AddBuilding ("mast2", "cutlass", 200, 31, new string[]{"ship2"});
		AddBuilding ("mast3", "cutlass", 300, 51, new string[]{"ship3"});
		
		AddBuilding("shipyard1", "cutlass", 3000, 15, new string[]{});
		AddBuilding("shipyard2", "cutlass", 4000, 29, new string[]{"shipyard1"});
		AddBuilding("shipyard3", "cutlass", 5000, 49, new string[]{"shipyard2"});
		AddBuilding("witchdoctorhut1", "cutlass", 6000, 23, new string[]{});
		AddBuilding("witchdoctorhut2", "cutlass", 7000, 30, new string[]{"witchdoctorhut1"});
		AddBuilding("witchdoctorhut3", "cutlass", 8000, 38, new string[]{"witchdoctorhut2"});
		
		AddBuilding ("gunsmith1", "cutlass", 1000, 11, new string[]{});
		AddBuilding ("gunsmith2", "cutlass", 3000, 31, new string[]{"gunsmith1"});

		AddBuilding ("goldmine1", "cutlass", 1000, 53, new string[]{});
		AddBuilding ("goldmine2", "cutlass", 5000, 68, new string[]{"goldmine1"});

	}
}
