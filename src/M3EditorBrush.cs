/*
 * Holds the editor's current brush prefab, which M3EditorScript reads and writes through
 * m_CurrentBrush.
 */
using UnityEngine;

public class M3EditorBrush : MonoBehaviour {

	public GameObject m_Brush;	
	
}
