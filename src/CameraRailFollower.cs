/*
 * Keeps the main camera's height on a rail given by an EdgeCollider2D. Each LateUpdate finds the
 * two rail points around the camera's x and sets y on the straight line between them. It also runs
 * in the editor, where OnDrawGizmos re-reads the points. After the collider is swapped, GetPoints
 * must be called again, because the cached points stay in use until then.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraRailFollower : MonoBehaviour
{ 
    private const float EPSILON = 0.000001f;
    public EdgeCollider2D EdgeCollider2D;

    private Camera cam;
    private int leftBorderId;
    private int rightBorderId;
    private Vector2[] points;

    public bool debug = false;

	// Use this for initialization
	void Awake()
    {
        cam = Camera.main;
	}

    void Start()
    {
        GetPoints();
    }

    public void LateUpdate()
    {
        lookForBorder();

        Vector3 pos = cam.transform.position;
        pos.y = calculateY();
        cam.transform.position = pos;

        if(debug)
        {
            cam.orthographicSize += 0.001f;
            if(cam.orthographicSize > 8f)
            {
                cam.orthographicSize = 7f;
            }
        }
    }

    public void OnDrawGizmos()
    {
        GetPoints();
    }

    public void GetPoints()
    {
        // Points move to world space by adding only the collider object's position; its rotation
        // and scale are not applied.
        points = EdgeCollider2D.points;
        for (int i = 0; i < points.Length; i++)
        {
            points[i].x += EdgeCollider2D.gameObject.transform.position.x;
            points[i].y += EdgeCollider2D.gameObject.transform.position.y;
        }
    }

    /// <summary>
    /// The scan assumes points are sorted by rising x. Left of the first point or past the last
    /// one, both borders are that end point, so the camera takes its height.
    /// </summary>
    private void lookForBorder()
    {
        float x = cam.transform.position.x;
        int i = 0;
        
        while (i < points.Length && points[i].x <= x) i++;
        
        leftBorderId = System.Math.Max(i-1, 0);
        rightBorderId = System.Math.Min(i, points.Length-1);
    }

    public float calculateY()
    {
        // Equal heights return directly, which also covers both borders being the same end point
        // and avoids dividing by a zero x span.
        if (System.Math.Abs(points[leftBorderId].y - points[rightBorderId].y) < EPSILON)
        {
            return points[leftBorderId].y;
        }
        
        // This is the line through both borders: points (0,0) and (10,5) give a = 0.5 and b = 0,
        // so a camera x of 4 gives a y of 2.
        float a = (points[rightBorderId].y - points[leftBorderId].y) / (points[rightBorderId].x - points[leftBorderId].x);
        float b = points[leftBorderId].y - a * points[leftBorderId].x;
        
        float y = a * cam.transform.position.x + b;

        return y;
    }
}
