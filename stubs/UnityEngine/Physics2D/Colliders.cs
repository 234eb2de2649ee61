// Stand-in for Unity's 2D physics components (Collider2D, BoxCollider2D, CircleCollider2D, Rigidbody2D)
// and the query and contact results (RaycastHit2D, Collision2D). Shapes follow the transform's
// position, rotation and lossy scale; bodies are moved by Physics2D.Simulate.
namespace UnityEngine
{
	public enum RigidbodyType2D
	{
		Dynamic = 0,
		Kinematic = 1,
		Static = 2
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }

		/// <summary>The Rigidbody2D on this object or the nearest parent that has one.</summary>
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		/// <summary>The world-space box around the shape.</summary>
		public Bounds bounds { get { return WorldShape().GetBounds(transform.position.z); } }

		internal abstract Shape2D WorldShape();

		/// <summary>Unity ends the contacts of a collider that is disabled, deactivated or destroyed (Physics2D.callbacksOnDisable).</summary>
		void OnDisable() { Physics2D.EndContacts(this); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		internal override Shape2D WorldShape()
		{
			Vector2 half = size * 0.5f;
			Vector3 position = transform.position, scale = transform.lossyScale;
			Quaternion rotation = transform.rotation;
			Vector2[] corners = new Vector2[4];
			for (int i = 0; i < 4; i++)
			{
				Vector2 local = offset + new Vector2(i == 1 || i == 2 ? half.x : -half.x, i >= 2 ? half.y : -half.y);
				corners[i] = position + rotation * new Vector3(local.x * scale.x, local.y * scale.y, 0f);
			}
			return new Shape2D { points = corners };
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		/// <summary>The radius grows with the larger of the x and y scales.</summary>
		internal override Shape2D WorldShape()
		{
			Vector3 scale = transform.lossyScale;
			return Shape2D.Point(transform.TransformPoint(offset), radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y)));
		}
	}

	public sealed class Rigidbody2D : Component
	{
		Vector2? m_MoveTarget;

		public Vector2 velocity { get; set; }
		/// <summary>Degrees per second about the z axis.</summary>
		public float angularVelocity { get; set; }
		public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		/// <summary>The body goes there at the next physics step.</summary>
		public void MovePosition(Vector2 position) { m_MoveTarget = position; }

		/// <summary>One step of the simulation: to the MovePosition target, else by velocity; turned by angularVelocity.</summary>
		internal void Step(float step)
		{
			if (bodyType == RigidbodyType2D.Static)
				return;
			if (m_MoveTarget.HasValue)
			{
				position = m_MoveTarget.Value;
				m_MoveTarget = null;
			}
			else if (velocity.sqrMagnitude > 0f)
				position = position + velocity * step;
			if (angularVelocity != 0f)
				transform.rotation = Quaternion.AngleAxis(angularVelocity * step, Vector3.forward) * transform.rotation;
		}
	}

	public struct RaycastHit2D
	{
		Collider2D m_Collider;
		Vector2 m_Point;
		float m_Distance;

		internal RaycastHit2D(Collider2D collider, Vector2 point, float distance)
		{
			m_Collider = collider;
			m_Point = point;
			m_Distance = distance;
		}

		public Collider2D collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Vector2 point { get { return m_Point; } }
		public float distance { get { return m_Distance; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.m_Collider != null; }
	}

	/// <summary>A contact as one side sees it: collider is the other side's collider.</summary>
	public class Collision2D
	{
		internal Collision2D(Collider2D collider)
		{
			this.collider = collider;
			rigidbody = collider.attachedRigidbody;
		}

		public Collider2D collider { get; private set; }
		public Rigidbody2D rigidbody { get; private set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}
}
