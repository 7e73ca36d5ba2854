/*
 * Passes a purchased building to each registered handler in list order; a handler returning true
 * stops the rest from being called.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EventManager : MonoBehaviour
{
    public static List<Func<buildingData, bool>> OnBuildingPurchased_delegates = new List<Func<buildingData, bool>>();

    public static void OnBuildingPurchased(buildingData building)
    {
		foreach (var handler in OnBuildingPurchased_delegates) {
			if (handler.Invoke (building))
				break;
		}
    }
}
