/*
 * One shop building entry, serialized with Json.NET; the label and image properties are derived
 * from name and left out of the JSON.
 */
using UnityEngine;
using Newtonsoft.Json;

public class buildingData {
	
	public enum Status {keLocked, keUnlocked, kePurchased};
	public Status status;
	public string name;
	public string description;
	public int price;
	public int unlockLevel;
	public string powerupImage;
	/// <summary>
	/// Defaults to an empty array so the dependency checks can iterate it.
	/// </summary>
	public string[] requires = new string[0];

	[JsonIgnore]
	public string buildingImage{
		get { return name; }
	}
	[JsonIgnore]
	public string titleLabel {get { 
			return "Buildings/building_"+name;
		}
	}
	[JsonIgnore]
	public string descLabel {get { 
			return "Buildings/building_"+name+"_desc";
		}
	}

}
