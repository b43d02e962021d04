/*
 * Parallax for background planes. After all updates each frame, each plane moves away from its
 * start position by the camera's offset from its own start, scaled by the plane's factor minus
 * one. The sky is kept centered on the camera and scaled with its orthographic size.
 * ExecuteInEditMode also runs this in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlaneManager : MonoBehaviour {

	public bool scaleCorrection = true;
	public Transform cam;
	public Transform sky;

	public Transform[] planes = new Transform[5];
	public float[] factors = new float[5];

	private Vector3 camDefaultPosition;

	private Vector3[] defaultPositions;
	private int planeLength;
	private Vector3 newPosition;
	private Vector3 previousCamPos;

	public float SkyCamSizeReference = 6.0f;
	private Vector3 newScale;


	// Use this for initialization
	void Start () {
		newPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		newScale = new Vector3 (0.0f, 0.0f, 0.0f);


		camDefaultPosition = cam.position;
		planeLength = planes.Length;
		defaultPositions = new Vector3[planeLength];
		// Start positions are captured here. factors is read with the same indices, so it must be
		// at least as long as planes.
		for (int i = 0; i < planeLength; ++i) {
			defaultPositions[i] = planes[i].position;
		}

		if(!cam) {
			Debug.Log("camera not set");
		}
	}
	
	// LateUpdate is called once per frame after all update
	void LateUpdate () {
		//move plane
		for (int i = 0; i < planeLength; ++i) {
			// A camera move of +10 gives an offset of -10. Factor 0 moves the plane +10, with the
			// camera; factor 0.5 moves it +5, at half speed; factor 1 leaves it fixed in the
			// world.
			float x = defaultPositions[i].x + ((camDefaultPosition.x - cam.position.x) * ((factors[i] * 1) - 1));	

			newPosition.Set(x, planes[i].position.y, planes[i].position.z);
			planes[i].position = newPosition;
		}
		moveSky ();
		previousCamPos = cam.position;
	}

	void moveSky() {
		newPosition = sky.position;
		newPosition.x = cam.position.x;
		newPosition.y = cam.position.y;
		// The sky is kept at z 20, behind the planes.
		newPosition.z = 20;

		newScale.x = cam.camera.orthographicSize;
		newScale.y = cam.camera.orthographicSize;

		sky.position = newPosition;
		// The scale follows the orthographic size relative to the reference: size 6 gives scale 1
		// and size 12 gives 2.
		sky.localScale = newScale / SkyCamSizeReference;
	}
}
