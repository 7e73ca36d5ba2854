using UnityEngine;

public class UnSnapManager : MonoBehaviour
{
    /// <summary>
    /// Reassigned on every level load because the panel lives in each scene; null when a scene
    /// lacks it.
    /// </summary>
    static public UIPanel Overlay;
    // Toggles the drawing of a semi-transparent overlay on top of everything, mostly used by Windows 8 UnSnap (to warn the player that they need to make more space)
    static public void ShowOverlay()
    {
        // Show and hide only change alpha, and do nothing when no panel was found.
        if(Overlay) Overlay.alpha = 1;
    }
    static public void HideOverlay()
    {
        if (Overlay) Overlay.alpha = 0;
    }
    void OnLevelWasLoaded(int level)
    {
        GameObject panelObject = GameObject.Find("SnapOverlayPanel");
        UIPanel panel = Overlay = panelObject ? panelObject.GetComponent<UIPanel>() : null;
        if (panel)
        {
            Overlay = panel;
        }
        else
        {
            Debug.LogWarning("No Windows Snap overlay panel found");        
        }
    }
    // Use this for initialization
    void Awake()
    {
        // Survives scene loads so OnLevelWasLoaded runs for every new scene.
        DontDestroyOnLoad(this.gameObject);
    }

}
