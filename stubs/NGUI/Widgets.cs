// Stand-in for the NGUI toolkit's widgets and panels: they hold what the scripts set. Art is not
// rebuilt, so a sprite is its name and MakePixelPerfect has no pixels to fit.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public Color color = Color.white;
	public float alpha { get => color.a; set => color.a = value; }
	public void MakePixelPerfect() { }
	public void ParentHasChanged() { }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public Type type;
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public string spriteName = string.Empty;
	public UIAtlas atlas;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIAtlas : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
	public int depth;
	/// <summary>The clipping region: centre x, centre y, width, height.</summary>
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;
	public void SetRect(float x, float y, float width, float height) => baseClipRegion = new Vector4(x, y, width, height);
}

public class UIButtonScale : MonoBehaviour { }
