/*
 * Copies target's local scale onto this object every frame.
 */
using UnityEngine;

public class ScalarSetter : MonoBehaviour
{
	public GameObject target;
	
	void Update()
	{
		transform.localScale = target.transform.localScale;
	}
}
