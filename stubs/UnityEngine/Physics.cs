// Stands in for the game engine's physics: axis-aligned box colliders and bodies that only drift.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// The box ignores the object's rotation here, while Unity's BoxCollider turns with its
		/// transform.
		/// </summary>
		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }

		internal float Distance(Vector3 p)
		{
			Vector3 c = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
			return Vector3.Distance(p, c);
		}
	}

	// No gravity and no collisions: the frame loop moves a body by its velocity.
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force)
		{
			velocity += force * Time.deltaTime;
		}
	}

	public static class Physics
	{
		static IEnumerable<BoxCollider> Boxes()
		{
			return Engine.objects.Select(g => g.GetComponent<BoxCollider>()).Where(b => b != null);
		}

		static float[] Axes(Vector3 v)
		{
			return new[] { v.x, v.y, v.z };
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (BoxCollider b in Boxes())
			{
				float enter = 0f, exit = float.PositiveInfinity;
				float[] o = Axes(ray.origin), d = Axes(ray.direction), lo = Axes(b.min), hi = Axes(b.max);
				for (int i = 0; i < 3; i++)
				{
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					enter = System.Math.Max(enter, System.Math.Min(t1, t2));
					exit = System.Math.Min(exit, System.Math.Max(t1, t2));
				}
				// A ray that starts inside a box does not hit it.
				if (enter > 0f && enter <= exit && enter <= best)
				{
					best = enter;
					hit.point = ray.origin + ray.direction * enter;
					hit.transform = b.transform;
				}
			}
			return hit.transform != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Boxes().Where(b => b.Distance(position) <= radius).ToArray();
		}

		public static bool CheckSphere(Vector3 position, float radius, LayerMask layerMask)
		{
			return Boxes().Any(b => (layerMask.value & 1 << b.gameObject.layer) != 0 && b.Distance(position) <= radius);
		}
	}
}
