/*
 * Sets the music volume from the music_value pref every frame, and plays click, back or buy
 * one-shots scaled by sound_value, each defaulting to 1.
 */
using UnityEngine;

public class sound_manager : MonoBehaviour {

	public AudioSource music;
	public AudioSource sounds;
	public AudioClip click_clip;
	public AudioClip back_clip;
	public AudioClip buy_clip;

	void Update () {
		music.volume = PlayerPrefs.GetFloat("music_value", 1);
	}

	void Click()
	{
		play(click_clip);
	}

	void back_sound()
	{
		play(back_clip);
	}

	void buy_sound()
	{
		play(buy_clip);
	}

	void play(AudioClip clip)
	{
		sounds.PlayOneShot(clip, PlayerPrefs.GetFloat("sound_value", 1));
	}
}
