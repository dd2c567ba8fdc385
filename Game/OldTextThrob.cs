/*
 * Makes a GUIText pulse by scaling its object between 95% and 100% of its starting scale, using
 * eased timing.
 */
using UnityEngine;

public class OldTextThrob : MonoBehaviour
{
    GUIText textToThrob;
    Vector3 startScale;
	// Use this for initialization
	void Start ()
	{
		startScale = transform.localScale;
		
		textToThrob = gameObject.GetComponent(typeof(GUIText)) as GUIText;
		if(textToThrob == null)
		{
		    print ("Must apply TextThrob to GUIText!");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // PingPong rises from 0 to 1 over one second and falls back over the next; Hermite eases
	    // this into a factor between 0.95 and 1.
	    float value = Mathf.PingPong(Time.time * 1.0f, 1);
		float hermiteValue = OldMathfx.Hermite(0.95f, 1.0f, value);
		transform.localScale = startScale * hermiteValue;
	}
}
