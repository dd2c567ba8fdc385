/*
 * Loads the scene whose build index equals the GameLevel value's number.
 */
using UnityEngine;

public class OldGame 
{
	public static void LoadLevel(GameLevel toLoad)
	{
		Application.LoadLevel((int)toLoad);
	}
}
