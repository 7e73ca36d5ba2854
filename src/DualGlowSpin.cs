/*
 * Spins every Items sprite about Z at speed degrees per second, alternating direction, tinted to
 * this object's sprite colour when present.
 */
using UnityEngine;


public class DualGlowSpin : MonoBehaviour
{
	public tk2dSprite[] Items;
	public float speed =10.0f;
	
	tk2dSprite myParentSprite;
	
	void Start() {
		myParentSprite = GetComponent<tk2dSprite>();
	}
	
	void Update() {
		int dir = 1;
		foreach(tk2dSprite item in Items) {
			if(myParentSprite != null)
				item.color = myParentSprite.color;
			item.transform.Rotate(new Vector3(0.0f, 0.0f, Time.deltaTime * speed*dir));
			// Even-indexed items turn one way, odd-indexed ones the other.
			dir*=-1;
		}
	}
}
