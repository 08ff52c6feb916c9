/*
 * Plays short sound effects through the AudioSource on the same object. Each handler first stops
 * whatever the source is playing and then plays its own clip once, so a new effect cuts off the
 * previous one instead of overlapping it.
 */
using UnityEngine;

public class Music: MonoBehaviour{


	/// <summary>
	/// These clips are assigned in the Inspector, one for each handler below.
	/// </summary>
	public AudioClip Button;
	public AudioClip Win;
	public AudioClip Wrong;
	public AudioClip New;
	public AudioClip Coin;
	public AudioClip Complet;

	/// <summary>
	/// Handlers are called by name through SendMessage from Quavetix.onMusic, so renaming one
	/// breaks those calls.
	/// </summary>
	public void onWin(){
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().PlayOneShot(Win);
	}
	public void onWrong(){
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(Wrong);
	}
	public void onNew(){
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(New);
	}
	public void onCoin(){
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(Coin);
	}
	public void onButton(){
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(Button);
	}
	public void onComplet(){
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().PlayOneShot(Complet);
	}

}
