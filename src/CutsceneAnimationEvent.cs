/*
 * Receives animation events from a cutscene: it shows a localized line, plays the voice clip for
 * the same token, and tells the cutscene state machine to fade out at the end. Start must run
 * first, since it finds the "LevelManagerCutscene" state machine and adds an AudioSource to the
 * main camera. ShowText and EndAnimation both use those.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CutsceneAnimationEvent : MonoBehaviour {
	
	private PlayMakerFSM _cutsceneFSM;
	private Text _textComponent;
	private AudioClip soundClip;
	private AudioSource _audioSrc;
	
	/// <summary>
	/// The "##" placeholder is replaced in Start with the saved locale code, or with fr_FR when no
	/// game data exists yet.
	/// </summary>
	private string fullpath = "local/##/sounds/";

	// Use this for initialization
	void Start () {
		if (DataManager.Instance != null && DataManager.Instance.GetGameData() != null) { 
			fullpath = fullpath.Replace("##", DataManager.Instance.GetGameData().Local);
		} else {
			fullpath = fullpath.Replace("##", "fr_FR");
		}
		
		_cutsceneFSM = GameObject.Find("LevelManagerCutscene").GetComponent<PlayMakerFSM>();
		_textComponent = this.gameObject.GetComponentInChildren<Text>();
		_audioSrc = Camera.main.gameObject.AddComponent<AudioSource>();
	}

	public void ShowText (string token) {
		_textComponent.text = TextManager.Instance.GetText(token);
		soundClip = SoundManager.GetSound(token);
		Debug.Log(soundClip);
		_audioSrc.clip = soundClip;
		_audioSrc.Play();
	}

	public void EndAnimation() {
		// The Animator is switched off before the fade event so it stops driving the scene.
		this.gameObject.GetComponent<Animator>().enabled = false;
		_cutsceneFSM.SendEvent("CUTSCENE/CUTSCENE_FADE_OUT");
	}
}
