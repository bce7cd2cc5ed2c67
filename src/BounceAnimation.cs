/*
 * Animates a UI element's scale with coroutines: bounceIn settles it at defaultScale, and
 * bounceOut takes it to zero or the enlarged size and then deactivates the GameObject. Each public
 * call first stops any running coroutine, so a new call restarts from its own fixed starting
 * scale. Both calls set playing, which is cleared only when a sequence finishes or when
 * stopAnimation snaps the element back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scales a RectTransform from zero or an enlarged size to defaultScale and back, with an optional
/// overshoot. defaultScale is the RectTransform's scale when the object wakes, unless setDefaultScale
/// sets another.
/// </summary>
public class BounceAnimation : MonoBehaviour
{
    public float speed = 5;
    public float bounceDistance = 2;

    private Vector2 defaultScale;

    private bool playing;

    void Awake()
    {
        setDefaultScale(GetComponent<RectTransform>().localScale);
    }

    public void setDefaultScale(Vector2 _defaultScale)
    {
        defaultScale = _defaultScale;
        // Keeping bounceDistance at 1 or more makes multiplying by it enlarge and dividing by it
        // shrink, and keeps it from being zero as a divisor.
        if (bounceDistance < 1)
        {
            bounceDistance = 1;
        }
    }

    public void bounceIn(bool membesar, bool isBouncing)
    {
        StopAllCoroutines();
        playing = true;
        // With membesar true, the element grows from nothing; with false, it starts enlarged and
        // shrinks back.
        if (membesar)
        {
            GetComponent<RectTransform>().localScale = Vector2.zero;
        }
        else
        {
            GetComponent<RectTransform>().localScale = defaultScale * bounceDistance;
        }

        StartCoroutine(coroutineBounce(membesar, isBouncing));
    }

    public void bounceOut(bool membesar, bool isBouncing)
    {
        StopAllCoroutines();
        playing = true;

        Vector2 newScale;
        // With membesar false, the element ends at zero; with true, it ends at defaultScale *
        // bounceDistance.
        if (!membesar)
        {
            newScale = Vector2.zero;
        }
        else
        {
            newScale = defaultScale * bounceDistance;
        }

        StartCoroutine(coroutineBounceOut(newScale, membesar, isBouncing));
    }

    public bool isPlaying()
    {
        return playing;
    }

    public void stopAnimation()
    {
        StopAllCoroutines();
        GetComponent<RectTransform>().localScale = defaultScale;
        playing = false;
    }

    IEnumerator coroutineBounce(bool membesar, bool isBouncing)
    {
        // The optional first phase overshoots past defaultScale in the direction of travel. For
        // example, with defaultScale (1,1) and bounceDistance 2, membesar true goes 0 → (2,2) →
        // (1,1), and membesar false goes (2,2) → (0.5,0.5) → (1,1).
        if (isBouncing)
        {
            Vector2 bounceScale;
            if (membesar)
            {
                bounceScale = defaultScale * bounceDistance;
            }
            else
            {
                bounceScale = defaultScale / bounceDistance;
            }

            // MoveTowards never passes its target, so the loop ends for any positive speed; this
            // phase moves speed scale units per second.
            while (Vector2.Distance(GetComponent<RectTransform>().localScale, bounceScale) > 0.0001f)
            {
                GetComponent<RectTransform>().localScale = Vector2.MoveTowards(GetComponent<RectTransform>().localScale, bounceScale, speed * Time.deltaTime);
                yield return null;
            }
        }

        // The settling phase runs at twice the speed.
        while (Vector2.Distance(GetComponent<RectTransform>().localScale, defaultScale) > 0.0001f)
        {
            GetComponent<RectTransform>().localScale = Vector2.MoveTowards(GetComponent<RectTransform>().localScale, defaultScale, speed * 2 * Time.deltaTime);
            yield return null;
        }
        // Snapping removes the leftover gap under the 0.0001 tolerance.
        GetComponent<RectTransform>().localScale = defaultScale;
        playing = false;
    }

    IEnumerator coroutineBounceOut(Vector2 newScale, bool membesar, bool isBouncing)
    {
        // Before leaving, the element first swings the opposite way: shrinking out grows to
        // defaultScale * bounceDistance, and growing out dips to defaultScale / bounceDistance.
        if (isBouncing)
        {
            Vector2 bounceScale;
            if (membesar)
            {
                bounceScale = defaultScale / bounceDistance;
            }
            else
            {
                bounceScale = defaultScale * bounceDistance;
            }

            while (Vector2.Distance(GetComponent<RectTransform>().localScale, bounceScale) > 0.0001f)
            {
                GetComponent<RectTransform>().localScale = Vector2.MoveTowards(GetComponent<RectTransform>().localScale, bounceScale, speed * Time.deltaTime);
                yield return null;
            }
        }

        while (Vector2.Distance(GetComponent<RectTransform>().localScale, newScale) > 0.0001f)
        {
            GetComponent<RectTransform>().localScale = Vector2.MoveTowards(GetComponent<RectTransform>().localScale, newScale, speed * 2 * Time.deltaTime);
            yield return null;
        }

        GetComponent<RectTransform>().localScale = newScale;
        playing = false;
        // Deactivating hides the element once it has reached its end scale.
        gameObject.SetActive(false);
    }
}
