/*
 * Component holding one OKCancelDialog reference for other scripts to reach.
 */
using UnityEngine;

public class Dialogs : MonoBehaviour {
	
	
	public OKCancelDialog okCancel;
}
