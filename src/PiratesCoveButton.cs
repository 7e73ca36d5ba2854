/*
 * Fades a tooltip in and out on hover for a map button, and hides the button until the player's
 * highest level is at least 1.
 */
using UnityEngine;

public class PiratesCoveButton : MonoBehaviour
{
    public UILabel ToolTip;

    void StartHover()
    {
        if(ToolTip != null)
        {
            TweenAlpha.Begin(ToolTip.gameObject, 0.3f, 1.0f);
        }
    }

    void EndHover()
    {
        if(ToolTip != null)
        {
            TweenAlpha.Begin(ToolTip.gameObject, 0.3f, 0.0f);
        }
    }

    void OnHover(bool isOver)
    {
        if(isOver)
            StartHover();
        else
            EndHover();
    }

    void Start ()
    {
        int maxHighestLevel = Databases.instance.playerManager.CurrentUser.GetHighestLevel();
        // With a highest level of 0, the whole object is disabled at start.
        if(maxHighestLevel < 1)
        {
            gameObject.SetActive(false);
        }

        if(ToolTip != null)
        {
            ToolTip.alpha = 0.0f;
        }
    }

    void Update ()
    {
    }
}
