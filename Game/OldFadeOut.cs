/*
 * Smoothly fades the renderer's material to transparent white, then removes this component once
 * alpha drops below 0.01.
 */
using UnityEngine;

public class OldFadeOut : MonoBehaviour {

	private float velocity;
	private float alpha = 1;
	public float speed = 1.0f;
	
	void Start () {
	
	}
	
	void Update () {
		alpha = Mathf.SmoothDamp(alpha, 0, ref velocity, speed);
		Color t = new Color(1, 1, 1, alpha);
		renderer.material.color = t;
		if(alpha < 0.01f){
			Destroy(this);
		}
	}
}
