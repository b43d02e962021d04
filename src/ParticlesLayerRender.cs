using UnityEngine;

/// <summary>
/// Also runs in the editor, so changes to LayerName or Index show without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class ParticlesLayerRender : MonoBehaviour {
	public int Index;
	public string LayerName = "Particles";

	// Use this for initialization
	void Start () {
		particleSystem.renderer.sortingLayerName = LayerName;
		particleSystem.renderer.sortingOrder = Index;
	}
	
	// Update is called once per frame
	void Update () {
		particleSystem.renderer.sortingLayerName = LayerName;
		particleSystem.renderer.sortingOrder = Index;
	}
}
