using UnityEngine;

/// <summary>
/// Holds the rail colliders that a level can give to the camera follower by index.
/// </summary>
public class CameraTrakerManager : MonoBehaviour {

    public EdgeCollider2D[] floors = new EdgeCollider2D[2];

	// Use this for initialization
	void Start ()
    {
        
	}

    public EdgeCollider2D getNextFloor(int index)
    {
        return floors[index];
    }

	// Update is called once per frame
	void Update ()
    {
        
	}
}
