// Stand-in for the Unity engine, not Unity's own code. Engine is the host side of the stand-in and no
// Unity API: the example and the tests load a level, set the screen, step frames, click and read what
// OnGUI drew.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// One thing that OnGUI drew this frame: a texture, a label, a box or a button.
	public struct Drawing
	{
		public Rect rect;
		public string text;
		public Texture texture;
	}

	public static class Engine
	{
		class Pending
		{
			public float due;
			public int frame;
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public Object target;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		static List<Pending> invokes = new List<Pending>(), routines = new List<Pending>(), destroys = new List<Pending>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static Vector2? click;
		static int frame;

		// What OnGUI drew in the last frame.
		public static List<Drawing> drawn = new List<Drawing>();

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		// Clears the scene and the clock, as loading a scene does.
		public static void LoadLevel(string name, int index)
		{
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			touching.Clear();
			ignored.Clear();
			drawn.Clear();
			click = null;
			Time.time = Time.deltaTime = 0;
			Application.loadedLevelName = name;
			Application.loadedLevel = index;
		}

		// A click at a point in GUI coordinates, for the next OnGUI pass.
		public static void Click(Vector2 point)
		{
			click = point;
		}

		public static void Step(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours())
				if (!behaviour.started && behaviour.Live)
				{
					behaviour.started = true;
					behaviour.Send("Start");
				}
			Send("Update");
			for (List<Pending> due; (due = Due(invokes)).Count > 0; )
				foreach (Pending invoke in due)
					if (!invoke.owner.gameObject.destroyed)
						invoke.owner.Send(invoke.method);
			foreach (Pending routine in Due(routines))
				Resume(routine.owner, routine.routine);
			Move();
			drawn.Clear();
			Send("OnGUI");
			click = null;
			foreach (Pending destroy in Due(destroys))
			{
				GameObject gameObject = destroy.target as GameObject;
				Component component = destroy.target as Component;
				if (gameObject != null)
				{
					gameObject.destroyed = true;
					objects.Remove(gameObject);
				}
				else
					component.gameObject.components.Remove(component);
			}
		}

		static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && behaviour.Live)
					behaviour.Send(message);
		}

		internal static IEnumerable<Collider> Colliders() => objects.Where(o => o.active).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled);

		static List<Pending> Due(List<Pending> list)
		{
			System.Predicate<Pending> due = p => p.due <= Time.time && p.frame < frame;
			List<Pending> found = list.FindAll(due);
			list.RemoveAll(due);
			return found;
		}

		internal static void Later(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Pending { owner = owner, method = method, due = Time.time + delay });
		}

		internal static void Later(Object target, float delay)
		{
			destroys.Add(new Pending { target = target, due = Time.time + delay });
		}

		// Runs a coroutine to its next yield: after a WaitForSeconds it goes on when they have passed,
		// after any other yield on the next frame.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner.gameObject.destroyed || !routine.MoveNext())
				return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add(new Pending { owner = owner, routine = routine, due = Time.time + (wait != null ? wait.seconds : 0), frame = frame });
		}

		internal static bool Draw(Rect rect, string text, Texture texture)
		{
			drawn.Add(new Drawing { rect = rect, text = text, texture = texture });
			return click.HasValue && rect.Contains(click.Value);
		}

		// Moves the rigidbodies by their velocity, then sends OnCollisionEnter to both objects of each
		// pair of colliders that began to overlap.
		static void Move()
		{
			foreach (Rigidbody body in objects.Where(o => o.active).SelectMany(o => o.components.OfType<Rigidbody>()))
				if (!body.isKinematic && body.constraints != RigidbodyConstraints.FreezeAll)
					body.position += body.velocity * Time.deltaTime;
			List<Collider> colliders = Colliders().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (ignored.Contains((a, b)) || ignored.Contains((b, a)) || !a.Overlaps(b))
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
					{
						Collide(a, b);
						Collide(b, a);
					}
				}
			touching = now;
		}

		static void Collide(Collider self, Collider other)
		{
			Collision collision = new Collision { contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } } };
			foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (behaviour.Live)
					behaviour.Send("OnCollisionEnter", collision);
		}
	}
}
