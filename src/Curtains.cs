/*
 * Drives a full-screen fade sprite between scenes: each instance registers itself in Start as the
 * static current curtain and fades in, raising OnCurtainsFinished once clear. The static calls
 * TransitionTo and FadeThen fade the current curtain out, then load a scene or run a callback. The
 * fade-out clears the static reference, so another curtain must run Start before the next call can
 * animate. With pauseDuringTransition set, timeScale is held at 0 during a fade, which still
 * advances because it steps on unscaled time.
 */
using System;
using System.Collections;
using UnityEngine;

public class Curtains : MonoBehaviour
{
    public delegate void OnComplete();
    public event OnComplete OnCurtainsFinished;

    /// <summary>
    /// The last curtain to run Start; null before any has started and after a fade-out finishes.
    /// </summary>
    private static Curtains currentCurtains;

    private static float curtainSpeed = 1.5f;

    public bool pauseDuringTransition = true;

    public static void TransitionTo(string sceneName)
    {
        if (currentCurtains != null)
        {
            // Stopping coroutines cancels a running fade-in, whose OnCurtainsFinished then never
            // fires.
            currentCurtains.StopAllCoroutines();
            currentCurtains.StartCoroutine(currentCurtains.fadeOut(() => {
                Application.LoadLevel(sceneName);
            }));
        }
        else
        {
            // Without a curtain the scene still loads, just without a fade.
            Debug.LogError("Curtains not current set");
            Application.LoadLevel(sceneName);
        }
    }

    public static void SetText(string nText)
    {
        if(currentCurtains != null)
        {
            UILabel cLabel = currentCurtains.GetComponentInChildren<UILabel>();
            if (cLabel != null)
            {
                cLabel.text = nText;
            }
        }
    }

    public static void FadeThen(Action then)
    {
        if (currentCurtains != null)
        {
            currentCurtains.StopAllCoroutines();
            currentCurtains.StartCoroutine(currentCurtains.fadeOut(then));
        }
        else
        {
            Debug.LogError("Curtains not current set");
            if (then != null)
            {
                then();
            }
        }
    }

    IEnumerator fadeOut(System.Action then)
    {
        if (pauseDuringTransition)
        {
            Time.timeScale = 0f;
        }

        float alpha = 0f;

        UISprite cSprite = GetComponent<UISprite>();
        if (cSprite != null)
        {
            cSprite.alpha = alpha;
        }

        yield return null;

        while (alpha < 1f)
        {
            // Alpha rises by curtainSpeed per unscaled second, so a full fade takes about 1 / 1.5
            // ≈ 0.67 s.
            alpha = Mathf.Clamp01(alpha + (Mathf.Min(Time.unscaledDeltaTime, 50f) * curtainSpeed));
            if (cSprite != null)
            {
                cSprite.alpha = alpha;
            }
            yield return null;
        }

       if(pauseDuringTransition)
        {
            Time.timeScale = 1.0f;
        }

        // Cleared before the callback runs, so the callback sees no current curtain.
        currentCurtains = null;

        if (then != null)
        {
            then();
        }
        yield return null;
    }

    IEnumerator fadeIn()
    {
        if (pauseDuringTransition)
        {
            Time.timeScale = 0f;
        }
        float alpha = 1f;

        UISprite cSprite = GetComponent<UISprite>();
        if (cSprite != null)
        {
            cSprite.alpha = alpha;
        }

        // Holds full opacity for five frames before the fade-in starts.
        for (int t = 0; t < 5; t++)
        {
            yield return null;
        }

        while (alpha > 0f)
        {
            alpha = Mathf.Clamp01(alpha - (Mathf.Min(Time.unscaledDeltaTime, 50f) * curtainSpeed));
            if (cSprite != null)
            {
                cSprite.alpha = alpha;
            }
            yield return null;
        }

        if (pauseDuringTransition)
        {
            Time.timeScale = 1.0f;
        }

        if(OnCurtainsFinished != null)
        {
            OnCurtainsFinished();
        }

        yield return null;
    }

	// Use this for initialization
	void Start ()
    {
        currentCurtains = this;
        StartCoroutine(fadeIn());
	}
}
