/*
 * Holds one texture per button state for the Unity inspector; the indexer picks the texture for a
 * given state.
 */
using UnityEngine;

[System.Serializable]
public class ButtonTextures
{
 	public Texture normal;
	public Texture hover;
	public Texture armed;
	public Texture disabled;
 
 	public Texture this[ButtonState state]
	{
		get
		{
			switch (state)
			{
				case ButtonState.normal:
					return normal;
				case ButtonState.hover:
					return hover;
				case ButtonState.armed:
					return armed;
				case ButtonState.disabled:
					return disabled;
				// Any state outside the four named ones yields null.
				default:
					return null;
			}
		}
	}
}
