using UnityEngine;

public class TutorialTarget : MonoBehaviour {

	float angle = 0;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Spins 12.5 degrees per second around z.
		angle += Time.deltaTime*12.5f;
		transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}
}
