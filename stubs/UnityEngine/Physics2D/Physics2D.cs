// Stand-in for UnityEngine.Physics2D: the casts and overlap queries the game calls, computed over the
// enabled colliders of active objects; Simulate moves the bodies one fixed step and sends the trigger
// and collision messages between layers that meet (the project's layer collision matrix, read by
// LoadSettings, stand-in only); UpdateMouseMessages (stand-in only) sends the OnMouse messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Physics2D
	{
		/// <summary>Every layer but Ignore Raycast, as Unity's queries use when no mask is given.</summary>
		const int DefaultRaycastLayers = ~(1 << 2);

		sealed class Contact
		{
			public Collider2D a, b;
			public bool trigger;
		}

		/// <summary>The settings file's form: each row a layer by name and the layers of the file it meets.</summary>
		[Serializable]
		class Settings
		{
			public LayerRow[] layerCollisionMatrix;
		}

		[Serializable]
		class LayerRow
		{
			public string layer;
			public string[] meets;
		}

		static Dictionary<long, Contact> s_Contacts = new Dictionary<long, Contact>();
		/// <summary>Per layer, the mask of the layers it meets: every one, until the settings say otherwise.</summary>
		static readonly int[] s_LayerCollisionMasks = Enumerable.Repeat(~0, 32).ToArray();
		static GameObject s_MouseOver, s_MousePressed;

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return First(RaycastAll(origin, direction, distance, layerMask));
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return Cast(Shape2D.Point(origin, 0f), direction, distance, layerMask);
		}

		public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
		{
			return First(BoxCastAll(origin, size, angle, direction, distance, layerMask));
		}

		public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction)
		{
			return BoxCastAll(origin, size, angle, direction, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
		{
			return Cast(Shape2D.Box(origin, size, angle), direction, distance, layerMask);
		}

		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			return First(CircleCastAll(origin, radius, direction, distance, layerMask));
		}

		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction)
		{
			return CircleCastAll(origin, radius, direction, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			return Cast(Shape2D.Point(origin, radius), direction, distance, layerMask);
		}

		public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
		{
			Shape2D box = Shape2D.Box(point, size, angle);
			return LiveColliders().Where(c => InMask(c, layerMask) && box.Overlaps(c.WorldShape())).ToArray();
		}

		/// <summary>
		/// Stand-in only: the layer collision matrix from a JSON file, {"layerCollisionMatrix": [{"layer": name,
		/// "meets": [names]}]}. Two layers of the file meet when the row of each names the other; a layer the
		/// file leaves out meets every layer, as in a new project.
		/// </summary>
		public static void LoadSettings(string path)
		{
			LayerRow[] rows = JsonUtility.FromJson<Settings>(File.ReadAllText(path)).layerCollisionMatrix;
			foreach (LayerRow row in rows)
				foreach (LayerRow other in rows)
					if (Array.IndexOf(row.meets, other.layer) < 0)
					{
						int layer1 = LayerMask.NameToLayer(row.layer), layer2 = LayerMask.NameToLayer(other.layer);
						s_LayerCollisionMasks[layer1] &= ~(1 << layer2);
						s_LayerCollisionMasks[layer2] &= ~(1 << layer1);
					}
		}

		static bool Meet(int layer1, int layer2) { return (s_LayerCollisionMasks[layer1] & (1 << layer2)) != 0; }

		static RaycastHit2D First(RaycastHit2D[] hits) { return hits.Length > 0 ? hits[0] : default(RaycastHit2D); }

		static bool InMask(Collider2D c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

		/// <summary>
		/// The shape moved along the direction up to the distance; every collider it touches on the way, one
		/// hit each, nearest first. A collider it starts in is hit at distance 0; a zero direction only
		/// tests the overlap where it stands.
		/// </summary>
		static RaycastHit2D[] Cast(Shape2D shape, Vector2 direction, float distance, int layerMask)
		{
			Vector2 dir = direction.sqrMagnitude > 1e-12f ? direction.normalized : Vector2.zero;
			float max = dir.sqrMagnitude > 0f ? Math.Max(distance, 0f) : 0f;
			// The box the shape sweeps through, to pass over far colliders quickly.
			Vector2 lo, hi;
			shape.MinMax(out lo, out hi);
			bool bounded = max < 1e6f;
			Vector2 move = dir * (bounded ? max : 0f);
			lo = new Vector2(lo.x + Math.Min(move.x, 0f), lo.y + Math.Min(move.y, 0f));
			hi = new Vector2(hi.x + Math.Max(move.x, 0f), hi.y + Math.Max(move.y, 0f));
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in LiveColliders())
			{
				if (!InMask(c, layerMask))
					continue;
				Shape2D target = c.WorldShape();
				Vector2 tlo, thi;
				target.MinMax(out tlo, out thi);
				if (bounded && (tlo.x > hi.x || tlo.y > hi.y || lo.x > thi.x || lo.y > thi.y))
					continue;
				float t = shape.CastAgainst(target, dir, max);
				if (t >= 0f)
					hits.Add(new RaycastHit2D(c, target.ClosestPoint(shape.Center + dir * t), t));
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		static List<Collider2D> LiveColliders()
		{
			List<Collider2D> live = new List<Collider2D>();
			foreach (GameObject go in Engine.gameObjects)
			{
				bool? active = null;
				foreach (Component component in go.components)
				{
					Collider2D c = component as Collider2D;
					if (c == null || c.m_Destroyed || !c.enabled)
						continue;
					if (active == null)
						active = go.activeInHierarchy && !go.IsTemplate;
					if (active.Value)
						live.Add(c);
				}
			}
			return live;
		}

		/// <summary>
		/// One fixed step, which the frame loop runs after FixedUpdate: each body of an active object moves
		/// by its velocity (or to its MovePosition target) and turns by its angular velocity; then every pair
		/// of overlapping colliders on layers that meet, where a body takes part, gets OnTrigger*2D (either is a
		/// trigger) or, with a dynamic body, OnCollision*2D: Enter when the contact is new, Stay while it lasts,
		/// Exit once it ends.
		/// Nothing is pushed apart.
		/// </summary>
		public static bool Simulate(float step)
		{
			foreach (GameObject go in Engine.gameObjects.ToArray())
				if (go && go.activeInHierarchy && !go.IsTemplate)
					foreach (Rigidbody2D body in go.GetComponents<Rigidbody2D>())
						body.Step(step);

			List<Collider2D> colliders = LiveColliders();
			int n = colliders.Count;
			Shape2D[] shapes = new Shape2D[n];
			Bounds[] boxes = new Bounds[n];
			Rigidbody2D[] bodies = new Rigidbody2D[n];
			for (int i = 0; i < n; i++)
			{
				shapes[i] = colliders[i].WorldShape();
				boxes[i] = shapes[i].GetBounds(0f);
				bodies[i] = colliders[i].attachedRigidbody;
			}
			// Sweep and prune along x, then the exact test.
			int[] order = Enumerable.Range(0, n).OrderBy(i => boxes[i].min.x).ToArray();
			Dictionary<long, Contact> current = new Dictionary<long, Contact>();
			for (int oi = 0; oi < n; oi++)
			{
				int i = order[oi];
				for (int oj = oi + 1; oj < n && boxes[order[oj]].min.x <= boxes[i].max.x; oj++)
				{
					int j = order[oj];
					bool trigger;
					if (boxes[j].min.y > boxes[i].max.y || boxes[i].min.y > boxes[j].max.y)
						continue;
					if (!Interacts(colliders[i], bodies[i], colliders[j], bodies[j], out trigger) || !shapes[i].Overlaps(shapes[j]))
						continue;
					Contact contact = NewContact(colliders[i], colliders[j], trigger);
					current[Key(contact.a, contact.b)] = contact;
				}
			}

			Dictionary<long, Contact> previous = s_Contacts;
			s_Contacts = current;
			List<KeyValuePair<long, string>> events = new List<KeyValuePair<long, string>>();
			foreach (long key in current.Keys)
				events.Add(new KeyValuePair<long, string>(key, previous.ContainsKey(key) ? "Stay" : "Enter"));
			List<Contact> ended = previous.Where(p => !current.ContainsKey(p.Key)).Select(p => p.Value).ToList();
			foreach (KeyValuePair<long, string> e in events)
			{
				Contact contact;
				// A script may have disabled one of the two meanwhile, which already ended the contact.
				if (s_Contacts.TryGetValue(e.Key, out contact))
					Send(contact, e.Value);
			}
			foreach (Contact contact in ended)
				Send(contact, "Exit");
			return true;
		}

		static bool Interacts(Collider2D a, Rigidbody2D bodyA, Collider2D b, Rigidbody2D bodyB, out bool trigger)
		{
			trigger = a.isTrigger || b.isTrigger;
			if (bodyA == bodyB || !Meet(a.gameObject.layer, b.gameObject.layer))
				return false;
			if (trigger)
				return Moves(bodyA) || Moves(bodyB);
			return IsDynamic(bodyA) || IsDynamic(bodyB);
		}

		static bool Moves(Rigidbody2D body) { return body != null && body.bodyType != RigidbodyType2D.Static; }
		static bool IsDynamic(Rigidbody2D body) { return body != null && body.bodyType == RigidbodyType2D.Dynamic; }

		static Contact NewContact(Collider2D x, Collider2D y, bool trigger)
		{
			bool swap = x.GetInstanceID() > y.GetInstanceID();
			return new Contact { a = swap ? y : x, b = swap ? x : y, trigger = trigger };
		}

		static long Key(Collider2D a, Collider2D b) { return ((long)a.GetInstanceID() << 32) ^ (uint)b.GetInstanceID(); }

		/// <summary>Called when a collider is disabled, deactivated or destroyed: its contacts end now, with Exit.</summary>
		internal static void EndContacts(Collider2D collider)
		{
			List<long> keys = s_Contacts.Where(p => ReferenceEquals(p.Value.a, collider) || ReferenceEquals(p.Value.b, collider)).Select(p => p.Key).ToList();
			foreach (long key in keys)
			{
				Contact contact;
				if (!s_Contacts.TryGetValue(key, out contact))
					continue;
				s_Contacts.Remove(key);
				Send(contact, "Exit");
			}
		}

		static void Send(Contact contact, string phase)
		{
			if (contact.trigger)
			{
				Deliver(contact.a, "OnTrigger" + phase + "2D", contact.b);
				Deliver(contact.b, "OnTrigger" + phase + "2D", contact.a);
			}
			else
			{
				Deliver(contact.a, "OnCollision" + phase + "2D", new Collision2D(contact.b));
				Deliver(contact.b, "OnCollision" + phase + "2D", new Collision2D(contact.a));
			}
		}

		/// <summary>To the scripts on the collider's object and, when the body is on another object, on that one too.</summary>
		static void Deliver(Collider2D self, string message, object argument)
		{
			GameObject go = self.gameObject;
			ScriptMessages.Send(go, message, argument);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != go)
				ScriptMessages.Send(body.gameObject, message, argument);
		}

		/// <summary>
		/// Stand-in only; the frame loop calls it once a frame before Update with the mouse's screen position
		/// and whether the left button went down or up this frame. The object under the mouse is the one
		/// nearest the main camera whose enabled collider holds the point (objects on Ignore Raycast are
		/// passed over); its scripts get OnMouseEnter when it becomes that object, OnMouseOver every frame,
		/// OnMouseExit when it stops being it, OnMouseDown on a press; OnMouseUp goes to the object pressed.
		/// </summary>
		public static void UpdateMouseMessages(Vector3 mouseScreenPosition, bool buttonDown, bool buttonUp)
		{
			GameObject over = null;
			Camera cam = Camera.main;
			if (cam != null)
			{
				Vector2 point = cam.ScreenToWorldPoint(mouseScreenPosition);
				float nearest = float.PositiveInfinity;
				foreach (Collider2D c in LiveColliders())
				{
					float depth = cam.WorldToScreenPoint(c.transform.position).z;
					if (c.gameObject.layer == 2 || depth < 0f || depth >= nearest || !c.WorldShape().Contains(point))
						continue;
					nearest = depth;
					over = c.gameObject;
				}
			}
			if (over != s_MouseOver)
			{
				if (s_MouseOver && s_MouseOver.activeInHierarchy)
					ScriptMessages.Send(s_MouseOver, "OnMouseExit", null);
				s_MouseOver = over;
				if (over)
					ScriptMessages.Send(over, "OnMouseEnter", null);
			}
			if (over)
				ScriptMessages.Send(over, "OnMouseOver", null);
			if (buttonDown && over)
			{
				s_MousePressed = over;
				ScriptMessages.Send(over, "OnMouseDown", null);
			}
			if (buttonUp)
			{
				if (s_MousePressed)
					ScriptMessages.Send(s_MousePressed, "OnMouseUp", null);
				s_MousePressed = null;
			}
		}
	}
}
