// Stand-in for the Unity engine: the built-in components the scripts use. Physics is plain (a body
// moves by its velocity and turns by its angular velocity each step; the host sends the trigger and
// collision messages), rendering only tells what is seen, and sound only keeps its play state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += mode == ForceMode.Acceleration ? force * Time.deltaTime : mode == ForceMode.Impulse ? force / mass : force;
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode)
		{
			AddForce(transform.rotation * force, mode);
		}
	}

	public enum ForceMode { Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds;
	}

	public class BoxCollider : Collider { }

	/// <summary>Keeps the torques it is given; there is no wheel physics.</summary>
	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal bool seen;
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = Engine.objects.Find(g => g.tag == "MainCamera" && g.activeInHierarchy);
				return go ? go.GetComponent<Camera>() : null;
			}
		}
	}

	/// <summary>A blank placeholder clip: the game's sound files are not here.</summary>
	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool playOnAwake = true;
		public float minDistance = 1;
		public float maxDistance = 500;
		public AudioRolloffMode rolloffMode;
		private bool playing;
		private double startedAt;

		/// <summary>Turns false when a clip that does not loop has played out.</summary>
		public bool isPlaying { get { return playing && (loop || Engine.unscaledTime - startedAt < clip.length); } }

		public void Play()
		{
			playing = clip != null;
			startedAt = Engine.unscaledTime;
		}

		public void Pause() { playing = false; }
		public void Stop() { playing = false; }

		private void OnEnable()
		{
			if (playOnAwake) Play();
		}

		private void OnDisable()
		{
			Stop();
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear }
}
