using UnityEngine;

/// <summary>
/// Makes a hidden object flash: a scale up and back that ends by sending OnTweenComplete. Until it
/// is found it flashes every IdleDelay seconds.
/// </summary>
public class ObjectFlasher : MonoBehaviour {

	public float FlashScale = 1.3f;
	public float FlashTime = 0.4f;
	public float IdleDelay = 3f;

	private Vector3 _scale;
	private bool _found = false;
	private float _timer = 0f;

	void Awake()
	{
		_scale = transform.localScale;
	}

	void Update()
	{
		if (_found) {
			return;
		}
		_timer += Time.deltaTime;
		if (_timer >= IdleDelay) {
			_timer = 0f;
			StartTween(false);
		}
	}

	public void StartTween(bool found)
	{
		_found = found;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", _scale * FlashScale, "time", FlashTime / 2, "ignoretimescale", true));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", _scale, "time", FlashTime / 2, "delay", FlashTime / 2, "ignoretimescale", true, "oncomplete", "OnTweenComplete"));
	}
}
