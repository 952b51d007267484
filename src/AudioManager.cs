/*
 * Plays every game sound through the static current instance, which Awake sets. Effects play as
 * one-shots on fxSound and bgMusic starts on Start. Mute works through AudioListener.volume, and
 * the choice is saved under "ONOFFSOUND" and restored on the next Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour {

	public static AudioManager current;

	public AudioSource fxSound;
	public AudioSource bgMusic;

	public AudioClip buttonplay;
    public AudioClip levelComplete;
    public AudioClip QuitGame;
	public AudioClip clip_giftWin;
	public AudioClip clip_smallWin;

	public Sprite[]  soundonff;
	public Image img_buttonsound;

	
	// Use this for initialization
	void Awake () {
		current = this;
	}
	
	void Start () {
		bgMusic.Play();
		if(PlayerPrefs.HasKey ("ONOFFSOUND")) {
				AudioListener.volume = PlayerPrefs.GetFloat ("ONOFFSOUND");
				// The stored volume is 0 or 1, and it picks the mute or unmute sprite from
				// soundonff.
				img_buttonsound.sprite = soundonff[(int)AudioListener.volume];
		}
	
	}

	public void ButtonSound()  {
		fxSound.PlayOneShot(buttonplay,0.8f);
	}
	public void LevelCompleteSound() {
		fxSound.PlayOneShot(levelComplete,1f);
	}
	public void QuitGameSound() {
		fxSound.PlayOneShot (QuitGame);

	}
	public void stopSound()
	{
		fxSound.Stop ();
	}

	public void Play_GiftWin(){
		fxSound.PlayOneShot (clip_giftWin);
	}
	public void Play_SmallWin(){
		fxSound.PlayOneShot (clip_smallWin);
	}
	public void MuteButton() {
		ButtonSound ();
		// Toggles between 1 and 0: 1 gives |0| = 0 and 0 gives |-1| = 1. The cast result also
		// indexes soundonff, so that array needs at least two sprites.
		AudioListener.volume = Mathf.Abs (AudioListener.volume-1);
		img_buttonsound.sprite=soundonff[(int)AudioListener.volume];
		 PlayerPrefs.SetFloat ("ONOFFSOUND", AudioListener.volume);
	}
}
