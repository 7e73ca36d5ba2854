/*
 * Pulses the object forever, scaling between 1 and 1.4 in one-second yoyo loops.
 */
using UnityEngine;
using Holoville.HOTween;

public class M3GemViewBonus : MonoBehaviour {

	void Start () {
		transform.localScale = Vector3.one;
		HOTween.To(transform, 1.0f, new TweenParms().Prop("localScale", new Vector3(1.4f,1.4f,1.4f)).Loops(-1, LoopType.Yoyo).Ease(EaseType.EaseInOutSine));
	}
}
