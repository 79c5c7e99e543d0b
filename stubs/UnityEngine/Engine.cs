// Stands in for the game engine: the scene, the frame loop, the clock, input, screen, GUI and camera.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// The scene and the frame loop that the host drives; one scene plays at a time.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		// The labels drawn in the last frame.
		public static List<string> labels = new List<string>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float due;
		}

		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			Time.time = 0f;
			Time.frameCount = 0;
			Input.keys.Clear();
			Input.axes.Clear();
			Input.Next();
		}

		// Runs a coroutine to its next yield, then keeps it until the yield is over.
		internal static void Step(Routine r)
		{
			routines.Remove(r);
			if (r.owner.gameObject.destroyed || !r.body.MoveNext())
				return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = Time.frameCount;
			r.due = Time.time + (wait == null ? 0f : wait.seconds);
			routines.Add(r);
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.time = Time.frameCount * Time.deltaTime;
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour s in scripts.Where(s => !s.started))
			{
				s.started = true;
				s.Send("Start");
			}
			foreach (MonoBehaviour s in scripts)
				s.Send("Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.frame < Time.frameCount && Time.time >= r.due - 1e-4f)
					Step(r);
			}
			foreach (GameObject g in objects.ToArray())
			{
				g.GetComponent<NavMeshAgent>()?.Walk();
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body != null)
					g.transform.position += body.velocity * Time.deltaTime;
			}
			labels.Clear();
			foreach (MonoBehaviour s in Scripts())
				s.Send("OnGUI");
			foreach (GameObject g in doomed)
				Remove(g);
			doomed.Clear();
			Input.Next();
		}

		static void Remove(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Transform child in g.transform)
				Remove(child.gameObject);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 s in this stub, so Frame sets time to frameCount / 60; in Unity, deltaTime
		/// is measured each frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time;
		public static int frameCount;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum KeyCode
	{
		E, P, V, Escape, LeftShift, Mouse0, Mouse1
	}

	// The host sets the held keys and axes; a key is down on the first frame it is held.
	public static class Input
	{
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<KeyCode> last = new HashSet<KeyCode>();

		internal static void Next()
		{
			last = new HashSet<KeyCode>(keys);
		}

		/// <summary>
		/// An axis that was never set reads 0 here, while Unity throws for an axis its input
		/// settings do not define.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.GetValueOrDefault(axisName); }
		/// <summary>
		/// This returns the same value as GetAxis here; Unity smooths GetAxis for keys and buttons
		/// but not GetAxisRaw.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !last.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
		public static bool lockCursor;
	}

	public enum TextAnchor
	{
		UpperLeft, MiddleCenter
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin();

		public static void Label(Rect position, string text)
		{
			Engine.labels.Add(text);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main { get { return Engine.objects.Find(g => g.tag == "MainCamera")?.GetComponent<Camera>(); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float k = System.MathF.Tan(fieldOfView * Mathf.PI / 360f) / (Screen.height / 2f);
			Vector3 dir = new Vector3((position.x - Screen.width / 2f) * k, (position.y - Screen.height / 2f) * k, 1f);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}
}
