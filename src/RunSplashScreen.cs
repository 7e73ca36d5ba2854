/*
 * Shows each splash image in turn behind a cover that fades out and back in, then loads
 * TargetScene; a click or key press cuts short the remaining holds.
 */
using UnityEngine;
using System.Collections;

public class RunSplashScreen : MonoBehaviour
{
    public string TargetScene;
    public UITexture[] splashImages;
    public UITexture splashCover;
    bool cancelSplash;

    public IEnumerator runSplash()
    {
        foreach (UITexture cSplash in splashImages)
        {
            cSplash.color = new Color(1f, 1f, 1f, 1f);
            splashCover.color = new Color(1f, 1f, 1f, 1f);

            // Waits one second with the cover fully opaque before revealing the image.
            yield return new WaitForSeconds(1f);

            float timer = 2.5f;

	        TweenAlpha.Begin(splashCover.gameObject, 0.5f, 0f);
	        // cancelSplash is never reset, so once set every remaining image skips its 2.5 s hold
	        // but still gets the opening wait and both cover fades.
	        while (timer > 0f && !cancelSplash)
            {
                timer -= Time.deltaTime;
                yield return null;
	        }

	        TweenAlpha.Begin(splashCover.gameObject, 0.5f, 1f);
	        yield return new WaitForSeconds(0.5f);
	        cSplash.color = new Color(1f, 1f, 1f, 0f);
        }
        Application.LoadLevel(TargetScene);
    }

    public void OnClick()
    {
        cancelSplash = true;
    }

    void Start()
    {
        StartCoroutine(runSplash());
    }

    void Update()
    {
        
        if (Input.anyKeyDown)
        {
            cancelSplash = true;
            
        }
    }
}
