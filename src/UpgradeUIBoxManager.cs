/*
 * Purchase dialog for one building. DoShow stores the building and a hide callback, fills the
 * labels through SetParameters, shows the back blocker and tweens the dialog to the world origin.
 * AttemptPurchase buys through the database and broadcasts OnBuildingPurchased under
 * buildingManager so BuildingControllers swap levels, then hides. m_BuildingsDatabase is read in
 * Start, so these calls rely on Start having run.
 */
using UnityEngine;

public class UpgradeUIBoxManager : MonoBehaviour {
    public BackBlocker backBlocker;

    public GameObject m_CanPurchaseButtons; 
    public GameObject m_CannotPurchaseButtons; 

    public BuildingManager buildingManager;

    public UILabel buildingDescription;
    public UILabel powerUpDescription;
    public UILabel buildingTitle;
    public UILabel dependency;
    public UILabel price;
    public UISprite buildingImage;
    public UISprite powerUp;

    NewBuildings m_BuildingsDatabase;
    buildingData m_CurrentBuilding;
    System.Action m_OnHide;

    /// <summary>
    /// Acts on the building from the latest DoShow. Buying comes before the broadcast, so the
    /// controllers' IsPurchased checks see the new state.
    /// </summary>
    public void AttemptPurchase()
    { 
        m_BuildingsDatabase.PurchaseBuilding(m_CurrentBuilding);
        buildingManager.BroadcastMessage("OnBuildingPurchased", m_CurrentBuilding);
        DoHide();
    }

    private void SetParameters(buildingData cBuilding)
    {
        price.text = cBuilding.price.ToString();
        // Affordability only colours the price; which button set is active depends on CanPurchase
        // separately.
        price.color = m_BuildingsDatabase.CanAfford(cBuilding) ? Color.white : Color.red; 
        buildingTitle.text = LBStringDatabase.GetBuildingTitle(cBuilding.name);


        if (m_BuildingsDatabase.CanPurchase(cBuilding))
        {
            m_CannotPurchaseButtons.SetActive(false);
            m_CanPurchaseButtons.SetActive(true);
        }
        else {
            m_CannotPurchaseButtons.SetActive(true);
            m_CanPurchaseButtons.SetActive(false);
        }

        // When HasDependencies returns false, the label lists each required building not yet
        // purchased, one per line. Example: requirements A (bought) and B (not) give B's name
        // followed by a newline.
        if (m_BuildingsDatabase.HasDependencies(cBuilding))
        {
            dependency.gameObject.SetActive(false);
            buildingDescription.gameObject.SetActive(true);
            buildingDescription.text = LBStringDatabase.GetBuildingDesc(cBuilding.name);
            
        } else {
            dependency.gameObject.SetActive(true);
            buildingDescription.gameObject.SetActive(false);
            var dependencyText = string.Empty;
			
			foreach(var requirement in cBuilding.requires)
			{
                var requiredBuilding = m_BuildingsDatabase.GetBuilding(requirement);
				if (m_BuildingsDatabase.IsPurchased(requiredBuilding)) 
				{
					continue;
				}
                dependencyText += LBStringDatabase.GetBuildingName(requiredBuilding.name) + "\n";
			}
			dependency.GetComponent<UILabel>().text = dependencyText;
                
        }

        buildingImage.spriteName = cBuilding.buildingImage;
        // Resizes the sprite to its native pixel size after the sprite name changes.
        buildingImage.MakePixelPerfect();
    }

    //Called When we move to the Screen
    public void DoShow(buildingData cBuilding, System.Action onHide)
    {
        this.backBlocker.Show();
        this.m_OnHide = onHide;
        this.m_CurrentBuilding = cBuilding;
        SetParameters(cBuilding);

        // Moves the dialog's world position to the origin over 0.4 seconds.
        Holoville.HOTween.HOTween.To(gameObject.transform, 0.4f, new Holoville.HOTween.TweenParms().Prop("position", Vector3.zero).Ease(Holoville.HOTween.EaseType.EaseOutSine));
        SoundManager.PlaySFX("UI_DialogShow");

    }

    //Called When we move outside of the Screen
    public void DoHide()
    {
        this.backBlocker.Hide();
        Holoville.HOTween.HOTween.To(gameObject.transform, 0.4f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(Holoville.HOTween.EaseType.EaseInSine));
        if (m_OnHide != null)
        {
            // The callback runs at once, without waiting for the tween. It is not cleared, so a
            // second DoHide without a new DoShow calls it again.
            m_OnHide();
        }
        SoundManager.PlaySFX("UI_DialogHide");
    }

    void Start()
    {
        this.m_BuildingsDatabase = Databases.instance.buildingsDatabase;
    }
}
