/*
 * Handles a hidden object in the scene. The first click while the component is enabled marks it
 * found, reports its Token to LevelController, flashes it and plays its sound. OnTweenComplete
 * then parents it to the main camera and flies it to the screen center. After CenterDisplayTime it
 * goes to the top-left corner, where the menu button bounces and the object is destroyed. All its
 * tweens ignore the time scale.
 */
using UnityEngine;

[RequireComponent(typeof(InteractiveObject))]
[RequireComponent(typeof(ObjectFlasher))]
[RequireComponent(typeof(SpriteRenderer))]
public class HiddenObjectInGame : MonoBehaviour
{
	private AudioSource _source;
	public AudioClip SoundTrack;
	public string Token = "ENTER_TOKEN_HERE";
	public float CenterDisplayTime = 1;
	public float GotoCenterScreenTime = 0.4f;
	public float GotoPurseTime = 0.4f;

    private bool _found = false;

    private ObjectFlasher objectFlasher;
    private SpriteRenderer spriteRenderer;

    #region MonoBehaviour Functions

	private void Start()
	{
		objectFlasher = GetComponent<ObjectFlasher>();
		spriteRenderer = GetComponent<SpriteRenderer>();

		iTween.Init(this.gameObject);
	}

    void Update()
    {
        
    }

	private void OnMouseUp()
	{
        if (!_found && this.enabled)
        {
            _found = true;
            iTween.Stop(gameObject);
            // iTween.Stop ends any tweens still running on the object before the flasher starts.
            objectFlasher.StartTween(true);

            LevelController.instance.HiddenObjectFound(Token);

            if (_source == null)
            {
                _source = gameObject.AddComponent("AudioSource") as AudioSource;
				_source.minDistance = 2.5f;
				_source.maxDistance = 5f;
            }

            _source.clip = SoundTrack;
            _source.Play();
        }
	}
	
    #endregion

    private void OnTweenComplete()
	{
        // Continues only once the object has been found or the component is disabled.
        if (!_found && this.enabled)
        {
		    return;
        }

		Debug.Log("OnTweenComplete HiddenObjectGame");

		

		spriteRenderer.sortingLayerName = "UI";
		// Keeping the world position while parenting to the camera lets the following local tweens
		// work in camera space, where 0,0 is the view center.
		gameObject.transform.SetParent(Camera.main.transform, true);

		GotoScreenCenter();
	}

	private void GotoScreenCenter()
	{
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "y", 0f, "time", GotoCenterScreenTime, "islocal", true, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "GotoPurseAnimation", "ignoretimescale", true));
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(Camera.main.orthographicSize * 0.3f, Camera.main.orthographicSize * 0.3f), "time", GotoCenterScreenTime, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true));
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", GotoCenterScreenTime, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true));
	}

	private void GotoPurseAnimation()
	{
		Vector2 targetPosition = new Vector2();
		float width = Camera.main.orthographicSize * 0.15f;
		float height = Camera.main.orthographicSize * Screen.width / Screen.height * 0.15f;
		// Targets a point one width in from the left edge and one height down from the top of the
		// orthographic view; with size 5 at 1920x1080, x is -8.89 + 0.75 = -8.14 and y is 5 - 1.33
		// = 3.67.
		targetPosition.x = -Camera.main.orthographicSize * Screen.width / Screen.height + width;
		targetPosition.y = Camera.main.orthographicSize - height;

        iTween.MoveTo(this.gameObject, iTween.Hash("x", targetPosition.x, "y", targetPosition.y, "delay", CenterDisplayTime, "time", GotoPurseTime, "islocal", true, "ignoretimescale", true, "oncompletetarget", LevelController.instance.gameObject, "oncomplete", "BouncesBtnMenu"));
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(0.2f, 0.2f), "delay", CenterDisplayTime, "time", GotoPurseTime, "oncomplete", "DestroObject", "ignoretimescale", true));
	}

	private void DestroObject()
	{
		Destroy(this.gameObject);
	}

}
