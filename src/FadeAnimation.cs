/*
 * Pulses a CanvasGroup's alpha up and down in a coroutine and holds at each end for delay seconds,
 * until stopAnimation sets the flag that the loop checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeAnimation : MonoBehaviour
{
    public float speed = 0.1f;
    public float delay = 1;
    public bool autoStart;

    private bool stop;

    void Start()
    {
        if (autoStart)
        {
            fadeInAndOut();
        }
    }

    /// <summary>
    /// Each call stops the last coroutine before starting another, so repeated calls don't stack.
    /// </summary>
    public void fadeInAndOut()
    {
        StopAllCoroutines();
        stop = false;
        StartCoroutine(coroutineFadeInOut());
    }

    public void stopAnimation()
    {
        stop = true;
    }

    IEnumerator coroutineFadeInOut()
    {
        bool isMax = false;
        float del = 0;
        // stop is read once per frame, so the loop ends on the frame after stopAnimation and then
        // leaves alpha at 1.
        while (!stop)
        {
            if (!isMax)
            {
                GetComponent<CanvasGroup>().alpha += speed * Time.deltaTime;
                // Hold time only builds while alpha is at the top. With speed 0.1, rising from 0
                // takes ten seconds, and the default delay then holds it for one more second.
                if (GetComponent<CanvasGroup>().alpha >= 1)
                {
                    del += Time.deltaTime;
                }
                if (del > delay)
                {
                    del = 0;
                    isMax = true;
                }
            }
            else
            {
                GetComponent<CanvasGroup>().alpha -= speed * Time.deltaTime;
                if (GetComponent<CanvasGroup>().alpha <= 0)
                {
                    del += Time.deltaTime;
                }
                if (del > delay)
                {
                    del = 0;
                    isMax = false;
                }
            }
            yield return null;
        }
        GetComponent<CanvasGroup>().alpha = 1;
    }
}
