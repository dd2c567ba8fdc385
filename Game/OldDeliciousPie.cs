/*
 * Lets a thrown pie score only for its first 8 seconds and restores collisions with its initial
 * ignore list after half a second. Each collision is announced to the main camera and its
 * children.
 */
using UnityEngine;

public class OldDeliciousPie : MonoBehaviour {
	
	public OldRagdollController lastRC;
	public bool scoringActive = true;
	
	private Collider[] initialIgnore;
	
	void Start () {
		Invoke("DeactivateScoring", 8);
	}
	
	void Update () {
	}
	
	void DeactivateScoring() {
		scoringActive = false;
	}
	
	public void setIgnoreList(Collider[] initialIgnore) {
		this.initialIgnore = initialIgnore;
		Invoke("ClearIgnore", .5f);
	}
	
	void ClearIgnore() {
		foreach(Collider collider in initialIgnore) {
			Physics.IgnoreCollision(this.collider, collider, false);
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		Camera.main.BroadcastMessage("PieHit", this, SendMessageOptions.DontRequireReceiver);
	}
}
