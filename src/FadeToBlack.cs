/*
 * Draws a full-screen texture over other GUI, using fadeValue as its alpha. The screen can be set
 * to black at once, cleared at once, or faded either way over a number of seconds by the fade
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class FadeToBlack : MonoBehaviour
{
    private float fadeValue;
    public Texture2D fadeTex;

    private static FadeToBlack instance;

    void Awake()
    {
        fadeTex = Resources.Load("blackScreen") as Texture2D;
    }

    void OnGUI()
    {
        // GUI with a lower depth is drawn above GUI with a higher depth, so this overlay covers
        // other OnGUI scripts.
        GUI.depth = -1000;
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, fadeValue);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTex);
        // Alpha is put back to 1, so GUI drawn later in the same pass is not faded.
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1.0f);
    }

    public void fadeToBlack(float time = 2.0f)
    {
        StartCoroutine(fade(time, 0.0f, 1.0f));
    }

    /// <summary>
    /// Progress is the fraction of the time used up. With time 2 and 0.5 s gone, t is 0.25, and
    /// fadeValue is a quarter of the way from 'from' to 'to'. Two fades running at once both write
    /// fadeValue every frame.
    /// </summary>
    IEnumerator fade(float time, float from, float to)
    {
        float originalTime = time;
        // The loop ends before reaching 1 - 0 = full, so the target value is written after it.
        while (time > 0)
        {
            fadeValue = Mathf.Lerp(from, to, (1 - (time / originalTime)));
            time -= Time.deltaTime;
            yield return null;
        }
        fadeValue = to;
    }

    public void unFade(float time = 2.0f)
    {
        StartCoroutine(fade(time, 1.0f, 0.0f));
    }

    public void setToBlack()
    {
        fadeValue = 1f;
    }

    public void setToTransparent()
    {
        fadeValue = 0.0f;
    }
}
