using System;
using UnityEngine;

[Serializable]
public class OldSimpleRotate : MonoBehaviour
{
	public void Update()
	{
		// Orbits the origin in the XZ plane at radius 10, one lap per 2π seconds.
		transform.position = new Vector3(Mathf.Sin(Time.time) * 10, 0, Mathf.Cos(Time.time) * 10);
	}
}
