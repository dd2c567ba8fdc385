/*
 * Fades in a blur on this object's BlurEffect by raising its spread from 0 to 10 over fixed-update
 * steps, and switches it off on request.
 */
using UnityEngine;
using System.Collections;


public class OldCameraBlur : MonoBehaviour 
{
	
	private BlurEffect blurScript = null;
	
	// Use this for initialization
	void Start () 
	{
		blurScript = GetComponent(typeof(BlurEffect)) as BlurEffect;
		if (blurScript == null)
		{
			Debug.Log("Warning!  Need a BlurEffect for use CameraBlur!");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void TurnOff()
	{
		StopCoroutine("TurnOnSequence");
		blurScript.enabled = false;
	}
	
	public void TurnOn()
	{
		// The coroutine is started by name so that TurnOff can stop it by the same name.
		StartCoroutine("TurnOnSequence");
	}
	
	IEnumerator TurnOnSequence()
	{
		blurScript.enabled = true;
		
		float intensity = 0.0f;
		
		while (intensity < 10.0f)
		{
			blurScript.blurSpread = intensity;
			intensity += 0.1f;
			yield return new WaitForFixedUpdate();
		}
		
		// The loop's last value falls just short of 10, so the spread is set to exactly 10.
		blurScript.blurSpread = 10.0f;
	}
}
