/*
 * Each frame turns this object to face the same way as the camera, using the main camera if none
 * is assigned.
 */
using UnityEngine;

public class OldCameraFacingBillboard : MonoBehaviour
{
	public Camera m_Camera;

	void Update ()
	{
		if (m_Camera == null) m_Camera = Camera.main;
		
		transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
			m_Camera.transform.rotation * Vector3.up);
	}
}
