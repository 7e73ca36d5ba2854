/*
 * Button handler that makes its brush prefab the editor's current brush on OnClick.
 */
using UnityEngine;

public class M3EditorSetBrush : MonoBehaviour {

	public M3EditorScript editor;
	public GameObject brush;

	void OnClick()
	{
		editor.SetBrush( brush );
	}
}
