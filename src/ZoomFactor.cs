/*
 * In the editor, renames its object to show its Zoom value.
 */
using UnityEngine;

public class ZoomFactor : MonoBehaviour {
    public float Zoom = 6f;

    void OnDrawGizmos()
    {
        if (name != "zoom: " + Zoom)
            name = "zoom: " + Zoom;
    }
}
