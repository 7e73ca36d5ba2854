/*
 * Tooltip label that fades in over 0.3 seconds and out over 0.6 seconds. SetNewToolTip swaps the
 * text, moves the label to a new world-space x while keeping y and z, then fades it in.
 */
using UnityEngine;
using Holoville.HOTween;

public class PurchaseBarTooltip : MonoBehaviour {

    public void Show(bool shouldShow)
    {
        if (shouldShow)
        {
            TweenAlpha.Begin(gameObject, 0.3f, 1.0f);
        }
        else
        {
			TweenAlpha.Begin(gameObject, 0.6f, 0.0f);
        }
    }

	public void SetNewToolTip(string text, float xLocation) {
		GetComponent<UILabel>().text = text;
		Vector3 tempToolTipPos = transform.position;
		// xLocation is a world coordinate, because transform.position is used rather than
		// localPosition.
		tempToolTipPos.x = xLocation;
		transform.position = tempToolTipPos;
		Show(true);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
