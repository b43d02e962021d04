/*
 * Plays a random step clip once, not looping, on the audioListener object's AudioSource whenever
 * Walk runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class HorseSoundSteps : MonoBehaviour {

	public List<AudioClip> stepsSounds;
	private int stepsArrayCount;
    
	public GameObject audioListener;
	private AudioClip currentClip;

	void Walk()
	{
		AudioSource audio = audioListener.GetComponent<AudioSource>();
		stepsArrayCount = stepsSounds.Count;
		// Integer Random.Range excludes Count, so the index stays within the list.
		currentClip = stepsSounds[Random.Range(0,stepsArrayCount)];
		audio.clip = currentClip;
		audio.loop = false;
		audio.Play();
	}
}
