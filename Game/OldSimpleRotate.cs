using System;

[Serializable]
public class OldSimpleRotate : UnityEngine.MonoBehaviour
{
	public void Update()
	{
		// Orbits the origin on a radius-10 circle in the XZ plane, one loop per 2π seconds.
		UnityEngine.Vector3 position = new UnityEngine.Vector3(UnityEngine.Mathf.Sin(UnityEngine.Time.time) * 10, 0, UnityEngine.Mathf.Cos(UnityEngine.Time.time) * 10);
		transform.position = position;
		return;
	}
}
