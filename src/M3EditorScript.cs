/*
 * A level editor that paints brush prefabs onto three layers of a level under LevelRoot and can
 * play a copy of that level. CreateLevelData makes sure a level exists, finds or creates one child
 * per Layers name, and records each existing child in gameGrid by its cell. While painting, Update
 * turns the mouse position into a cell through worldToGrid: the left button places a brush copy
 * and the right button erases. StartPlay clones the level, hides the original and runs the clone
 * through the level controller, and StopReset brings the original back. Loading or creating a
 * level is refused while playing.
 */
using UnityEngine;

public class M3EditorScript : MonoBehaviour {

	#region SerializedVariables
	//Serializable
	
	public LevelController m_LevelController;

	/// <summary>
	/// The level being edited, a child of the LevelRoot object; worldToGrid and every layer lookup
	/// work relative to it.
	/// </summary>
	Transform m_LevelRoot;	

	public GameObject EditorUIRootPlayMode;
	public GameObject EditorUIRootEditMode;

	public tk2dUIScrollbar m_Scrollbar;

	/// <summary>
	/// The clone being played; it is non-null only between StartPlay and StopReset.
	/// </summary>
	Transform m_TestLevel;

	/// <summary>
	/// One root per Layers value, in enum order; painted objects are parented here.
	/// </summary>
	Transform[] m_LayerRoots;
	
	public Vector2 m_GridPixelSize;

	/// <summary>
	/// Cell size in level-local units: the pixel size divided by 100, so 64 pixels give 0.64.
	/// </summary>
	Vector2 m_GridSize;

	public tk2dCamera m_MyCam;
	public tk2dTextMesh[] goalLabels;
	public tk2dTextMesh sandCtr;

	bool m_DrawGrid;

	/// <summary>
	/// Stored on the sibling M3EditorBrush component, which must be on this object.
	/// </summary>
	public GameObject m_CurrentBrush
	{
		get{ return GetComponent<M3EditorBrush>().m_Brush; }
		set{ GetComponent<M3EditorBrush>().m_Brush = value; }
	}

	public GameObject prefabNewLevel;
	#endregion 

    #region LevelData
    /// <summary>
    /// Registers the current level's objects by layer and cell, and creates a level from
    /// prefabNewLevel when LevelRoot is empty.
    /// </summary>
    void CreateLevelData()
	{
        // Find level root
		if (m_LevelRoot == null)
		{
			Transform levelRoot = GameObject.Find("LevelRoot").transform;
            // When a loader has just set m_LevelRoot through doChangeLevel, this lookup is
            // skipped.
            Transform firstClone = (levelRoot.childCount > 0) ?  levelRoot.GetChild(0) : null;
            if (firstClone == null)
                doChangeLevel(prefabNewLevel, false);
            else
                m_LevelRoot = firstClone;
		}

		// Create Empty grid
		gameGrid = new GameObject[3, 100, 100];
		
		// Apply the level grid to the grid
		m_GridSize = new Vector2( m_GridPixelSize.x / 100f, m_GridPixelSize.y / 100f );

		// Load the level data from the root
		string[] layers = System.Enum.GetNames( typeof(Layers) );
		// Layers enum names double as the child names, so the enum order sets each layer's index.
		m_LayerRoots = new Transform[layers.Length];
		for (int i = 0; i < layers.Length; i++) 
		{

			Transform lr = m_LevelRoot.transform.FindChild( layers[i] );
			GameObject go = lr != null ? lr.gameObject : new GameObject( layers[i] );
			m_LayerRoots[i] = go.transform;
			go.transform.parent = m_LevelRoot;
			go.transform.localPosition = Vector3.zero;

			foreach (Transform child in go.transform) 
			{
				Vector3 p = worldToGrid( child.position );
				// Children whose cell would be negative are left out of gameGrid; two children in
				// one cell leave only the later one, because SetObject destroys the earlier one.
				if( p.x >= 0 && p.y >= 0 )
				{
				SetObject( (Layers)i, child.gameObject, (int)p.x, (int)p.y );
				}
			}
		}
	}
    #endregion

	// Use this for initialization
	void Start () {
		// Frame rate is capped at 60, and the scrollbar at 1 keeps ScrolChanged's time scale
		// normal.
		Application.targetFrameRate = 60;
		m_Scrollbar.Value = 1.0f;

		// Init
		Camera cam = Camera.main;
		// Falls back to the main camera's tk2dCamera when none is assigned.
		m_MyCam = m_MyCam == null ? cam.GetComponent<tk2dCamera>() : m_MyCam;

		// Create gamegrid and fill level data
		CreateLevelData ();
	}

    #region gameGrid
	/// <summary>
	/// Indexed [layer, x, y] with room for 3 layers of 100 by 100 cells.
	/// </summary>
	GameObject[,,] gameGrid;

    /// <summary>
    /// Replacing a cell's object destroys the previous occupant; passing null erases the cell.
    /// </summary>
    void SetObject( Layers cLayer, GameObject nObject, int gridX, int gridY )
    {
		GameObject oObj = gameGrid[(int)cLayer,gridX,gridY];
		if (oObj != null)
		{
				DestroyObject( oObj );
		}
		gameGrid[(int)cLayer,gridX,gridY] = nObject;
    }

    public GameObject GetObject(Layers cLayer, int x, int y)
    {
        return gameGrid[(int)cLayer, x, y];
    }
    #endregion

    /// <summary>
    /// Rounds the level-local position to the nearest cell: with 0.64 cells, x 1.3 gives 2.03 +
    /// 0.5, truncated to 2; small negatives such as -0.2 give 0, since the cast truncates toward
    /// zero.
    /// </summary>
    public Vector2 worldToGrid( Vector3 pos )
	{
		Vector3 clickPos = pos;
		clickPos.z = 0;
		Vector3 cPos = m_LevelRoot.InverseTransformPoint( clickPos ) ;

		return new Vector2 (
			(int)( cPos.x/m_GridSize.x+0.5f ) ,
			(int)( cPos.y/m_GridSize.y+0.5f ) );
	}

	// Update is called once per frame
	void Update () 
	{
		// Each frame the grid toggle is passed on to the edited level.
		if (m_LevelRoot != null)
		{
			m_LevelRoot.GetComponent<M3GameLevel>().drawEditorGrid = m_DrawGrid;
		}

		// During play, sandCtr shows the CountPainted value of the test level's grid.
		if (m_TestLevel != null)
        {
			M3GameLevel map = m_TestLevel.GetComponent<M3GameLevel>();
            sandCtr.text = map.Grid.CountPainted().ToString();
		}
        
        
		// Set brush
		if (m_CurrentBrush != null) 
		{
			// The brush's EditorLayerDef picks the layer it paints on.
			EditorLayerDef lDef = m_CurrentBrush.GetComponent<EditorLayerDef>();
			if( lDef )
			{
				m_CurrentLayer = lDef.myLayer;
			}
		}

		if (m_IsPainting && !m_IsPlaying) 
		{
			Vector2 gridPos = worldToGrid( m_MyCam.camera.ScreenToWorldPoint( Input.mousePosition ) );
			
			// z is minus the layer index, giving each layer its own depth: Grid 0, Gem -1, Overlay
			// -2.
			Vector3 cellPos = new Vector3(gridPos.x*m_GridSize.x, gridPos.y*m_GridSize.y, -(int)m_CurrentLayer);

			// Negative cells are ignored, because they cannot index gameGrid.
			if( gridPos.x >= 0 && gridPos.y >= 0 )
			{

				if (Input.GetMouseButton(0) && m_CurrentBrush != null)
				{
					// Holding the button places a new copy every frame; SetObject destroys the
					// copy the previous frame left in that cell.
					GameObject go = Instantiate(m_CurrentBrush) as GameObject;
					go.transform.parent = m_LayerRoots[(int)m_CurrentLayer];
					go.transform.localPosition = cellPos;

					if (go.GetComponent<TileCreator>() != null)
					{
						// A TileCreator copy gets the brush prefab it came from.
						go.GetComponent<TileCreator>().myPrefab = m_CurrentBrush;
                    }

                    hasChanged = true;
					SetObject(m_CurrentLayer,go, (int)gridPos.x, (int)gridPos.y);
				}

				if (Input.GetMouseButton(1))
				{
                    hasChanged = true;
					SetObject(m_CurrentLayer,null, (int)gridPos.x, (int)gridPos.y);
				}
			}
		}
	}

	/// <summary>
	/// Ctrl with left drag pans the level by the mouse movement since the press; otherwise a held
	/// button starts painting, but only in edit mode.
	/// </summary>
	void OnMouseOver()
	{
		if (UnityEngine.Input.GetKey( KeyCode.LeftControl ))
		{
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                mouseDownPos = m_MyCam.camera.ScreenToWorldPoint(Input.mousePosition);
                levelMouseDownPos = m_LevelRoot.transform.position;
            }

            if (UnityEngine.Input.GetMouseButton(0))
            {
                Vector3 mouseCurVec =  m_MyCam.camera.ScreenToWorldPoint(Input.mousePosition);               
                // Start position plus mouse delta, so the level follows the cursor without
                // jumping.
                m_LevelRoot.transform.position = levelMouseDownPos + (mouseCurVec - mouseDownPos);
            }
        }
		else if (Input.GetMouseButton( 1 ) || Input.GetMouseButton( 0 ) )
		{

			if( m_IsPlaying == false )
			{
				m_IsPainting = true;

			}
		}
		else
		{
			if( m_IsPlaying == false )
				m_IsPainting = false;

		}
	}
	
	void OnMouseUp()
	{
        if (m_IsPlaying == false)
            m_IsPainting = false;
	}

	#region ButtonEvention
	/// <summary>
	/// The scrollbar value is used directly as Time.timeScale, so 0.5 plays at half speed.
	/// </summary>
	void ScrolChanged()
	{
		Time.timeScale = m_Scrollbar.Value;
	}

	/// <summary>
	/// Plays a copy so that the edited level is left untouched. The copy runs untimed, with no HUD
	/// powers and no level data, and the original is hidden while it runs.
	/// </summary>
	void StartPlay()
	{
		if (m_IsPlaying == true)
		{
			return;
		}

		Debug.Log("Start playing");
		m_IsPlaying  = true; 
        
        // Create copy
		m_TestLevel = Instantiate(m_LevelRoot) as Transform;
		m_TestLevel.name = "Test level";
		m_LevelController.StartLevel( m_TestLevel.GetComponent<M3GameLevel>(), false, null, null );

		// Disable
        m_LevelRoot.gameObject.SetActive( false );

        M3GameLevel.GoalData[] goals = m_TestLevel.GetComponent<M3GameLevel>().Goals;
        // At most two goals get labels, since goalLabels is indexed by goal position.
        int goalCount = goals.Length <= 2 ? goals.Length : 2;
        for (int i = 0; i < goalCount; i++)
        {
            // Copied so that each handler keeps its own index instead of sharing the loop
            // variable.
            int cIdx = i;
            goals[i].onChanged += ((M3GameLevel.GoalData self) => {
                goalLabels[cIdx].text = self.Count.ToString();
            });
        }

        EditorUIRootPlayMode.gameObject.SetActive(true);
        EditorUIRootEditMode.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the original again and stops the controller; m_TestLevel is cleared so Update no
	/// longer reads it.
	/// </summary>
	void StopReset()
	{
		if (m_IsPlaying == false)
		{
			return;
		}

		Debug.Log("Stop playing");

        // Enable
		m_LevelRoot.gameObject.SetActive( true );
		m_LevelController.StopLevel();
		
        // Cleanup
		m_TestLevel = null;
		m_IsPlaying = false;

		EditorUIRootPlayMode.gameObject.SetActive(false);
		EditorUIRootEditMode.gameObject.SetActive(true);
	}

	public void ToggleGrid()
	{
		m_DrawGrid = !m_DrawGrid;
	}

	/// <summary>
	/// The Toggle methods show or hide a layer root, found by its Layers name.
	/// </summary>
	public void ToggleOverlay()
	{
		Transform layerRoot = m_LevelRoot.FindChild("Overlay");
		layerRoot.gameObject.SetActive( !layerRoot.gameObject.activeSelf );
	}

	public void ToggleGem()
	{
		Transform layerRoot = m_LevelRoot.FindChild("Gem");
		layerRoot.gameObject.SetActive( !layerRoot.gameObject.activeSelf );
	}

	public void ToggleBase()
	{
		Transform layerRoot = m_LevelRoot.FindChild("Grid");
		layerRoot.gameObject.SetActive( !layerRoot.gameObject.activeSelf );
	}

	public void SetBrush( GameObject brush )
	{
		m_CurrentBrush = brush;
	}
    
    /// <summary>
    /// Replaces the level under LevelRoot by a copy of newLevel, named prefab name + "(Clone)" as
    /// HGE_LevelExport finds it, and makes the copy the level root. Outside the Unity editor there
    /// is no prefab link to maintain.
    /// </summary>
    private void doChangeLevel(GameObject newLevel, bool maintainPrefab)
    {
        // DestroyImmediate, unlike the deferred Destroy, makes sure the old level is gone from
        // LevelRoot before the new one is parented, so LevelRoot's first child is the new level.
        if (m_LevelRoot != null)
            DestroyImmediate(m_LevelRoot.gameObject);

        GameObject nLevel = Instantiate(newLevel) as GameObject;
        nLevel.transform.parent = GameObject.Find("LevelRoot").transform;
        m_LevelRoot = nLevel.transform;
    }

    bool checkSaveLevel()
    {
        return true;
    }

    // Create button edition
    public void LoadLevelFromPrefab(GameObject pref)
    {
        // Loading is refused during play so that m_LevelRoot is not swapped under the running
        // clone.
        if (m_IsPlaying)
        {
            return;
        }

        prefabNewLevel = pref;
        doChangeLevel(prefabNewLevel, false);
        CreateLevelData();
        hasChanged = false;  
    }
    public void NewLevel()
    {
        if (m_IsPlaying)
        {
            return;
        }

        if (checkSaveLevel())
        {
            // Change to the prefab level.
            doChangeLevel(prefabNewLevel, false);
            CreateLevelData();
            hasChanged = false;
        }
    }

    public void ChangeLevel(GameObject newLevel)
    {
    }
	
    public bool SaveLevel()
    {
        if (m_IsPlaying)
            return false;

        hasChanged = false;
        return true;
    }
    
	#endregion
    
    /// <summary>
    /// Set by OnMouseOver while a button is held in edit mode and cleared on release; Update paints
    /// only while it is true.
    /// </summary>
    private bool m_IsPainting;
	private bool m_IsPlaying;

    Vector3 mouseDownPos;
    Vector3 levelMouseDownPos;

    /// <summary>
    /// Set by each paint or erase; cleared when a level is loaded, created or saved.
    /// </summary>
    bool hasChanged;

    /// <summary>
    /// Forwards to the test level only while playing.
    /// </summary>
    void RefreshLevel()
	{
		if (m_IsPlaying == false)
		{
			return;
		}

		m_TestLevel.GetComponent<M3GameLevel>().RefreshLevel();
	}

    /// <summary>
    /// The order fixes each layer's index into gameGrid and m_LayerRoots, and its depth; the names
    /// must match the level's child objects.
    /// </summary>
    public enum Layers
	{
		Grid,
		Gem,
		Overlay
	}
    public Layers m_CurrentLayer = Layers.Grid;

}
