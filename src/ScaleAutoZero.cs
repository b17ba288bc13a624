/*
 * Enlarges a UI element as its x position plus its parent's x nears zero. The scale peaks at 1.05
 * at the center and falls linearly to 0.6 at 200 units either side. Start caches both
 * RectTransforms, and Update rescales every frame.
 */
using UnityEngine;

public class ScaleAutoZero : MonoBehaviour
{
    private RectTransform curRectTransform;
    private RectTransform parentRectTransform;
    private float defaultScale = 0.6f;
    private float maxAddScale = 0.45f;
    private float scaleDistance = 200f;
    // Use this for initialization
    void Start() 
    {
        curRectTransform = transform.GetComponent<RectTransform>();
        parentRectTransform = transform.parent.GetComponent<RectTransform>();
    }
	
    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        float curXPos = curRectTransform.localPosition.x + parentRectTransform.localPosition.x;
        if (curXPos < scaleDistance && curXPos > -scaleDistance) 
        {
            // Example: a curXPos of 100 gives 0.6 + 0.45 × (1 − 0.5) = 0.825. At the ±200 edges
            // the else branch takes over with the same 0.6.
            float scale = defaultScale + maxAddScale * (1f - Mathf.Abs(curXPos / scaleDistance));
            curRectTransform.localScale = new Vector2(scale, scale);
        }
        else
        {
            curRectTransform.localScale = new Vector2(defaultScale,defaultScale);
        }
    }
}
