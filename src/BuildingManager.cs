/*
 * Relays hover events down the hierarchy. ObjectHovered broadcasts glow messages, carrying the
 * building name, to every component under this object. StartHoverOver and EndHoverOver forward
 * building data to each child BuildingController.
 */
using UnityEngine;

public class BuildingManager : MonoBehaviour {

	private BuildingController[] listOfBuildings;

	public void ObjectHovered(string buildingName, bool isOver) {
		if(isOver) {
			// DontRequireReceiver lets the broadcast go out without an error when no component has
			// a matching method.
			BroadcastMessage("GlowUpgrade", buildingName, SendMessageOptions.DontRequireReceiver);
		} else {
			BroadcastMessage("GlowUpgradeStop", buildingName, SendMessageOptions.DontRequireReceiver);
		}
	}

	internal void StartHoverOver(buildingData cBuilding)
	{
		// Child controllers are gathered again on every call, so controllers added later are
		// included.
		var controllers = GetComponentsInChildren<BuildingController>();
		foreach (var controller in controllers)
		{
			controller.StartHoverOver(cBuilding);
		}
	}
	
	internal void EndHoverOver(buildingData cBuilding)
	{
		var controllers = GetComponentsInChildren<BuildingController>();
		foreach (var controller in controllers)
		{
			controller.EndHoverOver(cBuilding);
		}
	}

	// Use this for initialization
	void Start () {
		listOfBuildings = GetComponentsInChildren<BuildingController>();
	}
}
