/*
 * Fades a named colour property on an object's renderer material, and optionally on all of its
 * descendants, from one colour to another over a set time.
 */
using UnityEngine;

public class ColorLerper : MonoBehaviour
{
    private Color iniColor;
    private Color finalColor;
    private float duration;
    private string colorMaterial;
    private bool applyToDescendants;

    /// <summary>
    /// Progress runs from 0 to 1, and Update advances it by deltaTime/duration; a 2-second lerp at
    /// 50 frames per second steps by 0.01.
    /// </summary>
    private float normTime;
	
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing happens until Lerp sets a positive duration. The colour is applied before
        // normTime advances, so the last frame uses a value just under 1.
        if (duration > 0 && normTime < 1)
        {
            Color lerpedColor = Color.Lerp(iniColor, finalColor, normTime);
            SetLerpedColor(gameObject, lerpedColor);

            normTime += Time.deltaTime / duration; 
        }
    }

    public void Lerp(Color iniColor, Color finalColor, float duration, string colorMat, bool applyToDescendants)
    {
        this.iniColor = iniColor;
        this.finalColor = finalColor;
        this.duration = duration;
        this.colorMaterial = colorMat;
        this.applyToDescendants = applyToDescendants;
        normTime = 0;
    }

    private void SetLerpedColor(GameObject parent, Color lerpedColor)
    {
        if (parent.gameObject.renderer != null)
        {

            parent.gameObject.renderer.material.SetColor(colorMaterial, lerpedColor);
        } 

        if (applyToDescendants)
        {
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                GameObject childGO = parent.transform.GetChild(i).gameObject;

                SetLerpedColor(childGO, lerpedColor);
            }
        }
	}
}
