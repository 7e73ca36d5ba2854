/*
 * One building entry in the shop bar. SetBuilding fills its sprite, glow and name. Clicks and
 * hovers go to the ShopItemBar found among its parents in Start.
 */
using UnityEngine;


public class ShopItem : MonoBehaviour
{
    /// <summary>
    /// Set only through SetBuilding; it stays null until then.
    /// </summary>
    public buildingData m_Building { get; protected set; }
    private ShopItemBar myBar;
    public UISprite mySprite;
    public UISprite myGlow;
    public UILabel myLabel;

    private void Start()
    {
        myBar = NGUITools.FindInParents<ShopItemBar>(gameObject);
    }

    public void DoOnClick()
    {
        myBar.PurchaseItem(m_Building, this);
    }

    private void OnHover(bool isOver)
    {
        if (isOver)
        {
            myBar.StartHoverOver(m_Building, transform.position);
        }
        else
        {
            myBar.EndHoverOver(m_Building, transform.position);
        }
    }

    public void SetBuyable(bool canBuy)
    {
        if (m_Building != null)
        {
            // Unbuyable buildings use the same sprite name with "grey" appended.
            mySprite.spriteName = (canBuy ? m_Building.buildingImage : m_Building.buildingImage + "grey");
        }
    }

    public void SetBuilding(buildingData building, bool canBuy)
    {
        m_Building = building;
        SetBuyable(canBuy);
        myGlow.spriteName = m_Building.buildingImage + "glow";
        myLabel.text = LBStringDatabase.GetBuildingName(m_Building.name);
        myGlow.MakePixelPerfect();
        mySprite.MakePixelPerfect();
        // The sprite is doubled after MakePixelPerfect, so it shows at twice its native size.
        mySprite.width *= 2;
        mySprite.height *= 2;
        BoxCollider buildingCollider = mySprite.collider as BoxCollider;
        // The collider gets a fixed centre and size, whatever the sprite's size.
        buildingCollider.center = new Vector3(112f, 0f, 0f);
        buildingCollider.size = new Vector3(800f, 96f, 0f);
    }
}
