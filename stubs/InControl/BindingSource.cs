// Stand-in for InControl.BindingSource and its kinds (keyboard key or key combination, mouse control,
// gamepad control): what one binding of an action reads, its display name, and value equality (the
// controls screen finds an input among all actions' bindings with Contains).
using System;
using System.Collections.Generic;

namespace InControl
{
	/// <summary>Stored as an Int32 in saved bindings: 1 device, 2 key, 3 mouse (see PlayerActionSet.cs).</summary>
	public enum BindingSourceType
	{
		None = 0,
		DeviceBindingSource = 1,
		KeyBindingSource = 2,
		MouseBindingSource = 3,
		UnknownDeviceBindingSource = 4
	}

	public abstract class BindingSource : IEquatable<BindingSource>
	{
		public abstract string Name { get; }
		public abstract BindingSourceType BindingSourceType { get; }

		public BindingSource Clone() { return (BindingSource)MemberwiseClone(); }

		/// <summary>0 when idle, up to 1 when fully pressed, for the current frame.</summary>
		internal abstract float GetValue();

		public abstract bool Equals(BindingSource other);

		public override bool Equals(object other) { return Equals(other as BindingSource); }

		public abstract override int GetHashCode();

		public override string ToString() { return Name; }
	}

	/// <summary>One key, or several held together (all of them must be down).</summary>
	public sealed class KeyBindingSource : BindingSource
	{
		internal readonly Key[] keys;

		public KeyBindingSource(params Key[] keys)
		{
			if (keys == null || keys.Length == 0)
				throw new ArgumentException("A key binding needs at least one key.");
			this.keys = (Key[])keys.Clone();
		}

		public override string Name
		{
			get
			{
				List<string> names = new List<string>();
				foreach (Key key in keys)
					names.Add(KeyInfo.Name(key));
				return string.Join(" + ", names.ToArray());
			}
		}

		public override BindingSourceType BindingSourceType { get { return BindingSourceType.KeyBindingSource; } }

		internal override float GetValue()
		{
			foreach (Key key in keys)
				if (!KeyInfo.IsActive(key))
					return 0f;
			return 1f;
		}

		public override bool Equals(BindingSource other)
		{
			KeyBindingSource o = other as KeyBindingSource;
			if (o == null || o.keys.Length != keys.Length)
				return false;
			for (int i = 0; i < keys.Length; i++)
				if (o.keys[i] != keys[i])
					return false;
			return true;
		}

		public override int GetHashCode()
		{
			int hash = 17;
			foreach (Key key in keys)
				hash = hash * 31 + (int)key;
			return hash;
		}
	}

	public sealed class MouseBindingSource : BindingSource
	{
		internal readonly Mouse control;

		public MouseBindingSource(Mouse control) { this.control = control; }

		public override string Name { get { return MouseInfo.Name(control); } }
		public override BindingSourceType BindingSourceType { get { return BindingSourceType.MouseBindingSource; } }

		internal override float GetValue() { return MouseInfo.Value(control); }

		public override bool Equals(BindingSource other)
		{
			MouseBindingSource o = other as MouseBindingSource;
			return o != null && o.control == control;
		}

		public override int GetHashCode() { return 1000 + (int)control; }
	}

	public sealed class DeviceBindingSource : BindingSource
	{
		internal readonly InputControlType control;

		public DeviceBindingSource(InputControlType control) { this.control = control; }

		/// <summary>"Action 1", "DPad Left", "Left Trigger"...</summary>
		public override string Name { get { return KeyInfo.SplitWords(control.ToString()); } }
		public override BindingSourceType BindingSourceType { get { return BindingSourceType.DeviceBindingSource; } }

		internal override float GetValue() { return DeviceInfo.Value(control); }

		public override bool Equals(BindingSource other)
		{
			DeviceBindingSource o = other as DeviceBindingSource;
			return o != null && o.control == control;
		}

		public override int GetHashCode() { return 2000 + (int)control; }
	}
}
