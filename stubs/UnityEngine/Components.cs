// Stand-in for the game engine's built-in components and assets (UnityEngine): cameras, GUI
// elements, physics bodies, audio, renderers, and the attributes and enums the game names.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor }

	public class Texture : Object { }
	public class GUISkin : Object { }
	public class Material : Object { public Color color = new Color(1, 1, 1, 1); }

	public class AudioClip : Object
	{
		public float length;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return (Camera)Engine.Find(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled && ((Camera)c).tag == "MainCamera"); } }
		public static Camera mainCamera { get { return main; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float half = Screen.height / 2f, tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			Vector3 local = new Vector3((p.x - Screen.width / 2f) / half * tan, (p.y - half) / half * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		/// <summary>Viewport position times the screen size, plus the pixel inset.</summary>
		internal Rect screenRect
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}
	}

	public class GUIText : GUIElement { public string text = ""; }

	public class GUILayer : Behaviour
	{
		public GUIElement HitTest(Vector3 screenPosition) { return Engine.HitTest(screenPosition); }
	}

	public class TextMesh : Component { public string text = ""; }
	public class Joint : Component { }
	public class ParticleEmitter : Component { public bool emit = true; }

	public class Renderer : Component
	{
		[NonSerialized] Material own;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { Engine.Play(clip); }
		public void PlayOneShot(AudioClip clip) { Engine.Play(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Play(clip); }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;

		/// <summary>Velocity change of a force applied over one physics step.</summary>
		Vector3 Change(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return force * (Time.fixedDeltaTime / mass);
				case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
				case ForceMode.Impulse: return force / mass;
				default: return force;
			}
		}

		public void AddForce(Vector3 force) { velocity = velocity + Change(force, ForceMode.Force); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { velocity = velocity + Change(transform.rotation * force, mode); }
		public void AddTorque(Vector3 torque) { angularVelocity = angularVelocity + Change(torque, ForceMode.Force); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { angularVelocity = angularVelocity + Change(transform.rotation * torque, mode); }

		/// <summary>Pushes away from the explosion, lowered by upwardsModifier, falling off to nothing at radius.</summary>
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			float distance = Vector3.Distance(transform.position, position);
			if (distance > radius) return;
			Vector3 direction = (transform.position - (position - Vector3.up * upwardsModifier)).normalized;
			AddForce(direction * (force * (1 - distance / radius)));
		}
	}

	public struct ContactPoint { public Vector3 point; }

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}
}
