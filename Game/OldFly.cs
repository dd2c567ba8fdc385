using UnityEngine;

/// <summary>
/// Receives Fly: moves its object to the shown position (true) or back where it started (false).
/// </summary>
public class OldFly : MonoBehaviour
{
	public Vector3 shown;
	public float speed = 8.0f;
	
	private Vector3 hidden;
	private Vector3 target;
	
	void Awake()
	{
		hidden = transform.position;
		target = hidden;
	}
	
	void Fly(bool onScreen)
	{
		target = onScreen ? shown : hidden;
	}
	
	void Update()
	{
		transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * speed);
	}
}
