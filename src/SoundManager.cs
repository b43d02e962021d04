/*
 * Loads AudioClips from Resources under GameManager's sound path. The list returned by GetSounds
 * may be empty.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	public static ArrayList GetSounds(string key, int number){ 
		string path = GameManager.GetResourcesPathSounds();
		ArrayList sounds = new ArrayList();

		int i;
		AudioClip sound;
		// For key "hit" and number 3, it tries hit_0, hit_1 and hit_2 and stops at the first gap,
		// so a missing hit_1 returns only hit_0.
		for (i = 0; i < number; i++) {
			string currentKey = path + key + "_" + i;
			sound = Resources.Load(currentKey, typeof(AudioClip)) as AudioClip;
			
			if(sound == null)
				break;
			
			sounds.Add(sound);
		}

		//si means no numbered sound found, then search exact name
		if(sounds.Count == 0){
			string currentKey = path + key;
			sound = Resources.Load(currentKey) as AudioClip;
			if(sound == null)
				return sounds;

			sounds.Add(sound);
		}

		return sounds;
	}

	public static AudioClip GetSound(string key){
		string path = GameManager.GetResourcesPathSounds();
		string currentKey = path + key;

		AudioClip sound = Resources.Load(currentKey) as AudioClip;

		return sound;
	}

}
