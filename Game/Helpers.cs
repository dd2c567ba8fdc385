using UnityEngine;

public class Helpers
{
	/// <summary>
	/// A rectangle of the given size in the middle of the screen.
	/// </summary>
	public static Rect RectCentered(float width, float height)
	{
		return new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
	}
}
