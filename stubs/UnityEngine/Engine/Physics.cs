// Stand-in for the Unity engine (UnityEngine): only the members this project calls.
// Physics is plain: colliders and bodies keep their values, casts hit nothing but the floor a loaded scene lays (a
// blank placeholder for the scene's floor), CharacterController.Move moves the transform and stops on that floor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }

	public struct LayerMask
	{
		static readonly string[] s_Names = new string[32];
		static LayerMask()
		{
			s_Names[0] = "Default"; s_Names[1] = "TransparentFX"; s_Names[2] = "Ignore Raycast"; s_Names[4] = "Water"; s_Names[5] = "UI";
		}
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
		// The project's layer names (its tag manager is not here) get the free user layers 8..31 as they are first asked for.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			lock (s_Names)
			{
				int i = Array.IndexOf(s_Names, layerName);
				if (i >= 0) return i;
				for (i = 8; i < 32; i++) if (s_Names[i] == null) { s_Names[i] = layerName; return i; }
			}
			return -1;
		}
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		internal Collider m_Collider;
		public Collider collider { get { return m_Collider; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
	}

	public class Collision
	{
		public Collider collider { get; set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { return m_GameObject != null ? m_GameObject.GetComponentInParent<Rigidbody>() : null; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		/// <summary>
		/// Always a miss in this stub, unlike Unity, which tests the ray against this collider.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
		public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds { get { float r = radius * 2f * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y), Mathf.Abs(transform.lossyScale.z)); return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r)); } }
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		/// <summary>
		/// There is no bounds override here, so a capsule gets zero-size bounds at its position,
		/// unlike Unity, which gives the capsule's box.
		/// </summary>
		public int direction { get; set; } = 1;
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		/// <summary>
		/// The Force and Acceleration modes change nothing in this stub, unlike Unity, which
		/// applies them over the next physics steps.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic && (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange)) velocity += mode == ForceMode.Impulse ? force / mass : force; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which puts the body to sleep.
		/// </summary>
		public void Sleep() { }
	}

	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float slopeLimit { get; set; } = 45f;
		public float stepOffset { get; set; } = 0.3f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			CollisionFlags flags = CollisionFlags.None;
			float floor;
			if (Physics.FloorHeight(out floor) && from.y >= floor && to.y < floor)
			{
				to.y = floor;
				flags = CollisionFlags.Below;
			}
			transform.position = to;
			isGrounded = flags == CollisionFlags.Below;
			velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
			return flags;
		}
	}

	public class ControllerColliderHit
	{
		public CharacterController controller { get; set; }
		public Collider collider { get; set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
		const float Inf = float.PositiveInfinity;
		static readonly HashSet<int> s_Ignored = new HashSet<int>();

		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { int k = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2); if (ignore) s_Ignored.Add(k); else s_Ignored.Remove(k); }

		// The loaded scene's floor: a flat ground at height 0 (where the battle server's spawns stand) on the Default layer.
		static Collider s_Floor;
		internal static void LayFloor() { s_Floor = new GameObject("Floor").AddComponent<BoxCollider>(); }
		internal static bool FloorHeight(out float height)
		{
			height = s_Floor != null && s_Floor.gameObject.activeInHierarchy ? s_Floor.transform.position.y : 0f;
			return s_Floor != null && s_Floor.gameObject.activeInHierarchy;
		}

		// A sphere of the radius (0: a ray) cast from origin meets the floor from above.
		static bool CastFloor(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float floor;
			Vector3 dir = direction.normalized;
			if (!FloorHeight(out floor) || (layerMask & 1 << s_Floor.gameObject.layer) == 0 || dir.y >= 0f || origin.y - radius < floor)
				return false;
			float d = (origin.y - radius - floor) / -dir.y;
			if (d > maxDistance)
				return false;
			hitInfo = new RaycastHit { point = origin + dir * d + Vector3.down * radius, normal = Vector3.up, distance = d, m_Collider = s_Floor };
			return true;
		}
		static RaycastHit[] CastFloorAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return CastFloor(origin, radius, direction, maxDistance, layerMask, out hit) ? new[] { hit } : new RaycastHit[0];
		}
		static int Fill(RaycastHit[] hits, RaycastHit[] results) { int n = Math.Min(hits.Length, results.Length); Array.Copy(hits, results, n); return n; }

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Inf, int layerMask = DefaultRaycastLayers) { RaycastHit hit; return CastFloor(origin, 0f, direction, maxDistance, layerMask, out hit); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Inf, int layerMask = DefaultRaycastLayers) { return CastFloor(origin, 0f, direction, maxDistance, layerMask, out hitInfo); }
		public static bool Raycast(Ray ray, float maxDistance = Inf, int layerMask = DefaultRaycastLayers) { RaycastHit hit; return CastFloor(ray.origin, 0f, ray.direction, maxDistance, layerMask, out hit); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Inf, int layerMask = DefaultRaycastLayers) { return CastFloor(ray.origin, 0f, ray.direction, maxDistance, layerMask, out hitInfo); }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Inf, int layerMask = DefaultRaycastLayers) { return CastFloorAll(ray.origin, 0f, ray.direction, maxDistance, layerMask); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Inf, int layermask = DefaultRaycastLayers) { return CastFloorAll(origin, 0f, direction, maxDistance, layermask); }
		public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = Inf, int layerMask = DefaultRaycastLayers) { return Fill(RaycastAll(ray, maxDistance, layerMask), results); }
		public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = Inf, int layerMask = DefaultRaycastLayers) { return Fill(RaycastAll(origin, direction, maxDistance, layerMask), results); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) { RaycastHit hit; return Linecast(start, end, out hit, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) { return CastFloor(start, 0f, end - start, (end - start).magnitude, layerMask, out hitInfo); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Inf, int layerMask = DefaultRaycastLayers) { return CastFloor(origin, radius, direction, maxDistance, layerMask, out hitInfo); }
		public static bool SphereCast(Ray ray, float radius, float maxDistance = Inf, int layerMask = DefaultRaycastLayers) { RaycastHit hit; return CastFloor(ray.origin, radius, ray.direction, maxDistance, layerMask, out hit); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Inf, int layerMask = DefaultRaycastLayers) { return CastFloor(ray.origin, radius, ray.direction, maxDistance, layerMask, out hitInfo); }
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Inf, int layerMask = DefaultRaycastLayers) { return CastFloorAll(ray.origin, radius, ray.direction, maxDistance, layerMask); }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Inf, int layerMask = DefaultRaycastLayers) { return CastFloorAll(origin, radius, direction, maxDistance, layerMask); }
		/// <summary>
		/// Always empty in this stub, unlike Unity, which returns the colliders touching the
		/// sphere.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) { return new Collider[0]; }
	}
}
