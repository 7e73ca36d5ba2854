using UnityEngine;

public class Coin : MonoBehaviour {

	// Update is called once per frame
	void Update () 
    {
        // Turns 180 degrees per second around y, one full turn every 2 s.
        transform.Rotate(Vector3.up * 180 * Time.deltaTime);
	}
}
