/*
 * Fades a LineRenderer's start and end colours independently between two pairs of colours over a
 * set time; Update drives the fade after Lerp supplies the renderer and the targets.
 */
using UnityEngine;

public class LineRendererLerper : MonoBehaviour
{

    private LineRenderer lineRend;
    private Color iniStartColor;
    private Color finalStartColor;
    private Color iniEndColor;
    private Color finalEndColor;
    private float duration;

    private float normTime;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (duration > 0 && normTime < 1)
        {
            Color lerpedStartColor = Color.Lerp(iniStartColor, finalStartColor, normTime);
            Color lerpedEndColor = Color.Lerp(iniEndColor, finalEndColor, normTime);

            lineRend.SetColors(lerpedStartColor, lerpedEndColor);

            normTime += Time.deltaTime / duration;
        }
    }

    /// <summary>
    /// Calling this again restarts from normTime 0 with the new colours; a duration of 0 or less
    /// leaves Update idle.
    /// </summary>
    public void Lerp(LineRenderer lineRend, Color iniStartColor, Color finalStartColor, Color iniEndColor, Color finalEndColor, float duration)
    {
        this.lineRend = lineRend;

        this.iniStartColor = iniStartColor;
        this.finalStartColor = finalStartColor;

        this.iniEndColor = iniEndColor;
        this.finalEndColor = finalEndColor;

        this.duration = duration;
        normTime = 0;
    }
}
