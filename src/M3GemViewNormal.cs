/*
 * Scales an idle, unlocked gem up to 1.2 while it is hovered and tweens it back to 1 over 0.3
 * seconds when hover ends. Any status other than idle kills that shrink tween and resets the scale
 * to one.
 */
using UnityEngine;
using Holoville.HOTween;

public class M3GemViewNormal : MonoBehaviour {

	private M3Gem myGem = null;
	private bool mouseOver = false;
	private bool mouseLastOver = false;
	private Tweener m_Tweener = null;

	// Use this for initialization
	void Start () {
		myGem = GetComponent<M3Gem>();
	}
	
	// Update is called once per frame
	void Update () {
		bool killShrinkTween = false;
		if (myGem.m_ActionStatus == M3Gem.eActionStatus.IDLE) {
			if(mouseOver && !myGem.Locked)
			{
				transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				killShrinkTween = true;
			}
			else if (mouseLastOver) {
				//	Hotween back
				m_Tweener = HOTween.To(transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.0f,1.0f,1.0f)).Ease(EaseType.EaseOutSine));
			}
			mouseLastOver = mouseOver;
			// The hover flag lasts a single idle frame, so onMouseOver has to set it again every
			// frame to keep the gem enlarged.
			mouseOver = false;
		}
		else
		{
			killShrinkTween = true;
		}

		if (killShrinkTween && m_Tweener != null) {
			m_Tweener.Kill();
			m_Tweener = null;
			transform.localScale = Vector3.one;
		}
	}
		
	void onMouseOver()
	{
		mouseOver = true;
	}
}
