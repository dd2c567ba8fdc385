/*
 * Pushes every rigidbody within radius away from this object, one body every 0.1 seconds, when a
 * ragdoll piece first enters the trigger or whenever B is pressed.
 */
using UnityEngine;
using System.Collections;

public class OldPipeTest : MonoBehaviour {

	bool isExploding;
	
	public float power = 1000.0f;
	public float radius = 2.0f;
	
    void OnTriggerEnter(Collider other) {
    	if(other.GetComponent(typeof(OldRagdollPiece)))
		{
			print("ragdoll entered!");
			// The flag limits only the trigger path to one blast, and the key can start more.
			if(!isExploding)
			{
				StartCoroutine ("Explosion");
				isExploding = true;
			}
		}
    }
    
    void Update() {
    	if(Input.GetKeyDown("b"))
    	{
        	StartCoroutine("Explosion");
    	}
    }
    
	IEnumerator Explosion() {
	    Vector3 explosionPos = transform.position;
	    Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
	    foreach (Collider hit in colliders) {
	        if (hit && hit.rigidbody)
	        {
	            hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3.0f);
	            yield return new WaitForSeconds(0.1f);
	        }
	    }
	    
	}
}
