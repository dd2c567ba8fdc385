using UnityEngine;

/// <summary>
/// Floating score text that drifts upward and removes itself after 5 seconds.
/// </summary>
public class OldTextScoreEvent : MonoBehaviour
{
	void Start ()
	{
        Invoke("DeleteSelf", 5.0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Rises one unit per second regardless of frame rate.
        transform.Translate(Vector3.up * Time.deltaTime);
	}
	
    void DeleteSelf()
    {
        Destroy(gameObject);
    }
}
