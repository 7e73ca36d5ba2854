using UnityEngine;

public class TutorialArrow : MonoBehaviour {

	float angle = 0;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Bobs by ±0.15 units, one full cycle about every 2.5 s (2π / 2.5).
		angle += Time.deltaTime*2.5f;
		transform.localPosition = new Vector3(0, Mathf.Sin(angle)*0.15f, 0);
	}
}
