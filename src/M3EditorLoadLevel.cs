/*
 * At start, finds the M3EditorScript on the object named Editor and keeps it with a level prefab
 * field.
 */
using UnityEngine;

public class M3EditorLoadLevel : MonoBehaviour {

	public GameObject newLevel;
	M3EditorScript editor;

	// Use this for initialization
	void Start () {
		editor = GameObject.Find("Editor").GetComponent<M3EditorScript>();
	}
	
}
