using UnityEngine;

public class OldMathfx
{
	/// <summary>
	/// Interpolates from start to end, easing in and out: value 0 gives start, 1 gives end.
	/// </summary>
	public static float Hermite(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, value * value * (3.0f - 2.0f * value));
	}
}
