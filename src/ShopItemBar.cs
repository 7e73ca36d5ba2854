/*
 * Fills a scrolling shop bar with one ShopItem per unlocked building. It tracks the index of the
 * centred item for the arrow buttons. Hovering an item shows a tooltip and tells the
 * BuildingManager. Clicking an item keeps the bar's mover hidden and opens the upgrade dialog.
 * When the dialog's callback runs, a purchased item is removed and the remaining items are
 * refreshed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopItemBar : MonoBehaviour
{
    public UICenterOnChild m_Scroller;
    public ShopItem m_BuildingPrefab;
    public UIButton m_LeftButton;
    public UIButton m_RightButton;
    public PurchaseBarTooltip m_ToolTip;
    public BuildingManager m_BuildingController;
    public UpgradeUIBoxManager m_UpgradeDialog;

    private PurchaseBarMover m_MyMover = null;
    private PlayerData m_CurrentPlayer;
    private NewBuildings m_BuildingsDatabase;
    private int listSize = 0;
    /// <summary>
    /// Index of the centred child, clamped to the range 0 to listSize - 1 on each change.
    /// </summary>
    private int cChild = 0;

    public void StartHoverOver(buildingData cBuilding, Vector3 pos)
    {
        string path = "Buildings/building_" + cBuilding.name;
        m_ToolTip.SetNewToolTip(path, pos.x);
        m_BuildingController.StartHoverOver(cBuilding);
    }

    public void EndHoverOver(buildingData cBuilding, Vector3 pos)
    {
        m_ToolTip.Show(false);
        m_BuildingController.EndHoverOver(cBuilding);
    }

    public void PurchaseItem(buildingData cBuilding, ShopItem barItem)
    {
        // The mover stays pinned hidden while the dialog is open and is released only in the
        // dialog's callback.
        m_MyMover.PinHidden();
        m_UpgradeDialog.DoShow(cBuilding, () =>
            {
                if (m_BuildingsDatabase.IsPurchased(cBuilding))
                {
                    // Destroyed immediately so that Reposition and GetComponentsInChildren in
                    // refreshItems no longer see the item during this call.
                    DestroyImmediate(barItem.gameObject);
                    listSize--;
                    refreshItems();
                }
                m_MyMover.UnpinHidden();
            });
    }

    private void refreshItems()
    {
        UIGrid myGrid = m_Scroller.GetComponent<UIGrid>();
        myGrid.Reposition();
        foreach (ShopItem item in m_Scroller.GetComponentsInChildren<ShopItem>(false))
        {
            // Buyable state is checked again because a purchase can change which buildings can
            // still be bought.
            item.SetBuyable(m_BuildingsDatabase.CanPurchase(item.m_Building));
        }
        // Keeps the index valid after a removal: with three items centred on index 2, buying the
        // last one leaves listSize 2 and clamps the index to 1.
        cChild = Mathf.Clamp(cChild, 0, listSize - 1);
        recenter();
        updateArrows();
    }


    private void updateArrows()
    {
        // The arrows hide only when exactly one item remains; an empty bar still shows them.
        if (listSize == 1)
        {
            m_LeftButton.gameObject.SetActive(false);
            m_RightButton.gameObject.SetActive(false);
        }
        else
        {
            m_LeftButton.gameObject.SetActive(true);
            m_RightButton.gameObject.SetActive(true);
        }
    }

    private void recenter()
    {
        // An empty bar has no child to centre on, so GetChild is skipped.
        if (listSize == 0)
        {
            return;
        }
        m_Scroller.CenterOn(m_Scroller.transform.GetChild(cChild));
    }


    public void OnScrollLeft()
    {
        // Clamping stops at either end, so pressing left at index 0 stays at 0.
        cChild = Mathf.Clamp(cChild - 1, 0, listSize - 1);
        recenter();
    }

    public void OnScrollRight()
    {
        cChild = Mathf.Clamp(cChild + 1, 0, listSize - 1);
        recenter();
    }

    private void Start()
    {
        Databases myDb = Databases.instance;
        m_CurrentPlayer = myDb.playerManager.CurrentUser;
        m_BuildingsDatabase = myDb.buildingsDatabase;
        
        m_MyMover = NGUITools.FindInParents<PurchaseBarMover>(gameObject);

        List<buildingData> buildings = m_BuildingsDatabase.GetUnlocked();
        listSize = buildings.Count;
        UIGrid myGrid = m_Scroller.GetComponent<UIGrid>();

        for (int i = 0; i < listSize; i++)
        {
            ShopItem s = Instantiate(m_BuildingPrefab) as ShopItem;
            // Buyable state is read when each item is created and updated later by refreshItems.
            s.SetBuilding(buildings[i], m_BuildingsDatabase.CanPurchase(buildings[i]));
            myGrid.AddChild(s.transform);
            // The scale is reset to one after the item is added to the grid.
            s.transform.localScale = Vector3.one;
        }

        cChild = 0;
        recenter();
        updateArrows();
    }
}
