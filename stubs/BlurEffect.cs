// Stand-in for the camera blur image effect: the renderer is not rebuilt, so it only holds the
// state that OldCameraBlur drives (enabled, blurSpread), which the driver's "look" prints.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
	public float blurSpread = 0.6f;

	public override string ToString() { return "blur spread " + blurSpread.ToString("0.0"); }
}
