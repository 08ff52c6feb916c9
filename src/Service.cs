/*
 * Keeps a single persistent service object across scene loads. It advances Quavetix.timer every
 * frame, and Escape returns to scene 0 or quits from there.
 */
using UnityEngine;

public class Service : MonoBehaviour {

	void Start () {
		if (Quavetix.Service)
		{
			Destroy(gameObject);
		}
		else
		{
			Quavetix.timer=0;
			Quavetix.Service=true;
  		DontDestroyOnLoad (gameObject);
		}
	}
	
	void Update () {
		Quavetix.timer+=Time.deltaTime;
		if(Input.GetKeyUp(KeyCode.Escape))
		{
				if (Application.loadedLevel>0)
				{
					Application.LoadLevel(0);
				}
				else
				{
					Application.Quit();
				}
		}
	}

}
