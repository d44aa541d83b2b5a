/*
 * Holds the game's sound clips and plays a clip once at a point in the world.
 */
using UnityEngine;

public class Sound : MonoBehaviour {
	public static Sound instance;
	public AudioClip knifeThrow;
	
	void Awake() {
		instance = this;
	}
	
	public static void PlaySoundEffectAt(AudioClip clip, Vector3 position, float volume) {
		AudioSource.PlayClipAtPoint(clip, position, volume);
	}
}
