/*
 * Scrolls a UI texture sideways by shifting its UV rect every frame.
 */
using UnityEngine;

public class ScrollTexture : MonoBehaviour
{
    private UITexture texture;
    private float offset;
    private float rotate;
    
    private float scrollSpeed = 0.5f;

    void Start ()
    {
        texture = GetComponent<UITexture>();
    }

    void Update ()
    {
        // At speed 0.5 the offset grows by 0.05 UV units per second.
        offset += Time.deltaTime * scrollSpeed/10f;
        texture.uvRect = new Rect(offset,0,1,1);
    }
}
