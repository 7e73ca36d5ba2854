/*
 * Spawns text toasts as children of this object, optionally after a delay, through a static
 * reference to the last instance that ran Awake.
 */
using UnityEngine;
using System.Collections;

public class LabelToastCreator : MonoBehaviour
{
    public LabelToast ToastPrefab;

    static LabelToastCreator self = null;

    void Awake()
    {
        self = this;
    }

    IEnumerator delaySpawn(string text, float timing, float delay)
    {
        yield return new WaitForSeconds(delay);

        // Uses the static instance, not necessarily the one running this coroutine.
        self._SpawnToast(text, timing);

        yield return null;
    }

    void _SpawnToast(string toastText, float timing)
    {
        LabelToast toast = Instantiate(ToastPrefab) as LabelToast;

        toast.transform.parent = transform;
        // Reset after parenting so the toast sits at this object's origin at unit scale.
        toast.transform.localScale = Vector3.one;
        toast.transform.localPosition = Vector3.zero;

        toast.StartToast(toastText, timing);
    }

    public void SpawnToast(string toastText)
    {
        // Shows the toast with timing 1.0 and no delay.
        SpawnToast(toastText, 1.0f, 0f);
    }

    public static void SpawnToast(string text, float timing, float delay = 0f)
    {
        if(self == null)
        {
            // Calls made before any Awake are logged and dropped.
            Debug.LogError("TOAST NOT CREATED YET");
            return;
        }

        self.StartCoroutine(self.delaySpawn(text, timing, delay));
    }
}
