// Stands in for the Unity engine: the components and assets the game's scripts use (camera, sound, physics
// bodies, particles, animation, navigation, UI text), each with the members they call and the state those
// members keep. Nothing is drawn, heard or simulated. Not Unity's code.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The stand-in's screen, in pixels.
		const float Width = 800, Height = 600;

		public Rect rect = new Rect(0, 0, 1, 1);
		public Rect pixelRect { get { return new Rect(rect.x * Width, rect.y * Height, rect.width * Width, rect.height * Height); } }

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		// From the camera through the screen point, with a 60 degree vertical field of view.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float scale = (float)Math.Tan(Math.PI / 6) / (Height / 2);
			var direction = new Vector3((position.x - Width / 2) * scale, (position.y - Height / 2) * scale, 1);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		bool paused;

		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; paused = false; }
		public void Pause() { paused |= isPlaying; isPlaying = false; }
		public void UnPause() { isPlaying |= paused; paused = false; }
	}

	public class Animator : Behaviour
	{
		// The state last played, for the host to read.
		public string state;

		public void Play(string stateName) { state = stateName; }
	}

	public class Animation : Behaviour
	{
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		internal MeshRenderer owner;

		public Color color;
	}

	public class MeshRenderer : Component
	{
		Material _material;

		// As in Unity, each renderer works on its own copy of the material it was given.
		public Material material
		{
			get
			{
				if (_material.owner != this) _material = new Material { color = _material.color, owner = this };
				return _material;
			}
			set { _material = value; }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}

	public class CapsuleCollider : Collider
	{
	}

	public class SphereCollider : Collider
	{
	}

	// What the host hands to OnCollisionEnter and OnCollisionExit: the other object.
	public class Collision
	{
		public Transform transform;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}

namespace UnityEngine.AI
{
	// Keeps where it is sent and whether it is stopped; nothing moves it.
	public class NavMeshAgent : Behaviour
	{
		public float speed, angularSpeed;
		public Vector3 velocity, destination;
		public bool isStopped;

		public void SetDestination(Vector3 target) { destination = target; }
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.Serialization
{
	// src/UnityEngine/AI/CollectObjects.cs opens this namespace; a namespace needs a type to exist.
	[AttributeUsage(AttributeTargets.Field)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}
