/*
 * Fades the first child in or out over 0.3 seconds. On pointer hover, it also sends HasHovered
 * with the hover state up the parent chain. ActivateGlow lets other code drive the same fade
 * without a hover.
 */
using UnityEngine;

public class GlowWithTooltip : MonoBehaviour {
    void OnHover(bool isOver)
    {

        if (isOver)
        {
            SendMessageUpwards("HasHovered", true);
            TweenAlpha.Begin(transform.GetChild(0).gameObject, 0.3f, 1.0f);
        }
        else
        {
            SendMessageUpwards("HasHovered", false);
            TweenAlpha.Begin(transform.GetChild(0).gameObject, 0.3f, 0f);
        }
    }

    public void ActivateGlow(bool isOn) { 
           
        if (isOn)
        {
            TweenAlpha.Begin(transform.GetChild(0).gameObject, 0.3f, 1.0f);
        }
        else
        {
            TweenAlpha.Begin(transform.GetChild(0).gameObject, 0.3f, 0f);
        }
    }

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
