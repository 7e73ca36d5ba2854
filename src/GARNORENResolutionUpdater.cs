using UnityEngine;

public class GARNORENResolutionUpdater : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Kept across scene loads so the check runs every frame in every scene.
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () 
	{
		GARNORENResolutionHandler.CheckResolutionUpdate();
	}
}
