using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class OldRandomTwitch : MonoBehaviour
{
    public float timeMinimum = 1.0f;
    public float timeMaximum = 3.0f;
    public float twitchForceMin = 1000.0f;
    public float twitchForceMax = 1500.0f;
    
	// Use this for initialization
	void Start ()
	{
	    // The first twitch comes at a random time between the minimum and maximum.
	    Invoke("Twitch", Random.Range(timeMinimum, timeMaximum));
	}

	// makes our clown wiggle
	void Twitch()
	{
        // apply it
        rigidbody.AddTorque(Random.onUnitSphere * Random.Range(twitchForceMin, twitchForceMax));
    
        // set up the next twitch
        Invoke("Twitch", Random.Range(timeMinimum, timeMaximum));
	}
}
