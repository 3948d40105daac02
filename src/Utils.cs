using UnityEngine;

public static class Utils
{
	/// <summary>
	/// Fills a screen rect with a flat colour, for debug overlays drawn in OnGUI.
	/// </summary>
	public static void DrawScreenRect(Rect _rect, Color _color)
	{
		Color previous = GUI.color;
		GUI.color = _color;
		GUI.DrawTexture(_rect, Texture2D.whiteTexture);
		GUI.color = previous;
	}
}
