/*
 * Groups colliders under string type names and keeps, for each type, a list of types its colliders
 * should not collide with, applying Physics.IgnoreCollision between colliders of paired types.
 * Register and Unregister walk a GameObject's colliders and pass each to RegisterCollider or
 * UnregisterCollider, which update the collider-to-type lookup and the type's collider list, then
 * turn ignoring on or off against every paired type. IgnoreCollision edits the pair lists and
 * applies the change to colliders already registered under both types. Awake sets a static
 * instance, and a toggleable OnGUI overlay dumps the tables.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Physics/Physics Manager")]
public class PhysicsManager : MonoBehaviour {

	/// <summary>
	/// Maps each type name to an ArrayList of its registered colliders; every entry is created
	/// together with its IgnoreCollisionPairs entry, so both tables hold the same keys.
	/// </summary>
	Hashtable PhysicsTypes = new Hashtable();
	Hashtable IgnoreCollisionPairs = new Hashtable();
	/// <summary>
	/// Maps each collider to its one type name; a null lookup is what marks a collider as
	/// unregistered.
	/// </summary>
	Hashtable ColliderTypeLookUp = new Hashtable();
	public bool displayDebug = false;
	public Vector2 debugOffset = new Vector2(0, 0);
	/// <summary>
	/// Set in Awake; a second manager logs an error and then replaces the first as the instance.
	/// </summary>
	public static PhysicsManager instance;
	
	public void Awake() {
		
		if(instance != null)
			Debug.LogError("Error:  Already an instance of a manager.  Should only be one", this);
		instance = this;
	}
	
	public void Register(string type, GameObject go, bool includeChildren) {
		
		// Type tables are created on first use, so a type can be registered before any
		// IgnoreCollision call names it.
		if(PhysicsTypes[type] == null) {
			PhysicsTypes.Add(type, new ArrayList());
			IgnoreCollisionPairs.Add(type, new ArrayList());
		}
		
		if(includeChildren) {
			var colliders = go.GetComponentsInChildren(typeof(Collider));
			if(colliders.Length == 0) {
				if(Global.instance.debug) {
					Debug.LogWarning("No colliders found to register!");
				}
			}
			else {
				foreach(Collider col in colliders) {
					RegisterCollider(col, type);
				}
			}
		}
		else {
			if(!go.collider) {
				if(Global.instance.debug) {
					Debug.LogWarning("No colliders found to register!");
				}
			}
			else {
				RegisterCollider(go.collider, type);
			}
		}
	}
	
	void RegisterCollider(Collider col, string type) {
		
		if(ColliderTypeLookUp[col] != null) {
			if(Global.instance.debug) {
				Debug.LogWarning("Trying to register and already registered collider: " + col.name);
			}
		}
		else {
			ColliderTypeLookUp.Add(col, type);
			ArrayList a = (ArrayList)PhysicsTypes[type];
			a.Add(col);
			// Runs after the lookup entry is added, because UpdateCollisions finds the collider's
			// type through ColliderTypeLookUp.
			UpdateCollisions(col, true);
		}
	}
	
	public void Unregister(GameObject go, bool includeChildren) {
		
		if(includeChildren) {
			var colliders = go.GetComponentsInChildren(typeof(Collider));
			if(colliders.Length == 0) {
				if(Global.instance.debug) {
					Debug.LogWarning("No Colliders found to unregister!");
				}
			}
			else {
				foreach(Collider col in colliders) {
					UnregisterCollider(col);
				}
			}
		}
		else {
			if(!go.collider) {
				if(Global.instance.debug) {
					Debug.LogWarning("No Colliders found to unregister!");
				}
			}
			else {
				UnregisterCollider(go.collider);
			}
		}
	}
	
	void UnregisterCollider(Collider col) {
		
		if(ColliderTypeLookUp[col] == null) {
			if(Global.instance.debug) {
				Debug.LogWarning("Trying to unregister a collider that isn't registered: " + col.name);
			}
		}
		else {
			string type = (string)ColliderTypeLookUp[col];
			// Collisions are restored before the lookup entry is removed, since UpdateCollisions
			// needs the type to find the paired types.
			UpdateCollisions(col, false);
			ArrayList typeList = (ArrayList)PhysicsTypes[type];
			typeList.Remove(col);
			ColliderTypeLookUp.Remove(col);
		}
	}
	
	
	void UpdateCollisions(Collider col, bool ignore) {
		// A type that ignores itself has its own name in its pair list, so the collider is paired
		// with the other colliders of its type; the col != checkCol test keeps it from being
		// paired with itself, and destroyed colliders are skipped.
		ArrayList pairs = (ArrayList)IgnoreCollisionPairs[ColliderTypeLookUp[col]];
		foreach(string pairKey in pairs) {
			foreach(Collider checkCol in (ArrayList)PhysicsTypes[pairKey]) {
				if(!checkCol)								
					continue;
				else {
					if(col != checkCol) {
						Physics.IgnoreCollision(col, checkCol, ignore);
					}
					else									
						continue;
				}
			}
		}
		
	}
	
	public void IgnoreCollision(string type1, string type2, bool ignore) {
		bool identicalRequest = false;
		// With equal names, ignoreList1 and ignoreList2 are the same list, so the second table
		// creation and second list edit are skipped to avoid a duplicate entry.
		if(type1.Equals(type2))		identicalRequest = true;
		
		if(PhysicsTypes[type1] == null) {
			PhysicsTypes.Add(type1, new ArrayList());
			IgnoreCollisionPairs.Add(type1, new ArrayList());
		}
		if(PhysicsTypes[type2] == null && !identicalRequest) {
			PhysicsTypes.Add(type2, new ArrayList());
			IgnoreCollisionPairs.Add(type2, new ArrayList());
		}
				
		
		ArrayList ignoreList1 = (ArrayList)IgnoreCollisionPairs[type1];
		ArrayList ignoreList2 = (ArrayList)IgnoreCollisionPairs[type2];
		
		
		// Example: IgnoreCollision("Player", "Enemy", true) adds "Enemy" to Player's list and
		// "Player" to Enemy's, then ignores every live Player/Enemy collider pair; a repeat call
		// finds "Enemy" already listed and returns before touching colliders.
		if(ignore) {
			if(ignoreList1.Contains(type2)) {
				if(Global.instance.debug) {
					Debug.LogWarning(type1 + " is already ignoring " + type2);
				}
				return;
			}
			ignoreList1.Add(type2);
			if(!identicalRequest) {
				if(ignoreList2.Contains(type1)) {
					if(Global.instance.debug) {
						Debug.LogWarning(type2 + " is already ignoring " + type1);
					}
					return;
				}
				ignoreList2.Add(type1);
			}
		}
		else {
			if(!ignoreList1.Contains(type2)) {
				if(Global.instance.debug) {
					Debug.LogWarning(type1 + " wasn't ignoring " + type2);
				}
				return;
			}
			ignoreList1.Remove(type2);
			if(!identicalRequest) {
				if(!ignoreList2.Contains(type1)) {
					if(Global.instance.debug) {
						Debug.LogWarning(type2 + " wasn't ignoring " + type1);
					}
					return;
				}
				ignoreList2.Remove(type1);
			}
		}
				
		// Only colliders registered so far are affected here; colliders registered later get the
		// same setting through UpdateCollisions.
		foreach(Collider col1 in (ArrayList)PhysicsTypes[type1]) {
			if(!col1)						continue;
			foreach(Collider col2 in (ArrayList)PhysicsTypes[type2]) {
				if(!col2) 					continue;
				if(col1 != col2) {
					Physics.IgnoreCollision(col1, col2, ignore);
				}
				else					continue;
			}
		}
		
	}
	
	// toggle debug mode
	public void Update() {
		if(Global.instance.debug && Input.GetKeyDown("f")) {
			displayDebug = !displayDebug;
		}
	}
	
	public void OnGUI() {
		if(!displayDebug)		return;
		
		// The area starts at debugOffset and stretches to the screen's bottom-right corner.
		GUILayout.BeginArea(new Rect(debugOffset.x, debugOffset.y, Screen.width - debugOffset.x, Screen.height - debugOffset.y));
		
		string s = "PhysicsTypes Hashtable:";
		foreach(DictionaryEntry entry in PhysicsTypes) {
			s += "\n" + entry.Key + ": [";
			foreach(Collider col in (IEnumerable)entry.Value) {
				// Skips colliders that were destroyed without being unregistered.
				if(!col)					continue;
				s += col.name + ", ";
			}
			s += "]";
		}
		
		GUILayout.Label(s);
		
		s = "IgnoreCollisionPairs Hashtable:";
		foreach(DictionaryEntry entry in IgnoreCollisionPairs) {
			s += "\n" + entry.Key + ": [";
			foreach(string t in (IEnumerable)entry.Value) {
				s += t + ", ";
			}
			s += "]";
		}
		
		GUILayout.Label(s);
		
		s = "Unregistered Colliders:";
		// Lists each collider FindObjectsOfType returns that has no type, marking triggers.
		foreach(Collider col in FindObjectsOfType(typeof(Collider))) {
			if(ColliderTypeLookUp[col] == null) {
				s += "\n" + col.name;
				if(col.isTrigger)	s += " (Trigger)";
			}
		}
		GUILayout.Label(s);
		GUILayout.EndArea();
	}
	
	public void Main() { }
}
