using UnityEngine;

namespace Match3
{
	/// <summary>
	/// A board cursor under the level: the grid controller puts it on a gem or out of view.
	/// </summary>
	public class CursorBehaviour : MonoBehaviour
	{
		// Only x and y follow the gem, so the cursor keeps its own depth.
		public void Show(Vector3 pos)
		{
			transform.position = new Vector3(pos.x, pos.y, transform.position.z);
		}

		// Far outside the board, where CreateLevel places it at the start.
		public void Hide()
		{
			transform.position = new Vector3(100, 100, 0);
		}
	}
}
