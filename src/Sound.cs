/*
 * Plays the game's sound effects through one AudioSource that lasts across scenes. The first Sound
 * instance to start survives scene loads and registers its AudioSource as Main.SoundSource. Any
 * later instance destroys itself, so only one source exists and Main's mute toggling reaches it.
 * Each Play method stops the source before it plays its clip, so a new cue cuts off the one that
 * was playing. Update also maps the back key to scene navigation.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	
	public AudioClip move;
	public AudioClip wrong_move;
	public AudioClip button;
	public AudioClip newGame;
	public AudioClip fail;
	public AudioClip success;
	public AudioClip bonus;
	public AudioClip coins;
	public AudioClip coin;


	
	public AudioClip bomb;
	public AudioClip letter;
	
	public AudioClip smile1;
	public AudioClip smile2;
	public AudioClip smile3;

	public static Sprite spriteSoundOn;
	public static Sprite spriteSoundOff;
	
	
	void Start ()
	{
        Quavetix.onShow();
		// A scene reload brings a fresh copy, but the static reference is already set, so the copy
		// removes itself.
		if (Main.SoundSource != null) {
			Destroy (this.gameObject);
		} else {
			DontDestroyOnLoad (this.gameObject);
			Main.SoundSource = this.gameObject.GetComponent<AudioSource>();

			if (PlayerPrefs.HasKey ("soundOn")) {
				// Any nonzero value counts as on: 1 gives true and 0 gives false.
				Main.soundOn = System.Convert.ToBoolean (PlayerPrefs.GetInt ("soundOn"));
			} else {
				// This writes the default pref without changing Main.soundOn, so the next line
				// uses whatever value the static field already holds.
				PlayerPrefs.SetInt ("soundOn", 1);
			}
			Main.SoundSource.GetComponent<AudioSource> ().mute = !Main.soundOn;
		}
	}
	

	public static void UpdateSoundButton(){


	}

	
	void Update () {
		
		
		// The back key returns to scene 0 from any other scene and quits from scene 0, as in Service.
		if(Input.GetKeyUp(KeyCode.Escape)){
			// Any index at or below 0 counts as the first scene and quits.
			if(Application.loadedLevel <= 0){
				Application.Quit();
			}else{
				Application.LoadLevel(0);
			}
		}
	}

	public void PlayMove()
	{
		// Stop also silences one-shots still playing on this source, so cues never overlap. Every
		// Play method below repeats this pattern with its own clip.
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( move );
	}
	
	public void PlayWrongMove()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( wrong_move );
	}
	
	public void PlayButton()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( button );
	}
	
	public void PlayNewGame()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( newGame );
	}
	
	public void PlayFail()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( fail );
	}
	
	public void PlaySuccess()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( success );
	}
	
	public void PlayBonus()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( bonus );
	}
	
	public void PlayCoins()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( coins );
	}
	
	public void PlayCoin()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( coin );
	}
	
	public void PlayBomb()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( bomb );
	}
	public void PlayLetter()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( letter );
	}
	
	
	public void PlaySmile1()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( smile1 );
	}
	public void PlaySmile2()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( smile2 );
	}
	public void PlaySmile3()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot( smile3 );
	}
	
	
	
	
}
