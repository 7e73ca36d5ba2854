/*
 * Scales this object's transform so a layout authored at VirtualWidth×VirtualHeight follows the
 * current screen size, recomputed every frame and in the editor too; Start calls Update so the
 * scale is set before the first frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoLayerScale : MonoBehaviour {
	public enum ScaleType {
		Crop,
		Fill,
		Fit
	}
    public int VirtualWidth;
    public int VirtualHeight;
	public bool ShouldScaleZ;
    public ScaleType Scale;
	// Use this for initialization
	void Start () {
        Update();
	}
	
	// Update is called once per frame
	void Update () {
        float xAxis = 1.0f;
        float yAxis = 1.0f;
		float zAxis = 1.0f;

        switch (Scale)
        {
            case ScaleType.Crop:
			// Crop uses the larger ratio so the layout covers the screen and overflows on one
			// axis; e.g. a 1920×1080 screen against 1024×768 gives 1.875 and 1.406, so both axes
			// get 1.875.
			float xRatio = (float)Screen.width/VirtualWidth;
		 	float yRatio =(float)Screen.height/VirtualHeight;
			float max = (xRatio>yRatio) ? xRatio : yRatio;
                xAxis = max;
                yAxis = max;

			if(ShouldScaleZ)
			{
				zAxis = max;
			}

                break;

            case ScaleType.Fill:
                // Fill stretches each axis on its own, so the aspect ratio is not kept and Z is
                // never scaled.
                float xScale = (float)Screen.width / VirtualWidth;
                float yScale = (float)Screen.height / VirtualHeight;

                xAxis = xScale;
                yAxis = yScale;
                break;

            case ScaleType.Fit:

			float xPer = (float)Screen.width/VirtualWidth;
			float yPer =(float)Screen.height/VirtualHeight;
			// Fit uses the smaller ratio so the whole layout stays visible; the example above
			// gives 1.406 on both axes.
			float min = (xPer<yPer) ? xPer : yPer;
			xAxis = min;
			yAxis = min;
			
			if(ShouldScaleZ)
			{
				zAxis = min;
			}

                break;
        }
        transform.localScale = new Vector3(xAxis, yAxis, zAxis);
	}
}
