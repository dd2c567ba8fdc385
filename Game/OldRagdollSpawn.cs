/*
 * Spawns ragdoll clowns and throws pies at mouse clicks. StartRagdolls stores a count and delay,
 * starts the SpawnRagdolls coroutine that creates that many clowns at jittered positions, and
 * raises firingEnabledOn, which Update turns into firingEnabled. While firing is enabled and pies
 * remain, each left click that does not land on a listed GUI element launches a spinning pie from
 * just below the camera toward the click. Each launch is reported to OldScoreManager. Pies and
 * clowns each get collisions against their own ignore list turned off, and the list is also handed
 * to their scripts.
 */
using UnityEngine;
using System.Collections;

public class OldRagdollSpawn : MonoBehaviour
{
    public Transform newObject;
    public Transform spawnPosition;
    public Transform pie;
    
    public bool firingEnabled = false;
    public bool firingEnabledOn = false;
	
	private int count;
	private float delay;
	
	public Collider[] pieInitialIgnore;
	public Collider[] clownInitialIgnore;
	
	public GUIElement[] pieClickIgnore;

	// Use this for initialization
	void Start ()
	{
	    OldLevelNormalSkeet foundScript = FindObjectOfType(typeof(OldLevelNormalSkeet)) as OldLevelNormalSkeet;
	    foundScript.startLevel();
	    
	    // Firing stays off until StartRagdolls raises firingEnabledOn.
	    firingEnabled = false;
	}

	// Update is called once per frame
	void Update ()
	{
	    if(firingEnabled && Input.GetMouseButtonDown(0) && OldScoreManager.instance.getPiesRemaining() > 0)
	    {
	        // make sure there's no GUI element that should block our clicking
	        bool foundGUIToIgnore = false;
	        
	        // HitTest gives the GUIElement under the cursor or null; the click is blocked only
	        // when that element is one of pieClickIgnore.
	        GUILayer myGUILayer = Camera.mainCamera.GetComponent(typeof(GUILayer)) as GUILayer;
            GUIElement guiHit = myGUILayer.HitTest(Input.mousePosition);
	        foreach(GUIElement guiToIgnore in pieClickIgnore)
	        {
	            if(guiHit == guiToIgnore)
	            {
	                foundGUIToIgnore = true;
	            }
	        }
	        
	    
	        if(!foundGUIToIgnore)
	        {
    	        // point we clicked
    	        Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
        	    Vector3 camPosition = Camera.main.transform.position;
        	    
        	    // make a pie slightly away from our camera
        	    Vector3 deltaPosition = new Vector3(0, 0.5f, 0);
        	    // Only the height is offset, so the pie starts 0.5 units directly below the
        	    // camera.
        	    Vector3 newPosition = camPosition - deltaPosition;
        	    
        	    Transform projectile = (Transform) Instantiate( pie, newPosition, Camera.main.transform.rotation );
                // Aims the pie's forward axis at the point 5 units along the click ray, so the
                // local-z force below sends it toward the click.
                projectile.LookAt(ray.GetPoint(5.0f));

        	    // ForceMode.Acceleration makes the push independent of the pie's mass.
        	    Vector3 force = new Vector3(0, 0, 2000);
        	    projectile.rigidbody.AddRelativeForce( force, ForceMode.Acceleration );
        	    
        	    // Spin about the local z axis can be up to ten times that about the other two
        	    // axes.
        	    Vector3 spinForce = new Vector3(Random.Range(-100f, 100f), Random.Range(-100f, 100f), Random.Range(-1000f, 1000f));
        	    projectile.rigidbody.AddRelativeTorque( spinForce, ForceMode.Impulse);
        	    
        	    foreach(Collider ignoreCollider in pieInitialIgnore)
	            {
	                Physics.IgnoreCollision(projectile.rigidbody.collider, ignoreCollider);
	            }
	            
	            OldDeliciousPie myPieScript = projectile.GetComponent(typeof(OldDeliciousPie)) as OldDeliciousPie;
	            if(myPieScript)
	            {
	                myPieScript.setIgnoreList(pieInitialIgnore);
	            }
        	    
        	    // last pie? follow it! 
        	    if(OldScoreManager.instance.getPiesRemaining() == 1)
        	    {
        	        OldPieCamera myCamera = Camera.main.gameObject.AddComponent(typeof(OldPieCamera)) as OldPieCamera;
            	    myCamera.pieToFollow = myPieScript;
        	    }
              	    
                OldScoreManager.instance.firePie();
            }
	    }
	    
        
        if ( Input.GetKeyDown("r") ) 
        {
	        OldGame.LoadLevel(GameLevel.Game);
        }
        
        // Checked after the firing block, so firing takes effect only from the next Update, and a
        // click in the frame StartRagdolls ran does not throw.
        if(firingEnabledOn)
        {
            firingEnabledOn = false;
            firingEnabled = true;
        }
    }
    
    // begins the coroutine to spawn the ragdolls
    IEnumerator SpawnRagdolls()
    {
        // wait for the camera to move down to the floor, a little hacky, but easy
        yield return new WaitForSeconds(0.8f);
        
        // count and delay are read from the fields on each pass, so a count of 0 spawns nothing.
        for(int i = 0; i < count; i++)
        {
            // move a bit and add some randomness to the ragdoll spawn point
            Vector3 spawnLocation = spawnPosition.position;
            // Only x is jittered, by up to 3 units either way.
            spawnLocation.x += Random.Range(-3.0f, 3.0f);
            
            //add a new ragdoll by Instantiating it
            Transform clown = Instantiate(newObject, spawnLocation, spawnPosition.rotation) as Transform;
            SetupRagdollIgnore(clown);
            
            OldRagdollController clownController = clown.GetComponent(typeof(OldRagdollController)) as OldRagdollController;
            if(clownController)
            {
                clownController.setIgnoreList(clownInitialIgnore);
            }

            yield return new WaitForSeconds(delay);
        }
        
        
    }
    
    // recursively ignore all collsions between clown and collider
	void SetupRagdollIgnore(Transform start)
	{
		Rigidbody ragdollRigidbody = start.rigidbody;
		if (ragdollRigidbody)
		{
		    Collider ragdollCollider = ragdollRigidbody.collider;
		    
		    foreach(Collider ignoreCollider in clownInitialIgnore)
	        {
	            Physics.IgnoreCollision(ragdollCollider, ignoreCollider);
	        }
		}
		
		// Recursion visits every child, so each rigidbody in the ragdoll hierarchy ignores
		// clownInitialIgnore.
		foreach (Transform child in start)
		{
			SetupRagdollIgnore(child);
		}
	}
    
	/// <summary>
	/// The fields are set before the coroutine starts, which reads them after its 0.8 second wait;
	/// a second call starts another coroutine, and both then use the new values.
	/// </summary>
	public void StartRagdolls (int count, float delay){
		this.count = count;
		this.delay = delay;
		StartCoroutine("SpawnRagdolls");
		firingEnabledOn = true;
	}
}
