/*
 * Shows text on the attached UILabel, then over the given time fades it out and shrinks it to a
 * fifth of its scale before destroying the object.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class LabelToast : MonoBehaviour 
{

	public void StartToast(string labelText, float timing)
	{
		
		var label = this.GetComponent<UILabel>();
		
		label.text = labelText;
		HOTween.To(label, timing, new TweenParms().Prop("alpha", 0f));
		HOTween.To(this.transform, timing, new TweenParms().Prop("localScale", Vector3.one * 0.2f).Ease(EaseType.EaseInSine).OnComplete(()=>{
			
			GameObject.DestroyObject(this.gameObject);
			
		}));
		
	}
	
}
