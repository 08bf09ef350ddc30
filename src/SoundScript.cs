using UnityEngine;

/// <summary>
/// The rider's sounds. Clip 3 is the challenge sound. Silent when the menu saved Mute 1.
/// </summary>
public class SoundScript : MonoBehaviour {
	public AudioClip[] Clips = new AudioClip[4];
	AudioSource Source;
	bool Muted;

	public void Start () {
		Source=GetComponent<AudioSource>();
		Muted=PlayerPrefs.GetInt("Mute")==1;
		if (Muted)
			Source.volume=0;
	}
	public void OneSound(int i){
		if (Muted || !Source)
			return;
		Source.clip=Clips[i];
		Source.Play();
	}
	public void GamePaused(bool paused){
		if (!Source)
			return;
		if (paused)
			Source.Pause();
		else
			Source.UnPause();
	}
}
