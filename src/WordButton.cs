/*
 * Opens a word's detail panel when a press is released almost where it began. It copies this
 * button's label and About text into the panel, stores WordNumber and CatNumber in Game, and
 * restarts the panel's tween.
 */
using UnityEngine;

public class WordButton : MonoBehaviour {

	private Camera cam;
	private Vector3 startPos;
	private Vector3 endPos;

	public int WordNumber;
	public int CatNumber;
	public string About=string.Empty;


	// Use this for initialization
	void Start () {
		cam = GameObject.Find("Camera").GetComponent<Camera>();

		if(GetComponent<UIButtonScale>()==null){
			gameObject.AddComponent<UIButtonScale>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnPress(bool isDown){
		if (isDown) {
			startPos=cam.ScreenToWorldPoint(Input.mousePosition);
		} else {
			endPos=cam.ScreenToWorldPoint(Input.mousePosition);
			// Positions are compared in world units from the camera; a release that drifted 0.05
			// on either axis is ignored, so dragging the list opens nothing.
			if(Mathf.Abs(startPos.x-endPos.x)<0.03f && Mathf.Abs(startPos.y-endPos.y)<0.03f){
				if (Main.SoundSource) {
					Main.SoundSource.SendMessage("PlayButton");
				}
				GameObject.Find ("fog").GetComponent<UISprite> ().enabled=true;
				GameObject.Find ("WordAbout/WordLabel").GetComponent<UILabel> ().text=gameObject.GetComponentInChildren<UILabel> ().text.ToUpper ();
				GameObject.Find ("WordAboutLabel").GetComponent<UILabel> ().text=About;
				TweenPosition tw=GameObject.Find("WordAbout").GetComponent<TweenPosition>();
				Game.WordToReplay=WordNumber;
				Game.CatNumber=CatNumber;
				tw.ResetToBeginning();
				tw.PlayForward();
			}
		}
	}
}
