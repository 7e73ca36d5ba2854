/*
 * Passes this object's hover events to its direct parent; a parent without a handler is ignored.
 */
using UnityEngine;

public class NotifyParentOnHover : MonoBehaviour
{

	void OnHover(bool isOver)
	{
		transform.parent.SendMessage("OnHover", isOver, SendMessageOptions.DontRequireReceiver);
	}

}
