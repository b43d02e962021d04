/*
 * Sets the main camera's orthographic size by interpolating between zoom markers placed as child
 * objects, each carrying a ZoomFactor. GetFactors sorts the children's x positions through a
 * SortedDictionary into parallel arrays. Every Update then finds the markers around the camera's x
 * and places the size on the line between their factors. In play mode, markers are read once in
 * Start, so moving them later has no effect. In the editor, OnDrawGizmos rebuilds them each time.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ZoomFactorsManager : MonoBehaviour
{
    private const float EPSILON = 0.000001f;

    private Camera cam;
    private SortedDictionary<float, float> posFacDict;
    private float[] factors;
    private float[] positions;
    private int leftBorderId;
    private int rightBorderId;

	// Use this for initialization
	void Awake()
    {
        cam = Camera.main;
	}

    void Start()
    {
        GetFactors();
        lookForBorder();
        cam.orthographicSize = calculateZoomFactor();
    }

    private void GetFactors()
    {
        posFacDict = new SortedDictionary<float, float>();
        int count = transform.childCount;
        factors = new float[count];
        positions = new float[count];

        int i = 0;
        foreach (Transform child in transform)
        {
            ZoomFactor fac = child.gameObject.GetComponent<ZoomFactor>();
            // Two children at the same x make Add throw, because the dictionary keys must be
            // unique.
            posFacDict.Add(child.position.x, fac.Zoom);
            i++; 
        }
        
        i = 0;
        foreach (KeyValuePair<float, float> pf in posFacDict)
        {
            positions[i] = pf.Key;
            factors[i] = pf.Value;
            i++;
        }
        posFacDict.Clear();
        posFacDict = null;
    }

    void OnDrawGizmos()
    {
        GetFactors();
        lookForBorder();
        cam.orthographicSize = calculateZoomFactor();
    }

    void Update()
    {
        lookForBorder();
        cam.orthographicSize = calculateZoomFactor();
    }

    /// <summary>
    /// Left of the first marker or past the last one, both borders are that end marker, so the
    /// zoom stays at its factor.
    /// </summary>
    private void lookForBorder()
    {
        float x = cam.transform.position.x;
        int i = 0;

        while (i < positions.Length && positions[i] <= x) i++;

        leftBorderId = System.Math.Max(i - 1, 0);
        rightBorderId = System.Math.Min(i, positions.Length - 1);
    }

    private float calculateZoomFactor()
    {
        // Equal factors return directly, which also covers both borders being the same end marker
        // and avoids dividing by zero.
        if (System.Math.Abs(factors[leftBorderId] - factors[rightBorderId]) < EPSILON)
        {
            return factors[leftBorderId];
        }

        // Markers at x 0 with zoom 6 and at x 10 with zoom 8 give a = 0.2 and b = 6, so a camera
        // at x 5 gets a size of 7.
        float a = (factors[rightBorderId] - factors[leftBorderId]) / (positions[rightBorderId] - positions[leftBorderId]);
        float b = factors[leftBorderId] - a * positions[leftBorderId];

        float y = a * cam.transform.position.x + b;

        return y;
    }
}
