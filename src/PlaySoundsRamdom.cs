/*
 * Plays a random clip from Clips in a loop while PlayFlag is set. Each new clip starts only once
 * the source is idle, after a delay derived from Animator.speed and the clip length. Clearing the
 * flag through Stop, OnDisable or the inspector stops the sound on the next Update.
 */
using UnityEngine;

public class PlaySoundsRamdom : MonoBehaviour {
	public AudioClip[] Clips;
	public Animator Animator;
	public bool PlayFlag = false;
	private AudioSource _source;

	void Start () {		
		_source = gameObject.AddComponent("AudioSource") as AudioSource;
        _source.maxDistance = 10.0f;
        _source.minDistance = 5.0f;
	}
	
	void Update () {
		if (PlayFlag) {
			if (!_source.isPlaying) {
				// The integer form of Random.Range excludes the upper bound, so any index from 0
				// to Clips.Length-1 can be picked.
				int index = Random.Range(0, Clips.Length);
				_source.clip = Clips[index];
				// With speed 1 and a 0.2 s clip, the delay is 0.5 - 0.2 = 0.3 s.
				float delay = 1f * Animator.speed / 2 - Clips[index].length;
				_source.PlayDelayed(delay);
			}
		} else {
			_source.Stop();
		}
	}

	void Play() {
		PlayFlag = true;
	}

	void Stop() {
		PlayFlag = false;
	}

	void OnDisable() {
		PlayFlag = false;
	}
}
