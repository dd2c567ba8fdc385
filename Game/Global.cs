using UnityEngine;

/// <summary>
/// Persists across levels and holds what every scene reads: the debug switch, the build target
/// and the matrix that scales the fixed 1024x768 GUI rectangles to the screen.
/// </summary>
public class Global : MonoBehaviour
{
	public static Global instance;
	public bool debug = false;
	public EnumBuildTarget build = EnumBuildTarget.Default;

	public static Global use
	{
		get { return instance; }
	}

	public Matrix4x4 guiMatrix
	{
		get { return Matrix4x4.Scale(new Vector3(Screen.width / 1024f, Screen.height / 768f, 1)); }
	}

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Goes to the sign-in screen; true makes it sign the current player out first.
	/// </summary>
	public void FlowLogin(bool forceLogout)
	{
		if (forceLogout)
			EvvivanLogin.forceLogout = true;
		OldGame.LoadLevel(GameLevel.Login);
	}
}
