/*
 * Makes the main camera chase a ragdoll clown's rigidbody. A helper object is placed ahead of and
 * above the body along its velocity, and the camera eases toward it each late update. A coroutine
 * shrinks the easing factor, then clears the score manager's camera-effect flag and removes this
 * component.
 */
using UnityEngine;
using System.Collections;

public class OldClownCamera : MonoBehaviour {
	
	public OldRagdollController clownToFollow;
	public float damping = 1.0f;
	
	private GameObject followWidget;
	private bool hit = false;
	private Rigidbody follow;
	
	void Start () {
		Time.timeScale = 0.8f;
		follow = clownToFollow.GetComponentInChildren(typeof(Rigidbody)) as Rigidbody;
		followWidget = new GameObject();
		followWidget.transform.position = follow.transform.position;
		followWidget.transform.LookAt(follow.transform.position + follow.rigidbody.velocity);
		StartCoroutine("SlowToStop");
	}
	
	void LateUpdate()
	{
		followWidget.transform.position = follow.transform.position + (follow.rigidbody.velocity.normalized * 2) + (Vector3.up * .5f);
		followWidget.transform.LookAt(follow.transform.position + follow.rigidbody.velocity);
		
		Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, followWidget.transform.position, Time.deltaTime * damping);
		Camera.main.transform.rotation = Quaternion.Slerp(Camera.main.transform.rotation, followWidget.transform.rotation, Time.deltaTime * damping);
	}
	
	void PieHit(Object pie)
	{
		if(!hit){
		
		}
	}
	
	IEnumerator SlowToStop() {
		while(damping > 0.1f) {
			// Each frame removes damping*3.5*deltaTime. With deltaTime 0.02, about 93% is kept per
			// frame, so damping falls from 1.0 below 0.1 after about 32 frames.
			damping -= damping * 3.5f * Time.deltaTime;
			yield return null;
		}
		damping = 0;
		OldScoreManager.instance.cameraEffect = false;
		Destroy(this);
	}
	
}
