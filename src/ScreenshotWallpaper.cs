using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public class ScreenshotWallpaper : MonoBehaviour {
	
	public Camera guiCam;
	private UILabel logger;
	
	/// <summary>
	/// Yields one frame and does nothing else.
	/// </summary>
	IEnumerator ScreenshotTaking()
	{
		yield return null;
	}
	
	
	void OnClick()
	{
		// Started by name, so the coroutine name must match this string.
		StartCoroutine("ScreenshotTaking");
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
