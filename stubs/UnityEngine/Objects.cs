// A plain stand-in of the Unity engine's objects and components: only the members that
// MotorBike_Engine.cs calls, plus AddComponent for the example. No physics, renderer or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject
	{
		readonly List<Component> components = new List<Component>();
		public bool active = true;
		public readonly Transform transform;

		public GameObject ()
		{
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal T GetComponent<T> () where T : Component
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return null;
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}
	}

	public class Component
	{
		internal GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return gameObject.GetComponent<Rigidbody>(); }
		}

		public AudioSource audio
		{
			get { return gameObject.GetComponent<AudioSource>(); }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Light : Behaviour
	{
	}

	// No parent hierarchy: local angles are the object's own. Setting localEulerAngles turns
	// rotation with it; setting rotation leaves the stored angles as they were.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		Vector3 angles;

		public Vector3 localEulerAngles
		{
			// Returns the angles exactly as last set, so -5 reads back as -5. Unity derives them
			// from the rotation and gives each in the range 0 to 360.
			get { return angles; }
			set
			{
				angles = value;
				rotation = Quaternion.Euler(value.x, value.y, value.z);
			}
		}

		public Vector3 up
		{
			get { return rotation * new Vector3(0, 1, 0); }
		}

		public Vector3 TransformPoint (Vector3 point)
		{
			return position + rotation * point;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		public Vector3 velocity;
		public float drag;
	}

	public class WheelCollider : Component
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		/// <summary>
		/// A settable field in this stub, whereas Unity's WheelCollider.rpm is read-only and comes
		/// from the physics.
		/// </summary>
		public float rpm;
		public Vector3 center;
		public float radius;
		public float suspensionDistance;
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials;
	}

	public class Material
	{
		public Color color;
	}

	public class AudioSource : Behaviour
	{
		float volumeValue = 1;
		float pitchValue = 1;

		public float volume
		{
			get { return volumeValue; }
			set { volumeValue = Math.Clamp(value, 0, 1); }
		}

		public float pitch
		{
			get { return pitchValue; }
			set { pitchValue = Math.Clamp(value, -3, 3); }
		}
	}

	public class Texture
	{
		public string name;
	}
}
