/*
 * Exports editor levels to plain-text files. ExportAllLevels loads each prefab of the loader's
 * Levels list into the editor and exports it. ExportCurrentLevel reads the level's Grid, Gem and
 * Overlay children and turns each child's position into a grid cell and its prefab name or gem ID
 * into a code. It tracks the bounding box of the occupied cells and writes header lines, then one
 * number matrix per layer cropped to that box. It needs scene objects named Editor, LevelRoot and
 * LevelLoader.
 */
using UnityEngine;
using System.IO;

public class HGE_LevelExport : MonoBehaviour
{

    public void ExportAllLevels()
    {
		M3EditorScript myEditor = GameObject.Find( "Editor" ).GetComponent<M3EditorScript>();
		GameLevelLoader myLevelLoader = GameObject.Find( "LevelLoader" ).GetComponent<GameLevelLoader>();
		// Files are named level_1, level_2 and so on in Levels order, and each prefab is loaded
		// into the editor first so that LevelRoot holds it when it is exported.
		int level_counter = 1;
		foreach( GameObject levelPrefab in myLevelLoader.Levels )
		{
			myEditor.LoadLevelFromPrefab( levelPrefab );
			ExportCurrentLevel( levelPrefab.name, "level_"+level_counter );
			level_counter++;
		}
    }

    public void ExportCurrentLevel( string lvlname = "", string _saveAsName = "" )
	{
		M3EditorScript myEditor = GameObject.Find( "Editor" ).GetComponent<M3EditorScript>();
        GameObject levelRoot = GameObject.Find( "LevelRoot" );
		Transform tlvl;
		// With no name, the first child of LevelRoot is exported; otherwise the child named after
		// the prefab plus (Clone), which is how Unity names instantiated copies.
		if( lvlname == string.Empty )
			tlvl = levelRoot.transform.GetChild( 0 );
		else
        	tlvl = levelRoot.transform.FindChild( lvlname+"(Clone)" );
		// With no save name, the file takes the level object's name, including any (Clone) suffix.
		string saveAsName = _saveAsName == string.Empty ? tlvl.name : _saveAsName;

		M3GameLevel levelInfo = tlvl.gameObject.GetComponent<M3GameLevel>();
		Match3.GemGenerator gemHolder = tlvl.gameObject.GetComponent<Match3.GemGenerator>();
		GameObject gemContainer = tlvl.Find( "Gem" ).gameObject;
		GameObject gridContainer = tlvl.Find( "Grid" ).gameObject;
		GameObject overlayContainer = tlvl.Find( "Overlay" ).gameObject;

        // Written unchanged as the levelPos header in world units.
        Vector3 levelPos = tlvl.position;

        // The bounds start inverted so the first object sets them; with no objects at all, the
        // size written is -99 by -99.
        int minXIdx = 100, minYIdx = 100;
        int maxXIdx = 0, maxYIdx = 0;

		// Indexed [x, y], so every cell must lie in 0..99; cells no object touches stay 0 in every
		// layer, which in the gem layer differs from the -3 none code.
		int[,] levelGrid = new int[100,100];
		int[,] levelGems = new int[100,100];
		int[,] levelOverlay = new int[100,100];

        // Base Tiles
		foreach (Transform gridChild in gridContainer.transform) 
		{
            // Cells come from the editor's worldToGrid, so they are relative to the editor's
            // current level root.
            Vector2 gridPos = myEditor.worldToGrid( gridChild.position );
            minXIdx = System.Math.Min( (int)gridPos.x, minXIdx );
            maxXIdx = System.Math.Max( (int)gridPos.x, maxXIdx );
            minYIdx = System.Math.Min( (int)gridPos.y, minYIdx );
            maxYIdx = System.Math.Max( (int)gridPos.y, maxYIdx );
            

            // Tiles are recognised by their instance name; any other name exports as none (0).
            grid_types gt = grid_types.none;		

            // Normal
            if (gridChild.name == "BoardEmptyTile(Clone)")
                gt = grid_types.normal;
            //Sand1
            else if (gridChild.name == "BoardPainted1(Clone)")
                gt = grid_types.sand1;
            //Sand2
			else if (gridChild.name == "BoardPainted2(Clone)")
                gt = grid_types.sand2;
			

			// A later tile in the same cell overwrites an earlier one.
			levelGrid[(int)gridPos.x, (int)gridPos.y] = (int)gt;
		}
        // Gems
		foreach (Transform gemChild in gemContainer.transform) 
		{
            Vector2 gridPos = myEditor.worldToGrid( gemChild.position );
            minXIdx = System.Math.Min( (int)gridPos.x, minXIdx );
            maxXIdx = System.Math.Max( (int)gridPos.x, maxXIdx );
            minYIdx = System.Math.Min( (int)gridPos.y, minYIdx );
            // The spawners stand one row above the board, so this layer counts a row lower.
            maxYIdx = System.Math.Max( (int)gridPos.y-1, maxYIdx );

			// GemNormal exports as -2, spawners and unknown objects as -3, and any other object
			// carrying M3Gem as its GemID.
			int gemType = (int)gem_types.none;
            
            if (gemChild.name == "GemNormal(Clone)")
            {
                gemType = (int)gem_types.normal;
            } 
            else if (gemChild.name == "GemSpawner(Clone)") 
            {
                // Spawners are exported as empty cells
            } 
            else 
            {
                M3Gem gem = gemChild.gameObject.GetComponent<M3Gem>();
                if (gem!=null) {
                    gemType = gem.GemID;
                }
            }

			levelGems[(int)gridPos.x, (int)gridPos.y] = gemType;
		}
        
        // Overlay
		foreach (Transform overlayChild in overlayContainer.transform) 
		{
            Vector2 gridPos = myEditor.worldToGrid( overlayChild.position );
            minXIdx = System.Math.Min( (int)gridPos.x, minXIdx );
            maxXIdx = System.Math.Max( (int)gridPos.x, maxXIdx );
            minYIdx = System.Math.Min( (int)gridPos.y, minYIdx );
            maxYIdx = System.Math.Max( (int)gridPos.y, maxYIdx );

            // Overlays are matched by instance name the same way; anything else exports as 0.
            overlay_types ot = overlay_types.none;

            //Crate1
            if (overlayChild.name == "OverlayCrate1(Clone)")
                ot = overlay_types.wood1;
            //Crate2
            else if (overlayChild.name == "OverlayCrate2(Clone)")
                ot = overlay_types.wood2;
            //Lock
            else if (overlayChild.name == "OverlayLock(Clone)")
                ot = overlay_types._lock; 

			levelOverlay[(int)gridPos.x, (int)gridPos.y] = (int)ot;
		}

        // Export
		string filePath = Application.persistentDataPath+"/"+saveAsName+".txt";
		// An earlier export with the same name is replaced.
		if (File.Exists(filePath)) {
			File.Delete (filePath);
		}

		// Header lines come first: gridSize width height (x cells 2 to 9 give width 8), levelPos x
		// y, levelTime, and then the goals.
		StreamWriter sw = File.CreateText(filePath);

        // grid size:
        sw.WriteLine( "gridSize {0} {1}",
             (maxXIdx-minXIdx+1).ToString(), (maxYIdx-minYIdx+1).ToString() );

        // level position
        sw.WriteLine( "levelPos {0} {1}", 
             levelPos.x.ToString(), levelPos.y.ToString() );

        // level time
        sw.WriteLine( "levelTime {0}", levelInfo.LevelTime );

        // goals
        if (levelInfo.Goals.Length > 0)
        {
            // Writes goals N, then a 'gemID count' line for each Collect goal.
            sw.WriteLine( "goals {0}", levelInfo.Goals.Length );
            foreach(M3GameLevel.GoalData goalDat in levelInfo.Goals)
            {
                if (goalDat.Type == M3GameLevel.GoalData.GoalType.Collect)
                {
                    sw.WriteLine("{0} {1}", goalDat.Target.GemID, goalDat.Count );
                }
            }
        }

        // available gems
        sw.WriteLine(string.Empty);
		// availableGems, the prefab count and then the gem IDs, all on one line.
		sw.Write( "availableGems {0}", gemHolder.m_GemPrefabs.Length );
		foreach (GameObject gp in gemHolder.m_GemPrefabs) 
		{
			if(gp.GetComponent<M3Gem>().GemID != 100) // Doesn't spawn natrually
                sw.Write( " {0}", gp.GetComponent<M3Gem>().GemID );
		}
        sw.WriteLine(string.Empty);
        sw.WriteLine(string.Empty);

        // Layout:
        // Grid:
        sw.WriteLine("grid");
        // Rows run from the highest y down, so the top of the board comes first; each row lists
        // columns minXIdx to maxXIdx, each value followed by a space, and the gems and overlay
        // blocks below use the same layout.
        for (int r = maxYIdx; r >= minYIdx; r--)
		{
            string rowStr = string.Empty;
            for (int c = minXIdx; c <= maxXIdx; c++)
				rowStr += levelGrid[c,r].ToString() + " ";

            sw.WriteLine( rowStr );
        }
        sw.WriteLine(string.Empty);
        // Gems:
        sw.WriteLine("gems");
        for (int r = maxYIdx; r >= minYIdx; r--)
        {
            string rowStr = string.Empty;
            for (int c = minXIdx; c <= maxXIdx; c++)
                rowStr += levelGems[c, r].ToString() + " ";

            sw.WriteLine(rowStr);
        }
        sw.WriteLine(string.Empty);
        // Overlay:
        sw.WriteLine("overlay");
        for (int r = maxYIdx; r >= minYIdx; r--)
        {
            string rowStr = string.Empty;
            for (int c = minXIdx; c <= maxXIdx; c++)
                rowStr += levelOverlay[c, r].ToString() + " ";

            sw.WriteLine(rowStr);
        }

		sw.Close();

	}
    
    /// <summary>
    /// Gem-layer codes for cells that hold no specific gem ID.
    /// </summary>
    enum gem_types
    {
        none = -3,
        normal = -2,
        spown = -1,
    }

    /// <summary>
    /// Grid-layer codes; 0 also marks cells with no tile.
    /// </summary>
    enum grid_types
    {
        none = 0,
        normal = 1,
        sand1 = 2,
        sand2 = 3
    }

    /// <summary>
    /// Overlay-layer codes; 0 also marks cells with no overlay.
    /// </summary>
    enum overlay_types
    {
        none = 0,
        wood1 = 1,
        wood2 = 2,
        _lock = 3
    }

}
