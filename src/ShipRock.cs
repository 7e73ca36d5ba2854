/*
 * Rocks the object two degrees either way about its forward axis, once about every 12.6 seconds.
 */
using UnityEngine;

public class ShipRock : MonoBehaviour
{
	
	private float angle = 0f;

	void Start ()
	{
	
	}
	
	void Update ()
	{
		// The angle grows 0.5 per second, so the sine repeats after 2π / 0.5 seconds.
		angle += Time.deltaTime/2;
		transform.localRotation = Quaternion.AngleAxis(Mathf.Sin(angle)*2f,Vector3.forward);
	}
}
