using UnityEngine;

/// <summary>
/// Attaching this script to a Camera will automatically make it render into the target Texture representing the game's UI canvas.
/// UI Viewport makes it possible to use various UI Effects, but render the UI with another camera.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera that will be used as the source.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Optional top-left anchor, in case you have one.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Optional bottom-right anchor, if you have one.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// Value used to scale the size of the viewport.
	/// </summary>
	public float fullSize = 1.0f;

	Camera mCam;

	/// <summary>
	/// Cache the camera, so it's only fetched once.
	/// </summary>

	void Start ()
	{

		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	/// <summary>
	/// Update the camera's viewport calling rect matching a part of a much larger screen.
	/// </summary>
	
	void LateUpdate ()
	{

		// Both anchors are required; with either missing, the viewport keeps its last rect and
		// size.
		if (topLeft != null && bottomRight != null)
		{
			mCam.enabled = topLeft.gameObject.activeInHierarchy;
			Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Screen y grows upward, so b.y is the bottom edge. E.g. a=(100,700), b=(500,300) on a
			// 1000x1000 screen gives rect (0.1, 0.3, 0.4, 0.4).
			Rect rect = new Rect(a.x / Screen.width, b.y / Screen.height, (b.x - a.x) / Screen.width, (a.y - b.y) / Screen.height);
			float size = fullSize * rect.height;

			// Assign only on change, so an unchanged frame writes nothing to the camera.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
