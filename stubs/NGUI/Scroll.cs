// Stand-in for NGUI's scroll view, scroll bar, drag-scroll and grid: they hold their values, and a
// grid lays its active children out in rows.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

public class UIScrollView : MonoBehaviour
{
	public UIScrollBar verticalScrollBar;
	/// <summary>Back to the start of the content.</summary>
	public void ResetPosition()
	{
		if (verticalScrollBar != null) verticalScrollBar.value = 0f;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Cells to a row; 0 puts them all in one row.</summary>
	public int maxPerLine;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform.children)
		{
			if (!child.gameObject.activeSelf) continue;
			int column = maxPerLine > 0 ? i % maxPerLine : i, row = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, child.localPosition.z);
			i++;
		}
	}
}
