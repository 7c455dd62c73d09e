/*
 * Draws a full-screen texture in OnGUI whose alpha moves by fadeDir times fadeSpeed per second,
 * clamped to 0..1. The object starts opaque and fades out. BeginFade reverses the direction, and
 * each scene load restarts the fade to transparent.
 */
using UnityEngine;

public class __Fade : MonoBehaviour
{

    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.8f;

    /// <summary>
    /// A lower GUI.depth draws on top, so the fade covers other OnGUI content.
    /// </summary>
    private int drawDepth = -1000;
    private float alpha = 1.0f;
    private int fadeDir = -1;

    void OnGUI()
    {
        // At 0.8 per second, a full fade takes about 1.25 seconds. OnGUI can run more than once
        // per frame, which can make it quicker.
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }

   public float BeginFade(int direction) //-1 = Towards a transparent screen , 1 = Towards Black
    {
        fadeDir = direction;
        return (fadeSpeed);
    }

    void OnLevelWasLoaded()
    {
        BeginFade(-1);
    }
}
