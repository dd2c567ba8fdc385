/*
 * Keeps this object at the fixed offset diff from the target every late frame.
 */
using UnityEngine;

public class OldPositionFollow : MonoBehaviour {
	
	public Transform target;
	public Vector3 diff;
	
	void LateUpdate () {
		transform.position = target.position + diff;
	}
}
