// Stand-in for NGUI's event camera: a press goes to the object under the screen point whose Collider
// is enabled, skipping objects whose widget is hidden, the topmost by the depth of its nearest
// UIPanel, then by widget depth. That object gets OnPress(true), and OnPress(false) on release.
using System.Linq;
using UnityEngine;

public static class UICamera
{
	static GameObject pressed;

	public static GameObject Hit(Vector2 screen)
	{
		Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f));
		return Engine.Objects.Where(g => g.activeInHierarchy && Under(g, p) && Visible(g))
			.Select((g, order) => (g, order))
			.OrderByDescending(h => PanelDepth(h.g.transform)).ThenByDescending(h => h.g.GetComponent<UIWidget>()?.depth ?? 0).ThenByDescending(h => h.order)
			.Select(h => h.g).FirstOrDefault();
	}

	static bool Under(GameObject g, Vector3 p)
	{
		Collider c = g.GetComponent<Collider>();
		if (c == null || !c.enabled) return false;
		Vector3 at = g.transform.position, half = Vector3.Scale(c.size, g.transform.lossyScale) * 0.5f;
		return Mathf.Abs(p.x - at.x) <= Mathf.Abs(half.x) && Mathf.Abs(p.y - at.y) <= Mathf.Abs(half.y);
	}

	static bool Visible(GameObject g)
	{
		UIWidget w = g.GetComponent<UIWidget>();
		return w == null || (w.enabled && w.color.a > 0f);
	}

	static int PanelDepth(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null) return panel.depth;
		}
		return 0;
	}

	public static void Press(Vector2 screen)
	{
		Input.mousePosition = new Vector3(screen.x, screen.y, 0f);
		pressed = Hit(screen);
		if (pressed != null) Engine.Send(pressed, "OnPress", true);
	}

	public static void Release(Vector2 screen)
	{
		Input.mousePosition = new Vector3(screen.x, screen.y, 0f);
		if (pressed != null && pressed.activeInHierarchy) Engine.Send(pressed, "OnPress", false);
		pressed = null;
	}
}
