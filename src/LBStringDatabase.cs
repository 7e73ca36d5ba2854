/*
 * Looks up display strings for buildings by ID from a JSON resource that is read into a static
 * dictionary on first use. Each getter calls LoadBuildings first, then returns the matching field
 * or a "Missing: " text naming the ID.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;

public class LBStringDatabase
{
    [System.Serializable]
    public class BuildingStringInfo
    {
        public string name;
        public string titleLabel;
        public string descLabel;
    }

    /// <summary>
    /// Null until the first lookup, then kept for the program's life, so the resource is read only
    /// once.
    /// </summary>
    static Dictionary<string, BuildingStringInfo> buildingStrings = null;
    
    static void LoadBuildings()
    {
        if(buildingStrings != null)
            return;

        TextAsset targetFile = Resources.Load("BuildingText") as TextAsset;
        buildingStrings = JsonConvert.DeserializeObject <Dictionary<string,BuildingStringInfo>>(targetFile.text);
    }

    static public string GetBuildingName(string buildingID)
    {
        LoadBuildings();
        if(buildingStrings.ContainsKey(buildingID))
            return buildingStrings[buildingID].name;
       
        // An unknown ID gives visible placeholder text instead of throwing, e.g. "Missing: "
        // followed by the ID.
        return "Missing: "+buildingID;
    }
    static public string GetBuildingTitle(string buildingID)
    {
        LoadBuildings();
        if(buildingStrings.ContainsKey(buildingID))
            return buildingStrings[buildingID].titleLabel;
       
        return "Missing: "+buildingID;
    }
    static public string GetBuildingDesc(string buildingID)
    {
        LoadBuildings();
        if(buildingStrings.ContainsKey(buildingID))
            return buildingStrings[buildingID].descLabel;
              
        return "Missing: "+buildingID;
    }
}
