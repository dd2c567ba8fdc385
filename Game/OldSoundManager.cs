/*
 * Singleton that holds arrays of hit and launch clips. playLaunch and playHit each pick a random
 * clip from the matching array and play it at a world position.
 */
using UnityEngine;

public class OldSoundManager : MonoBehaviour
{
    static OldSoundManager s_Instance;
    public static OldSoundManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(OldSoundManager)) as OldSoundManager;
                if (s_Instance == null)
                {
                    print ("couldn't find a SoundManager");
                }
            }

            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    public AudioClip[] soundsHit;
    public AudioClip[] soundsLaunch;
    
    // Use this for initialization
	void Awake ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void playLaunch(Vector3 position)
	{
        AudioSource.PlayClipAtPoint(getLaunchSound(), position);
	}
	
	public void playHit(Vector3 position)
	{
	    AudioSource.PlayClipAtPoint(getHitSound(), position);
	}
	
	public AudioClip getLaunchSound()
	{
	    // The integer Random.Range excludes its maximum, so the index runs from 0 to Length - 1;
	    // e.g. 3 clips give 0, 1 or 2.
	    return soundsLaunch[Random.Range(0, soundsLaunch.Length)];
	}
	
	public AudioClip getHitSound()
	{
	    return soundsHit[Random.Range(0, soundsHit.Length)];
	}
}
