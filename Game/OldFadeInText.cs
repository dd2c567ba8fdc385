/*
 * Each frame raises the GUI texture's alpha by speed per second, keeping the stored fade between 0
 * and 0.5.
 */
using UnityEngine;

public class OldFadeInText : MonoBehaviour {
	
	public float currentFade;
	public float speed = 1.0f;
	
	void Start () {
		
	}
	
	void Update () {
		currentFade += (Time.deltaTime * speed);
		Color t = guiTexture.color;
		t.a = currentFade;
		currentFade = Mathf.Clamp(currentFade, 0, .5f);
		guiTexture.color = t;
	}
}
