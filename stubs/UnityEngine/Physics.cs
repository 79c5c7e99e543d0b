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

		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }

		internal float Distance(Vector3 p)
		{
			Vector3 c = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
			return Vector3.Distance(p, c);
		}
	}

	/// <summary>
	/// No gravity and no collisions: the frame loop moves a body by its velocity.
	/// </summary>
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

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (BoxCollider b in Boxes())
			{
				float enter = 0f, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
					float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
					float lo = i == 0 ? b.min.x : i == 1 ? b.min.y : b.min.z;
					float hi = i == 0 ? b.max.x : i == 1 ? b.max.y : b.max.z;
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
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
