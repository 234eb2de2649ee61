/*
 * Sets a Rigidbody2D's velocity from an ordered list of speed modifiers. Each modifier is folded
 * over a starting zero vector. Adding or removing a modifier only marks the result dirty; it is
 * recomputed by the next FixedUpdate or speedValue read, or by a direct _Recalculate call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ships
{
	public class EnemyMovement : MonoBehaviour
	{
		private readonly List<ISpeedModifier> modifiers = new List<ISpeedModifier>();
		private Vector3 _speedValue;
		private Rigidbody2D rigidbody;

		public EnemyMovement()
		{
			isDirty = false;
		}

		private bool isDirty { get; set; }

		/// <summary>
		/// Reading this recomputes first if the result is dirty, so callers never see a stale value
		/// after a change.
		/// </summary>
		public Vector3 speedValue
		{
			get
			{
				if (isDirty)
				{
					_Recalculate();
				}

				return _speedValue;
			}
		}

		private void Start()
		{
			rigidbody = GetComponent<Rigidbody2D>();
		}

		private void FixedUpdate()
		{
			if (isDirty)
			{
				_Recalculate();
			}

			// Velocity is written every physics step, which overrides any other change to the
			// body's velocity.
			rigidbody.velocity = _speedValue;
		}

		/// <summary>
		/// Order matters. Example: additive (0,-2,0) then multiply 0.5 gives (0,-1,0), while the
		/// reverse order gives (0,-2,0). With no modifiers the speed is zero.
		/// </summary>
		public void _Recalculate()
		{
			var value = new Vector3();

			foreach (var modifier in modifiers)
			{
				if (modifier != null)
				{
					value = modifier.Modify(value);
				}
			}

			isDirty = false;
			_speedValue = value;
		}

		public void AddSpeedModifier(ISpeedModifier modifier)
		{
			modifiers.Add(modifier);
			isDirty = true;
		}

		/// <summary>
		/// Remove matches through Equals, so it drops the first modifier of the same class with the
		/// same provider, not necessarily the same instance.
		/// </summary>
		public void RemoveSpeedModifier(ISpeedModifier modifier)
		{
			modifiers.Remove(modifier);
			isDirty = true;
		}

		public interface ISpeedModifier
		{
			Vector3 Modify(Vector3 current);
		}

		public class AdditiveSpeedModifier : ISpeedModifier
		{
			public GameObject provider;
			public Vector3 value;

			public AdditiveSpeedModifier(Vector3 value, GameObject provider = null)
			{
				this.value = value;
				this.provider = provider;
			}

			public Vector3 Modify(Vector3 current)
			{
				return current + value;
			}

			public override bool Equals(object obj)
			{
				return obj is AdditiveSpeedModifier && ((AdditiveSpeedModifier)obj).provider == provider;
			}

			public override int GetHashCode()
			{
				return base.GetHashCode();
			}
		}

		public class MultiplySpeedModifier : ISpeedModifier
		{
			public GameObject provider;
			public float value;

			public MultiplySpeedModifier(float value, GameObject provider = null)
			{
				this.value = value;
				this.provider = provider;
			}

			public Vector3 Modify(Vector3 current)
			{
				return current * value;
			}

			public override bool Equals(object obj)
			{
				return obj is MultiplySpeedModifier && ((MultiplySpeedModifier)obj).provider == provider;
			}

			public override int GetHashCode()
			{
				return base.GetHashCode();
			}
		}
	}
}
