/*
 * EditorLayerDef tags an object with a layer value from M3EditorScript.Layers. GridEditor draws a
 * gray grid in the Scene view.
 */
using UnityEngine;

public class EditorLayerDef : MonoBehaviour
{
    public M3EditorScript.Layers myLayer;
}

public class GridEditor : MonoBehaviour
{
	// Use this for initialization


	void Start ()
	{
	}
	
	// Update is called once per frame

	void Update () 
	{
	}

    void OnDrawGizmos()
    {
        for (int i = 0; i < 100; ++i)
        {
            for (int j = 0; j < 100; ++j)
            {
                Gizmos.color = Color.gray;
                Gizmos.DrawLine(new Vector3(i,0,0),new Vector3(i,100,0));
                Gizmos.DrawLine(new Vector3(0,j,0),new Vector3(100,j,0));
            }
        }
    }
}
