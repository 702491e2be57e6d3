using UnityEngine;
public class AudioManager : MonoBehaviour {
	
	public static AudioManager Instance;
	
	public AudioClip energy;
	public AudioClip item;
	public AudioClip collide;
	
	private void Awake() {
		Instance = this;
		// The AudioSource on this object plays the background music.
		MainController.bgAudioSource = audio;
	}
}
