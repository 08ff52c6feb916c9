/*
 * Adds keyboard shortcuts to a camera object. Pressing S renders the attached Camera offscreen and
 * saves each capture as a PNG under Application.dataPath. Pressing D clears all PlayerPrefs. When
 * Width and Height are both zero, four preset sizes are captured, with width and height swapped
 * when Portairt is false; otherwise only the configured size is captured.
 */
using UnityEngine;
using System.IO;

public class HotKeys : MonoBehaviour
{

	public int Width=0;
	public int Height=0;
	public bool Portairt=true;

	void LateUpdate () {
		if (Input.GetKeyDown("s"))
		{
			if (Width==0 && Height==0){
				if (Portairt)
				{
					ScreeShot(640,960);
					ScreeShot(640,1136);
					ScreeShot(748,1024);
					ScreeShot(768,1280);
				}
				else
				{
						ScreeShot(960,640);
						ScreeShot(1136,640);
						ScreeShot(1024,748);
						ScreeShot(1280,768);
				}
			}
			else
			{
				ScreeShot(Width,Height);
			}
		}
		if (Input.GetKeyDown("d"))
		{
			 PlayerPrefs.DeleteAll(); 
			 Debug.Log (string.Format("Delete All PlayerPrefs"));
		}			
	}

	void ScreeShot(int resWidth,int resHeight)
	{		
			// Rendering into a separate RenderTexture makes the capture size independent of the
			// screen size; 24 is the depth buffer bit count.
			RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
			GetComponent<Camera>().targetTexture = rt;
			Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
			GetComponent<Camera>().Render();
			RenderTexture.active = rt;
			screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
			// Resets the camera target and the active render texture before rt is destroyed, so
			// the camera draws to the screen again.
			GetComponent<Camera>().targetTexture = null;
			RenderTexture.active = null;
			Destroy(rt);
			byte[] bytes = screenShot.EncodeToPNG();
			Destroy(screenShot);
			string filename = ScreenShotName(resWidth, resHeight);
			File.WriteAllBytes(filename, bytes);
			Debug.Log (string.Format("Took screenshot to: {0}", filename));
	}

	string ScreenShotName(int width, int height) {
		// For example, a 640x960 capture is saved as dataPath/640x960_ followed by the local time
		// in yyyy-MM-dd_HH-mm-ss form.
		return string.Format("{0}/{1}x{2}_{3}.png",
		                     Application.dataPath, 
		                     width, height, 
		                     System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}

}
