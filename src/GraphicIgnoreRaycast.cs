/*
 * Rejects every canvas raycast, so UI clicks pass through this object's graphics to whatever lies
 * beneath.
 */
using UnityEngine;
using UnityEngine.UI;

[HideInInspector]
public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter
{
    public float bob = 1.0f;
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return false;
    }
}
