/*
 * Fades the first child in over 0.3 seconds on hover and out again when the pointer leaves.
 */
using UnityEngine;

public class ChildSpriteGlow : MonoBehaviour {
	
	void OnHover(bool isOver) {	
		if (isOver)
		{

			TweenAlpha.Begin(transform.GetChild(0).gameObject, 0.3f, 1.0f);
			
		} else {
			
			
			TweenAlpha.Begin(transform.GetChild(0).gameObject, 0.3f, 0f);
			
		}
	}
	
}
