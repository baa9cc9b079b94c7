// Stand-in for the Unity engine, not Unity's own code: scene objects, components, behaviours and
// transforms. The stand-in has no hierarchy: every object stands alone in the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Object does not overload ==, so a destroyed object here still differs from null, unlike in
	/// Unity.
	/// </summary>
	public class Object
	{
		public string name;

		// Clones a GameObject, or the GameObject of a component, returning the clone's component of that type.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer, active = source.active };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component each in source.components.Where(c => !(c is Transform)).ToList())
				clone.Attach(each.Clone());
			return component != null ? clone.GetComponent(component.GetType()) : clone;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			Engine.Later(obj, t);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public Animation animation => GetComponent<Animation>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public AudioSource audio => GetComponent<AudioSource>();

		public void SetActive(bool value) { active = value; }

		/// <summary>
		/// RequireComponent is ignored here, while Unity's AddComponent also adds the components it
		/// names.
		/// </summary>
		public Component AddComponent(Type componentType) => Attach((Component)Activator.CreateInstance(componentType));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			(component as MonoBehaviour)?.Send("Awake");
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponentInChildren(Type type) => GetComponent(type);

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.active && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Animation animation => gameObject.animation;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
		public AudioSource audio => gameObject.audio;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		internal virtual Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal bool Live => enabled && gameObject.active && !gameObject.destroyed;

		public void Invoke(string methodName, float time)
		{
			Engine.Later(this, methodName, time);
		}

		// Runs the routine now up to its first yield, as Unity does.
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// Unity finds its messages by name, private or public.
		internal void Send(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A message method that returns IEnumerator runs none of its body here, while Unity
			// starts it as a coroutine.
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal override Component Clone()
		{
			MonoBehaviour clone = (MonoBehaviour)base.Clone();
			clone.started = false;
			return clone;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}
}
