/*
 * Shows one level of a building at a time, taken from buildingLevels, and keeps that choice in
 * currentBuildingIdx and currentBuildingName. Start picks the highest-index purchased level.
 * OnBuildingPurchased switches to the level whose name matches the bought building and plays
 * particles at its centre. The hover methods place and fade a title tooltip above or below the
 * shown level's collider and toggle its upgrade highlight. UpdatePearls colours indicator sprites
 * by purchase state after each change.
 */
using UnityEngine;
using Holoville.HOTween;

public class BuildingController : MonoBehaviour {

	private Tweener ourTween;
	private string currentBuildingName = string.Empty;
	/// <summary>
	/// -1 means no level is shown. StartHover, EndHover and playParticlesAtCenter index
	/// buildingLevels with this value, so a level must be shown before they run.
	/// </summary>
	private int currentBuildingIdx = -1;
	/// <summary>
	/// Levels are matched to database entries by GameObject name. Searches run from the last index
	/// down, so a higher index is treated as a later level.
	/// </summary>
	public GameObject[] buildingLevels = new GameObject[3];
	public bool TooltipOnTop = true; 
	public UISprite[] buildingPearls;
    public GameObject toolTip;
    public ParticleSystem particles;
    private NewBuildings m_BuildingsDatabase;
	
	/// <summary>
	/// Adds the collider centre to the local position without scaling. On top, it adds half the
	/// collider height, which is the top edge. Otherwise it subtracts the full height, half a
	/// height below the bottom edge. Example: position y 100, centre y 20, size y 60 gives 150 on
	/// top and 60 below.
	/// </summary>
	Vector3 getToolTipPosForBuilding(GameObject building)
	{
		if (TooltipOnTop) {
			Vector3 newPos = building.transform.localPosition;
			BoxCollider buildingCol = building.GetComponent<MapBuildingView>().GetCollider();
			newPos.x += buildingCol.center.x;
			newPos.y += buildingCol.center.y;
			newPos.y += buildingCol.size.y * 0.5f;
			return newPos;
		}
		Vector3 belowPos = building.transform.localPosition;
		BoxCollider buildingCollider = building.GetComponent<MapBuildingView>().GetCollider();
		belowPos.x += buildingCollider.center.x;
		belowPos.y += buildingCollider.center.y;
		belowPos.y -= buildingCollider.size.y * 1;
		return belowPos;
	}
	
	/// <summary>
	/// The collider centre is added without scaling, in the parent's local space, so the particles
	/// can be placed at that point.
	/// </summary>
	Vector3 getCenterOfBuilding(GameObject building)
	{
		Vector3 newPos = building.transform.localPosition;
		BoxCollider buildingCol = building.GetComponent<MapBuildingView>().GetCollider();
		newPos = newPos + buildingCol.center;
		return newPos;
	}
	
	public void StartHover()
	{
		Vector3 newPos = getToolTipPosForBuilding(buildingLevels[currentBuildingIdx]);
		// Lifts the tooltip 50 units beyond the anchor point.
		newPos.y += 50;

        if (toolTip != null)
        {
            toolTip.transform.localPosition = newPos;
            // The title is looked up through the database entry for currentBuildingName, not
            // through the level object directly.
            toolTip.GetComponent<UILabel>().text = LBStringDatabase.GetBuildingTitle(m_BuildingsDatabase.GetBuilding(currentBuildingName).name);
            
            TweenAlpha.Begin(toolTip, 0.3f, 1.0f);
        }
		buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().ShowUpgrade();
    }
	
	public void EndHover()
	{
        if (toolTip != null)
        {
            TweenAlpha.Begin(toolTip, 0.3f, 0.0f);
        }
		buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().HideUpgrade();
	}

    private void CenterCamera(GameObject target, float timer = 0.5f)
	{
	}
	
	void playParticlesAtCenter()
	{
		particles.transform.localPosition = getCenterOfBuilding(buildingLevels[currentBuildingIdx]);
		particles.Play();
	}

	
	/// <summary>
	/// Reached through UpgradeUIBoxManager's BroadcastMessage. The level with a matching name is
	/// found from the highest index. The previous level is hidden before the new one is shown and
	/// particles play. With no match, the state stays as it was, but the pearls still refresh.
	/// </summary>
	private void OnBuildingPurchased(buildingData newBuilding)  
	{
		for (int i = buildingLevels.Length - 1; i >= 0; i--)
		{
			string builderString = buildingLevels[i].name;
			
			if (newBuilding.name == builderString)
			{
				if (currentBuildingIdx != -1)
				{
					buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().Hide(true);
				}
				
				currentBuildingIdx = i;
				currentBuildingName = builderString;
				
				buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().Show(true);
				
				playParticlesAtCenter();
				break;
			}
		}
		
		UpdatePearls();		
	}
	
	void UpdatePearls()
	{
		if (buildingPearls == null) return;
		// Pearls run in parallel with buildingLevels by index, so there must be no more pearls
		// than levels.
		for (int i = 0; i < buildingPearls.Length; i++)
		{
			var buildingName = buildingLevels[i].name;
			var color = m_BuildingsDatabase.IsPurchased(m_BuildingsDatabase.GetBuilding(buildingName)) ? Color.white : Color.black;

			buildingPearls[i].color = color;
		}
	}
	
	// Use this for initialization
	private void Start () 
	{
        m_BuildingsDatabase = Databases.instance.buildingsDatabase;
		
		currentBuildingIdx = -1;
		currentBuildingName = string.Empty;
		
		// Only the highest purchased level is shown. If none is purchased, the index stays -1 and
		// nothing is shown.
		for (int i = buildingLevels.Length - 1; i >= 0; i--)
		{
			string desiredBuildingString = buildingLevels[i].name;
            if (m_BuildingsDatabase.IsPurchased(m_BuildingsDatabase.GetBuilding(desiredBuildingString)))
			{
				currentBuildingIdx = i;
				currentBuildingName = desiredBuildingString;
				buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().Show(false);
				
				
				break;
			}
			

		}


		UpdatePearls();
		
	}

	/// <summary>
	/// When the hovered building is level 0, ShowFirst runs only if HasDependencies returns true.
	/// For any other matching level, the highlight goes on the currently shown level, not the
	/// hovered one. The loop does not break, so every name match acts.
	/// </summary>
	internal void StartHoverOver(buildingData cBuilding)
	{
		
		int i = buildingLevels.Length - 1;
		for (; i >= 0; i--)
		{
			string desiredBuildingString = buildingLevels[i].name;
			if (cBuilding.name == desiredBuildingString)
			{
				if (i == 0)
				{
					if (m_BuildingsDatabase.HasDependencies(cBuilding))
					{
						buildingLevels[i].GetComponent<MapBuildingView>().ShowFirst();
					}
				}
				else if (currentBuildingIdx != -1)
				{    
					buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().ShowUpgrade();
				}
			}

		}
	}
	
	/// <summary>
	/// Mirrors StartHoverOver, using the same rules to hide what it showed.
	/// </summary>
	internal void EndHoverOver(buildingData cBuilding)
	{
		
		int i = buildingLevels.Length - 1;
		for (; i >= 0; i--)
		{
			string desiredBuildingString = buildingLevels[i].name;
			if (cBuilding.name == desiredBuildingString)
			{
				if (i == 0)
				{
					if (m_BuildingsDatabase.HasDependencies(cBuilding))
					{
						buildingLevels[i].GetComponent<MapBuildingView>().HideFirst();
					}
				}
				else if (currentBuildingIdx != -1)
				{    
					buildingLevels[currentBuildingIdx].GetComponent<MapBuildingView>().HideUpgrade();
				}
			}

		}
	}

}
