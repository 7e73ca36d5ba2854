/*
 * Gives a mesh renderer, or else a particle system's renderer, its own copy of the shared material
 * with the configured render queue. The copy is destroyed together with the component.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour {
    /// <summary>
    /// 3000 is Unity's Transparent queue.
    /// </summary>
    public int renderQueue = 3000;

    private Material mMat;

    void Start()
    {
        Renderer r = renderer;
        if (r == null)
        {
            ParticleSystem ps = GetComponent<ParticleSystem>();
            if (ps != null)
            {
                r = ps.renderer;
            }
        }

        if (r != null)
        {
            // Copying leaves the shared material, and every other renderer using it, unchanged.
            mMat = new Material(r.sharedMaterial);
            mMat.renderQueue = renderQueue;

            r.material = mMat;
        }
    }

    void OnDestroy()
    {
        if (mMat != null)
        {
            // Materials made with new are not freed along with the object, so the copy is
            // destroyed here.
            Destroy(mMat);
        }
    }
}
