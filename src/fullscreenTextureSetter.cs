/*
 * Each frame, scales this object up by 7 percent when the screen's aspect ratio is 5:4, and back
 * to unit scale for any other ratio.
 */
using UnityEngine;

public class fullScreenTextureSetter : MonoBehaviour
{
    private UITexture targetTex;

    void Update()
    {
        if (!targetTex)
        {
            targetTex = gameObject.GetComponent<UITexture>();
        }

        Vector2 aspect = AspectRatio.GetAspectRatio(Screen.width, Screen.height);

        if (aspect.x == 5 && aspect.y == 4)
        {
            gameObject.transform.localScale = new Vector3(1.07f, 1.07f, 1.07f);
        }
        else
        {
            gameObject.transform.localScale = Vector3.one;
        }
    }
}
