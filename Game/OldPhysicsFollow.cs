/*
 * Each late frame, snaps this object onto the target and aims it along the target's rigidbody
 * velocity.
 */
using UnityEngine;

public class OldPhysicsFollow : MonoBehaviour {
	
	public Transform target;
	
	void Start() {
	    
	}
	
	void LateUpdate () { 
		if(target.rigidbody){
			transform.position = target.position;
			transform.LookAt(target.position + target.rigidbody.velocity);
		}
	}
}
