// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// behaviours and the transform hierarchy. The frame loop that calls them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>As in the engine, a destroyed object tests false and equals null.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Equals compares references only, so a destroyed object does not equal null here, while
		/// Unity's Equals applies the same destroyed-is-null test as ==.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static void Destroy(Object o) { Engine.Destroy(o); }
		public static void DontDestroyOnLoad(Object o) { Engine.GameObjectOf(o).Root().keep = true; }
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }

		public static Object FindObjectOfType(Type type) { return Engine.Find(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type) { return Engine.Find(type).ToArray(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, keep, prefab;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
		/// defined in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = (Transform)AddComponent(typeof(Transform));
		}

		public bool active { get { return activeSelf; } set { activeSelf = value; } }
		public GameObject gameObject { get { return this; } }
		internal GameObject Root() { return transform.root.gameObject; }

		/// <summary>Takes part in the frame: not destroyed, not a prefab, active up to its root.</summary>
		internal bool live
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.destroyed || !t.gameObject.activeSelf || t.gameObject.prefab) return false;
				return true;
			}
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
			Engine.Created(c);
			return c;
		}

		public Component AddComponent(string className) { return AddComponent(Engine.TypeNamed(className)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		/// <summary>
		/// Every descendant is searched whatever its active state, while Unity's one-argument
		/// overload skips inactive game objects.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type) { return transform.Tree().SelectMany(t => t.gameObject.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!live) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= Engine.Call(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			// The options argument is ignored and each object gets DontRequireReceiver, so no
			// missing-receiver error is logged here, even where Unity would log one for
			// RequireReceiver.
			foreach (Transform t in transform.Tree().ToArray())
				t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>The first-created active object of that name.</summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.live && g.name == name); }
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return owner.GetComponentsInChildren(type); }

		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }

		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { owner.BroadcastMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			return Engine.StartCoroutine(this, methodName, (IEnumerator)Engine.Invoke(this, methodName, value));
		}

		public void StopCoroutine(string methodName) { Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName); }

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending { owner = this, name = methodName, due = Time.time + time }); }
	}

	public sealed class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			// Parent scale is left out here, in the position setter and in the parent setter,
			// which keeps world position and rotation but not world scale; Unity counts ancestors'
			// scale in all three.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position, worldUp); }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal IEnumerable<Transform> Tree() { return new[] { this }.Concat(children.SelectMany(c => c.Tree())); }
	}
}
