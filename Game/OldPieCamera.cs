/*
 * Slows game time to 0.4 and, each late frame, eases the main camera toward a helper object placed
 * two units ahead of the pie along its velocity and half a unit up, aimed along that velocity. A
 * PieHit message for the followed pie starts a decay of damping, which freezes the camera where it
 * is and then removes this component.
 */
using UnityEngine;
using System.Collections;

public class OldPieCamera : MonoBehaviour {

    public OldDeliciousPie pieToFollow;
    public float damping = 3.0f;
    GameObject followWidget;
    bool hit = false;
    
    void Start () {
	    Time.timeScale = 0.4f;
        followWidget = new GameObject();
        followWidget.transform.position = pieToFollow.transform.position;
        followWidget.transform.LookAt(pieToFollow.transform.position + pieToFollow.rigidbody.velocity);
	}
	
	void LateUpdate () {
	    followWidget.transform.position = pieToFollow.transform.position + pieToFollow.rigidbody.velocity.normalized * 2 + Vector3.up * 0.5f;
        followWidget.transform.LookAt(pieToFollow.transform.position + pieToFollow.rigidbody.velocity);
        
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, followWidget.transform.position, Time.deltaTime * damping);
        Camera.main.transform.rotation = Quaternion.Slerp(Camera.main.transform.rotation, followWidget.transform.rotation, Time.deltaTime * damping);
        
	}
	void PieHit(Object pie) {
	    if(!hit && pie as OldDeliciousPie == pieToFollow) {
	        hit = true;
	        StartCoroutine("SlowToStop");
	    }
	}
	IEnumerator SlowToStop() {
	    while(damping > 0.1f) {
	        // Damping shrinks by 3.5 times the frame time each frame. At 0.02 seconds per frame it
	        // loses 7%, so it falls from 3 to under 0.1 in about 47 frames.
	        damping = damping - (damping * 3.5f * Time.deltaTime);
	        yield return null;
	    }
	    OldScoreManager.instance.cameraEffect = false;
	    // Removes this component and its aim helper; the camera stays where it stopped.
	    Destroy(followWidget);
	    Destroy(this);
	}
}
