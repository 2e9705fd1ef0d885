// Stands in for Unity's physics (PhysX): colliders, rigidbodies, the character controller,
// raycasts and overlap queries against collider boxes, and trigger enter/stay/exit messages.
// Every collider is a box in its own transform's space (oriented by the transform, scaled by it);
// the step runs on Engine.PhysicsStep, after FixedUpdate, like Unity's internal physics update.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		private Vector3 m_Center;
		private Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		public Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 a = min, b = max;
			return new Vector3(Mathf.Clamp(point.x, a.x, b.x), Mathf.Clamp(point.y, a.y, b.y), Mathf.Clamp(point.z, a.z, b.z));
		}
	}

	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }

		public Vector3 GetPoint(float distance)
		{
			return m_Origin + m_Direction * distance;
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		private Vector3 m_Point;
		private Vector3 m_Normal;
		private float m_Distance;

		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Collider collider { get { return m_Collider; } }

		// The rigidbody's transform when the collider belongs to one, as in Unity.
		public Transform transform
		{
			get
			{
				if (m_Collider == null) return null;
				Rigidbody body = m_Collider.attachedRigidbody;
				return body != null ? body.transform : m_Collider.transform;
			}
		}
	}

	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	public class Collider : Component
	{
		private bool m_Enabled = true;
		private bool m_IsTrigger;

		public Collider()
		{
			Physics.Register(this);
		}

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		// A collider belongs to the first Rigidbody on its object or above it, as in Unity.
		public Rigidbody attachedRigidbody
		{
			get
			{
				Transform t = transform;
				while (t != null)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
					t = t.parent;
				}
				return null;
			}
		}

		public Bounds bounds
		{
			get
			{
				Physics.Box box = Physics.WorldBox(this);
				return new Bounds(box.center, box.aabbExtents * 2f);
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			return bounds.ClosestPoint(position);
		}

		// The collider's box in the space of its own transform.
		internal virtual void GetLocalBox(out Vector3 center, out Vector3 size)
		{
			center = Vector3.zero;
			size = Vector3.one;
		}
	}

	public class BoxCollider : Collider
	{
		private Vector3 m_Center = Vector3.zero;
		private Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		internal override void GetLocalBox(out Vector3 center, out Vector3 size)
		{
			center = m_Center;
			size = m_Size;
		}
	}

	// Not simulated: a body keeps its settings, its colliders move with it, and MovePosition
	// places it at the next physics step.
	public class Rigidbody : Component
	{
		private bool m_IsKinematic;
		private bool m_UseGravity = true;
		internal bool m_HasMove;
		internal Vector3 m_MoveTarget;

		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }

		public void MovePosition(Vector3 position)
		{
			m_MoveTarget = position;
			m_HasMove = true;
			Physics.RegisterMove(this);
		}
	}

	public class CharacterController : Collider
	{
		private Vector3 m_Center = Vector3.zero;
		private float m_Height = 2f;
		private float m_Radius = 0.5f;
		private float m_SkinWidth = 0.08f;
		private float m_StepOffset = 0.3f;
		private float m_SlopeLimit = 45f;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float skinWidth { get { return m_SkinWidth; } set { m_SkinWidth = value; } }
		public float stepOffset { get { return m_StepOffset; } set { m_StepOffset = value; } }
		public float slopeLimit { get { return m_SlopeLimit; } set { m_SlopeLimit = value; } }

		internal override void GetLocalBox(out Vector3 center, out Vector3 size)
		{
			center = m_Center;
			float d = m_Radius * 2f;
			size = new Vector3(d, Math.Max(m_Height, d), d);
		}

		// Moves the transform by motion; the controller stands on non-trigger colliders below it
		// (climbing steps up to stepOffset and slopes up to slopeLimit) and stops at walls. A
		// disabled controller does not move.
		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled || !gameObject.activeInHierarchy) return CollisionFlags.None;
			CollisionFlags flags;
			transform.position = Physics.MoveController(this, transform.position, motion, out flags);
			return flags;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		// As in Unity's default settings, queries hit triggers too.
		public static bool queriesHitTriggers = true;

		private static readonly List<Collider> s_Colliders = new List<Collider>();
		private static readonly List<Rigidbody> s_Moves = new List<Rigidbody>();
		private static List<Pair> s_Pairs = new List<Pair>();
		private static bool s_Hooked;

		internal struct Box
		{
			public Vector3 center;
			public Vector3 ax, ay, az;      // half-extent vectors in world space
			public Vector3 aabbExtents;
		}

		private struct Pair
		{
			public Collider a;
			public Collider b;
		}

		internal static void Register(Collider c)
		{
			Hook();
			s_Colliders.Add(c);
		}

		internal static void RegisterMove(Rigidbody body)
		{
			Hook();
			if (!s_Moves.Contains(body)) s_Moves.Add(body);
		}

		private static void Hook()
		{
			if (s_Hooked) return;
			s_Hooked = true;
			Engine.PhysicsStep += Simulate;
		}

		// ---- queries ----

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, layerMask);
		}

		// The nearest hit on the enabled colliders of active objects in the mask.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f) return false;
			List<Collider> list = Live();
			for (int i = 0; i < list.Count; i++)
			{
				Collider c = list[i];
				if (!Queried(c, layerMask)) continue;
				RaycastHit hit;
				if (RaycastOne(c, origin, dir, maxDistance, out hit) && (!found || hit.distance < hitInfo.distance))
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			return RaycastAll(origin, direction, maxDistance, DefaultRaycastLayers);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layermask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f) return hits.ToArray();
			List<Collider> list = Live();
			for (int i = 0; i < list.Count; i++)
			{
				Collider c = list[i];
				if (!Queried(c, layermask)) continue;
				RaycastHit hit;
				if (RaycastOne(c, origin, dir, maxDistance, out hit)) hits.Add(hit);
			}
			return hits.ToArray();
		}

		// The colliders whose box comes within radius of position.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> result = new List<Collider>();
			List<Collider> list = Live();
			for (int i = 0; i < list.Count; i++)
			{
				Collider c = list[i];
				if (!Queried(c, layerMask)) continue;
				Box box = WorldBox(c);
				if ((ClosestPoint(box, position) - position).sqrMagnitude <= radius * radius) result.Add(c);
			}
			return result.ToArray();
		}

		// ---- geometry ----

		private static bool Queried(Collider c, int layerMask)
		{
			if (c.isTrigger && !queriesHitTriggers) return false;
			return (layerMask & (1 << c.gameObject.layer)) != 0;
		}

		internal static bool IsLive(Collider c)
		{
			// a loaded prefab (template) is not in the scene
			return c != null && c.enabled && !c.gameObject.m_Template && c.gameObject.activeInHierarchy;
		}

		// The enabled colliders on active objects, in the order they were made; destroyed ones leave the list.
		private static List<Collider> Live()
		{
			List<Collider> live = new List<Collider>();
			for (int i = s_Colliders.Count - 1; i >= 0; i--)
			{
				if (s_Colliders[i] == null) s_Colliders.RemoveAt(i);
			}
			for (int i = 0; i < s_Colliders.Count; i++)
			{
				if (IsLive(s_Colliders[i])) live.Add(s_Colliders[i]);
			}
			return live;
		}

		internal static Box WorldBox(Collider c)
		{
			Vector3 center, size;
			c.GetLocalBox(out center, out size);
			Transform t = c.transform;
			Vector3 e = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
			Box box = new Box();
			box.center = t.TransformPoint(center);
			box.ax = t.TransformPoint(center + new Vector3(e.x, 0f, 0f)) - box.center;
			box.ay = t.TransformPoint(center + new Vector3(0f, e.y, 0f)) - box.center;
			box.az = t.TransformPoint(center + new Vector3(0f, 0f, e.z)) - box.center;
			box.aabbExtents = new Vector3(
				Math.Abs(box.ax.x) + Math.Abs(box.ay.x) + Math.Abs(box.az.x),
				Math.Abs(box.ax.y) + Math.Abs(box.ay.y) + Math.Abs(box.az.y),
				Math.Abs(box.ax.z) + Math.Abs(box.ay.z) + Math.Abs(box.az.z));
			return box;
		}

		// Box coordinates of a world point: how many half extents along each box axis.
		private static Vector3 ToBox(Box box, Vector3 p)
		{
			Vector3 d = p - box.center;
			return new Vector3(Coord(d, box.ax), Coord(d, box.ay), Coord(d, box.az));
		}

		private static float Coord(Vector3 d, Vector3 axis)
		{
			float sq = axis.sqrMagnitude;
			return sq > 0f ? Vector3.Dot(d, axis) / sq : 0f;
		}

		private static Vector3 ClosestPoint(Box box, Vector3 p)
		{
			Vector3 d = p - box.center;
			Vector3 q = box.center;
			q += ClampOnAxis(d, box.ax);
			q += ClampOnAxis(d, box.ay);
			q += ClampOnAxis(d, box.az);
			return q;
		}

		private static Vector3 ClampOnAxis(Vector3 d, Vector3 axis)
		{
			float sq = axis.sqrMagnitude;
			if (sq == 0f) return Vector3.zero;
			float k = Mathf.Clamp(Vector3.Dot(d, axis) / sq, -1f, 1f);
			return axis * k;
		}

		// Slab test of the line origin + t*dir against the box [min, max]: tEnter/tExit along the
		// line, the axis of the entry face, and whether the origin lies strictly inside.
		private static bool Slab(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, out float tEnter, out float tExit, out int axis, out bool inside)
		{
			tEnter = float.NegativeInfinity;
			tExit = float.PositiveInfinity;
			axis = -1;
			inside = true;
			for (int i = 0; i < 3; i++)
			{
				float o = origin[i], d = dir[i], lo = min[i], hi = max[i];
				if (!(o > lo && o < hi)) inside = false;
				if (Math.Abs(d) < 1e-12f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tEnter) { tEnter = t1; axis = i; }
				if (t2 < tExit) tExit = t2;
				if (tEnter > tExit) return false;
			}
			return true;
		}

		// One collider against a ray; dir is normalised. A ray that starts inside the box misses it,
		// as in Unity.
		internal static bool RaycastOne(Collider c, Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
		{
			return RaycastBox(c, WorldBox(c), origin, dir, maxDistance, out hit);
		}

		private static bool RaycastBox(Collider c, Box box, Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			// In box coordinates the box is [-1, 1] on each axis and t stays the world distance.
			Vector3 o = ToBox(box, origin);
			Vector3 d = ToBox(box, origin + dir) - o;
			float tEnter, tExit;
			int axis;
			bool inside;
			Vector3 one = Vector3.one;
			if (!Slab(o, d, -one, one, out tEnter, out tExit, out axis, out inside)) return false;
			if (inside || axis < 0 || tEnter < 0f || tEnter > maxDistance) return false;
			Vector3 n = axis == 0 ? box.ax : (axis == 1 ? box.ay : box.az);
			if (Vector3.Dot(n, dir) > 0f) n = -n;
			hit.m_Collider = c;
			hit.distance = tEnter;
			hit.point = origin + dir * tEnter;
			hit.normal = n.normalized;
			return true;
		}

		private static Vector3 Axis(Box box, int i)
		{
			return i == 0 ? box.ax : (i == 1 ? box.ay : box.az);
		}

		private static float Radius(Box box, Vector3 l)
		{
			return Math.Abs(Vector3.Dot(box.ax, l)) + Math.Abs(Vector3.Dot(box.ay, l)) + Math.Abs(Vector3.Dot(box.az, l));
		}

		// Separating axis test of two oriented boxes (strict: touching faces do not overlap).
		private static bool Overlap(Box a, Box b)
		{
			Vector3 d = b.center - a.center;
			for (int k = 0; k < 3; k++)
			{
				if (Math.Abs(d[k]) >= a.aabbExtents[k] + b.aabbExtents[k]) return false;
			}
			for (int i = 0; i < 3; i++)
			{
				if (!OverlapOn(a, b, d, Axis(a, i))) return false;
				if (!OverlapOn(a, b, d, Axis(b, i))) return false;
			}
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					Vector3 l = Vector3.Cross(Axis(a, i), Axis(b, j));
					if (l.sqrMagnitude < 1e-10f) continue;
					if (!OverlapOn(a, b, d, l)) return false;
				}
			}
			return true;
		}

		private static bool OverlapOn(Box a, Box b, Vector3 d, Vector3 l)
		{
			if (l.sqrMagnitude < 1e-12f) return true;
			return Math.Abs(Vector3.Dot(d, l)) < Radius(a, l) + Radius(b, l);
		}

		// ---- character controller ----

		internal static Vector3 MoveController(CharacterController cc, Vector3 start, Vector3 motion, out CollisionFlags flags)
		{
			flags = CollisionFlags.None;
			Box box = WorldBox(cc);
			float half = box.aabbExtents.y;
			float skin = cc.skinWidth;
			float radius = Math.Max(box.aabbExtents.x, box.aabbExtents.z);
			Vector3 centerOffset = box.center - start;
			// the solids near the move: non-trigger colliders other than the controller's own
			float reachOut = Math.Abs(motion.x) + Math.Abs(motion.z) + radius + skin + 0.01f;
			float reachUp = Math.Abs(motion.y) + cc.stepOffset + skin + 0.01f;
			Vector3 sweepMin = box.center - box.aabbExtents - new Vector3(reachOut, reachUp, reachOut);
			Vector3 sweepMax = box.center + box.aabbExtents + new Vector3(reachOut, reachUp, reachOut);
			List<Collider> solids = new List<Collider>();
			List<Box> solidBoxes = new List<Box>();
			List<Collider> list = Live();
			for (int i = 0; i < list.Count; i++)
			{
				Collider c = list[i];
				if (c == cc || c.isTrigger) continue;
				Box b = WorldBox(c);
				Vector3 lo = b.center - b.aabbExtents, hi = b.center + b.aabbExtents;
				if (lo.x > sweepMax.x || hi.x < sweepMin.x || lo.y > sweepMax.y || hi.y < sweepMin.y || lo.z > sweepMax.z || hi.z < sweepMin.z) continue;
				if (Under(c.transform, cc.transform)) continue;
				solids.Add(c);
				solidBoxes.Add(b);
			}

			Vector3 pos = start;
			// Sideways: rays at step height and at the centre stop the move at walls; surfaces
			// flatter than the slope limit are walked on instead.
			Vector3 side = new Vector3(motion.x, 0f, motion.z);
			float sideLen = side.magnitude;
			if (sideLen > 0f && solids.Count > 0)
			{
				Vector3 dir = side / sideLen;
				float bottom = box.center.y - half;
				float allowed = sideLen;
				float[] heights = { Math.Min(bottom + cc.stepOffset, box.center.y), box.center.y };
				for (int h = 0; h < heights.Length; h++)
				{
					Vector3 origin = new Vector3(box.center.x, heights[h], box.center.z);
					for (int i = 0; i < solids.Count; i++)
					{
						RaycastHit hit;
						if (!RaycastBox(solids[i], solidBoxes[i], origin, dir, sideLen + radius + skin, out hit)) continue;
						if (Vector3.Angle(hit.normal, Vector3.up) <= cc.slopeLimit) continue;
						float d = Math.Max(0f, hit.distance - radius - skin);
						if (d < allowed)
						{
							allowed = d;
							flags |= CollisionFlags.Sides;
						}
					}
				}
				pos += dir * allowed;
			}
			else
			{
				pos += side;
			}

			// Up and down: the feet rest skinWidth above the highest surface under the centre,
			// looking from step height down to where the move ends.
			float targetBottom = start.y + centerOffset.y - half + motion.y;
			Vector3 feet = new Vector3(pos.x + centerOffset.x, start.y + centerOffset.y - half, pos.z + centerOffset.z);
			if (motion.y > 0f)
			{
				Vector3 head = feet + new Vector3(0f, half * 2f, 0f);
				float allowedUp = motion.y;
				for (int i = 0; i < solids.Count; i++)
				{
					RaycastHit hit;
					if (RaycastBox(solids[i], solidBoxes[i], head, Vector3.up, motion.y + skin, out hit))
					{
						float d = Math.Max(0f, hit.distance - skin);
						if (d < allowedUp) { allowedUp = d; flags |= CollisionFlags.Above; }
					}
				}
				targetBottom = feet.y + allowedUp;
			}
			float lift = cc.stepOffset;
			Vector3 probe = feet + new Vector3(0f, lift, 0f);
			float reach = lift + Math.Max(0f, feet.y - targetBottom) + skin;
			float best = float.PositiveInfinity;
			for (int i = 0; i < solids.Count; i++)
			{
				RaycastHit hit;
				if (RaycastBox(solids[i], solidBoxes[i], probe, Vector3.down, reach, out hit) && hit.distance < best)
					best = hit.distance;
			}
			float finalBottom = targetBottom;
			if (best < float.PositiveInfinity)
			{
				float ground = probe.y - best;
				if (finalBottom <= ground + skin)
				{
					finalBottom = ground + skin;
					flags |= CollisionFlags.Below;
				}
			}
			pos.y = finalBottom - centerOffset.y + half;
			return pos;
		}

		private static bool Under(Transform t, Transform root)
		{
			for (; t != null; t = t.parent)
			{
				if (t == root) return true;
			}
			return false;
		}

		// ---- the step ----

		private static void Simulate()
		{
			for (int i = 0; i < s_Moves.Count; i++)
			{
				Rigidbody body = s_Moves[i];
				if (body != null && body.m_HasMove)
				{
					body.m_HasMove = false;
					body.transform.position = body.m_MoveTarget;
				}
			}
			s_Moves.Clear();
			Triggers();
		}

		// The body a collider moves with: its Rigidbody, or the controller itself.
		private static Component Body(Collider c)
		{
			Rigidbody body = c.attachedRigidbody;
			if (body != null) return body;
			if (c is CharacterController) return c;
			return null;
		}

		// Pairs of a collider that moves with a body and any other collider, one of them a trigger.
		private static void Triggers()
		{
			List<Collider> live = Live();
			int n = live.Count;
			Component[] bodies = new Component[n];
			Box[] boxes = new Box[n];
			bool[] boxed = new bool[n];
			List<int> moving = new List<int>();
			for (int i = 0; i < n; i++)
			{
				bodies[i] = Body(live[i]);
				if (bodies[i] != null) moving.Add(i);
			}
			List<Pair> now = new List<Pair>();
			for (int m = 0; m < moving.Count; m++)
			{
				int i = moving[m];
				for (int j = 0; j < n; j++)
				{
					if (j == i || (bodies[j] != null && j < i)) continue;
					Collider a = live[i], b = live[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (bodies[j] != null && bodies[i] == bodies[j]) continue;
					if (!boxed[i]) { boxes[i] = WorldBox(a); boxed[i] = true; }
					if (!boxed[j]) { boxes[j] = WorldBox(b); boxed[j] = true; }
					if (!Overlap(boxes[i], boxes[j])) continue;
					Pair p = new Pair();
					p.a = i < j ? a : b;
					p.b = i < j ? b : a;
					now.Add(p);
				}
			}
			List<Pair> before = s_Pairs;
			s_Pairs = now;
			for (int i = 0; i < now.Count; i++)
			{
				Pair p = now[i];
				if (!IsLive(p.a) || !IsLive(p.b)) continue;
				bool stay = IndexOf(before, p) >= 0;
				Send(p.a, p.b, stay ? "OnTriggerStay" : "OnTriggerEnter");
			}
			for (int i = 0; i < before.Count; i++)
			{
				Pair p = before[i];
				if (IndexOf(now, p) >= 0) continue;
				// Like Unity, a collider that was disabled, deactivated or destroyed gets no exit.
				if (!IsLive(p.a) || !IsLive(p.b)) continue;
				Send(p.a, p.b, "OnTriggerExit");
			}
		}

		private static int IndexOf(List<Pair> list, Pair p)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if ((object)list[i].a == (object)p.a && (object)list[i].b == (object)p.b) return i;
			}
			return -1;
		}

		private static void Send(Collider a, Collider b, string message)
		{
			SendTo(a, b, message);
			if (IsLive(a) && IsLive(b)) SendTo(b, a, message);
		}

		// The message goes to the scripts on the collider's object and on its rigidbody's object.
		private static void SendTo(Collider self, Collider other, string message)
		{
			GameObject go = self.gameObject;
			Rigidbody body = self.attachedRigidbody;
			GameObject bodyGo = body != null ? body.gameObject : null;
			Deliver(go, other, message);
			if (bodyGo != null && bodyGo != go) Deliver(bodyGo, other, message);
		}

		// To every script on the object, enabled or not, as Unity sends trigger messages.
		private static void Deliver(GameObject go, Collider other, string message)
		{
			if (go == null || !go.activeInHierarchy) return;
			MonoBehaviour[] scripts = go.GetComponents<MonoBehaviour>();
			for (int i = 0; i < scripts.Length; i++)
			{
				if (scripts[i] == null) continue;
				Engine.CallMessage(scripts[i], message, other);
				if (!go.activeInHierarchy) return;
			}
		}
	}
}
