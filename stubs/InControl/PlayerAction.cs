// Stand-in for InControl's OneAxisInputControl, PlayerAction, the one-axis action built from two
// actions, and BindingListenOptions: an action's state is taken once per frame from its bindings
// (PlayerActionSet.cs drives it), and an action can listen for the next input to become a binding.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
	public abstract class OneAxisInputControl
	{
		float m_Value;
		float m_LastValue;

		internal OneAxisInputControl() { }

		public float Value { get { return m_Value; } }
		public bool IsPressed { get { return m_Value != 0f; } }

		/// <summary>True for the one frame the control went from idle to pressed.</summary>
		public bool WasPressed { get { return m_Value != 0f && m_LastValue == 0f; } }

		/// <summary>True for the one frame the control went from pressed to idle.</summary>
		public bool WasReleased { get { return m_Value == 0f && m_LastValue != 0f; } }

		/// <summary>What the control reads now from the input; Update makes it the current frame's state.</summary>
		internal abstract float Read();

		internal void Update(float value)
		{
			m_LastValue = m_Value;
			m_Value = value;
		}

		/// <summary>A frame with no change (used while the set listens for a binding).</summary>
		internal void Hold()
		{
			m_LastValue = m_Value;
		}
	}

	/// <summary>negative.Value taken from positive.Value: -1 .. 1.</summary>
	sealed class PlayerOneAxisAction : OneAxisInputControl
	{
		readonly PlayerAction m_Negative;
		readonly PlayerAction m_Positive;

		internal PlayerOneAxisAction(PlayerAction negative, PlayerAction positive)
		{
			m_Negative = negative;
			m_Positive = positive;
		}

		internal override float Read() { return m_Positive.Value - m_Negative.Value; }
	}

	public class PlayerAction : OneAxisInputControl
	{
		readonly PlayerActionSet m_Owner;
		readonly List<BindingSource> m_Bindings = new List<BindingSource>();
		readonly ReadOnlyCollection<BindingSource> m_ReadOnlyBindings;

		internal PlayerAction(string name, PlayerActionSet owner)
		{
			Name = name;
			m_Owner = owner;
			m_ReadOnlyBindings = m_Bindings.AsReadOnly();
		}

		public string Name { get; private set; }

		public ReadOnlyCollection<BindingSource> Bindings { get { return m_ReadOnlyBindings; } }

		/// <summary>The strongest of the bindings.</summary>
		internal override float Read()
		{
			float value = 0f;
			foreach (BindingSource binding in m_Bindings)
				value = Math.Max(value, binding.GetValue());
			return value;
		}

		public void RemoveBinding(BindingSource binding)
		{
			if (binding != null)
				m_Bindings.Remove(binding);
		}

		/// <summary>
		/// Puts replaceWithBinding where findBinding was; when the action does not have findBinding, adds
		/// it instead (the controls screen relies on this to swap two actions' keys). A binding the action
		/// already has is not added twice; a null replacement changes nothing.
		/// </summary>
		public void ReplaceBinding(BindingSource findBinding, BindingSource replaceWithBinding)
		{
			if (replaceWithBinding == null)
				return;
			int index = findBinding == null ? -1 : m_Bindings.IndexOf(findBinding);
			if (m_Bindings.Contains(replaceWithBinding))
			{
				if (index >= 0 && !findBinding.Equals(replaceWithBinding))
					m_Bindings.RemoveAt(index);
				return;
			}
			if (index >= 0)
				m_Bindings[index] = replaceWithBinding;
			else
				m_Bindings.Add(replaceWithBinding);
		}

		/// <summary>
		/// The next input pressed (not one already pressed when the listen starts) that the set's
		/// ListenOptions allow goes to ListenOptions.OnBindingFound (which can reject it) and then replaces
		/// binding (or is added when binding is null or not the action's); then the listen ends. The set
		/// looks once per frame; one action of a set listens at a time.
		/// </summary>
		public void ListenForBindingReplacing(BindingSource binding)
		{
			m_Owner.StartListening(this, binding);
		}

		public void StopListeningForBinding()
		{
			m_Owner.StopListening(this);
		}

		internal void SetBindings(List<BindingSource> bindings)
		{
			m_Bindings.Clear();
			m_Bindings.AddRange(bindings);
		}

		/// <summary>The end of a listen the callback accepted: the found input takes the replaced binding's place.</summary>
		internal void ApplyFoundBinding(BindingSource replacing, BindingSource found)
		{
			if (m_Bindings.Contains(found))
				return;
			int index = replacing == null ? -1 : m_Bindings.IndexOf(replacing);
			if (index >= 0)
				m_Bindings[index] = found;
			else
				m_Bindings.Add(found);
		}
	}

	public class BindingListenOptions
	{
		public bool IncludeKeys = true;
		public bool IncludeMouseButtons = true;
		public bool IncludeMouseScrollWheel = false;
		public bool IncludeControllers = true;

		/// <summary>Kept for the caller; no gamepad control here is non-standard.</summary>
		public bool IncludeNonStandardControls = false;

		/// <summary>When false, a modifier alone is not taken; a key pressed while modifiers are held makes a combination.</summary>
		public bool IncludeModifiersAsFirstClassKeys = false;

		/// <summary>Called with the listening action and the input found; false rejects it and the listen goes on.</summary>
		public Func<PlayerAction, BindingSource, bool> OnBindingFound;
	}
}
