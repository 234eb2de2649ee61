// Stand-in for InControl.PlayerActionSet: a named set of actions whose state is taken from the engine's
// Input once per frame (by a hidden MonoBehaviour kept across scene loads), listening for new bindings,
// and the saved form of all bindings (Save/Load).
//
// Saved bindings: a base64 string of this byte layout, little-endian as System.IO.BinaryWriter writes it
// (worked out from the game's Controls.defaultString and Controls.emptyString):
//   "BIND"                 4 ASCII bytes, the magic word
//   UInt16 version         2
//   Int32  actionCount
//   per action:
//     String name          BinaryWriter's string: a 7-bit-encoded byte length, then UTF-8
//     Int32  bindingCount
//     per binding:
//       Int32 type         BindingSourceType: 1 device, 2 key, 3 mouse
//       type 1: Int32      InputControlType
//       type 2: Int32      number of keys held together, then five Int32 key slots (Key), unused slots 0.
//                          Every entry in the data has one key and 20 bytes after the count; the five-slot
//                          reading of a longer combination is inferred from that fixed width.
//       type 3: Int32      Mouse
//   Nothing follows the last action.
// Load parses the whole string first (a bad magic word, version or binding type throws and changes
// nothing), then gives each action the set has its stored bindings, in stored order; stored names the set
// lacks are skipped (emptyString still names specialMoving1 and specialMoving2), and actions not named keep
// their bindings. Save writes every action in creation order, so Load(defaultString) then Save() gives
// defaultString back.
//
// Controls.defaultString decoded (numbers mapped in Key.cs, Mouse.cs and InputControlType.cs):
//   rightMainPower      key 47 L, device 22 Action4
//   rightAlterPower     key 70 Semicolon, device 20 Action2
//   rightPower          mouse 2 RightButton
//   leftMainPower       key 45 J, device 21 Action3
//   leftAlterPower      key 46 K, device 12 DPadDown
//   leftPower           mouse 1 LeftButton, device 11 DPadUp
//   switchPowerToMain   mouse 8 and 9 (wheel up, wheel down)
//   switchPowerToAlter  key 41 F
//   movingLeft          key 36 A, key 83 LeftArrow, device 13 DPadLeft
//   movingRight         key 39 D, key 84 RightArrow, device 14 DPadRight
//   soulFire            device 17 LeftBumper, key 40 E
//   secondSpellFire     device 18 RightBumper, key 52 Q
//   switchGUI           device 16 RightTrigger, key 53 R
//   switchPause         device 100 Back, key 76 Space
//   slowMo              device 15 LeftTrigger, key 8 LeftControl
//   menu                device 101 Start, key 13 Escape
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using UnityEngine;

namespace InControl
{
	public abstract class PlayerActionSet
	{
		const ushort FormatVersion = 2;
		const int KeySlots = 5;
		static readonly byte[] s_Magic = Encoding.ASCII.GetBytes("BIND");

		static readonly List<PlayerActionSet> s_Sets = new List<PlayerActionSet>();
		static ActionSetUpdater s_Updater;

		readonly List<PlayerAction> m_Actions = new List<PlayerAction>();
		readonly List<OneAxisInputControl> m_Axes = new List<OneAxisInputControl>();
		readonly ReadOnlyCollection<PlayerAction> m_ReadOnlyActions;

		PlayerAction m_Listening;
		BindingSource m_Replacing;
		List<BindingSource> m_InputAtListenStart;

		protected PlayerActionSet()
		{
			m_ReadOnlyActions = m_Actions.AsReadOnly();
			ListenOptions = new BindingListenOptions();
			s_Sets.Add(this);
			if (!s_Updater)
			{
				GameObject go = new GameObject("InControl");
				go.hideFlags = HideFlags.HideAndDontSave;
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_Updater = go.AddComponent<ActionSetUpdater>();
			}
		}

		public ReadOnlyCollection<PlayerAction> Actions { get { return m_ReadOnlyActions; } }

		/// <summary>What a listen of any action of the set takes, and the callback that can reject it.</summary>
		public BindingListenOptions ListenOptions { get; set; }

		protected PlayerAction CreatePlayerAction(string name)
		{
			foreach (PlayerAction existing in m_Actions)
				if (existing.Name == name)
					throw new InvalidOperationException("The action set already has an action named " + name + ".");
			PlayerAction action = new PlayerAction(name, this);
			m_Actions.Add(action);
			return action;
		}

		/// <summary>An axis from -1 (negative pressed) to 1 (positive pressed).</summary>
		protected OneAxisInputControl CreateOneAxisPlayerAction(PlayerAction negativeAction, PlayerAction positiveAction)
		{
			OneAxisInputControl axis = new PlayerOneAxisAction(negativeAction, positiveAction);
			m_Axes.Add(axis);
			return axis;
		}

		/// <summary>The set stops updating and listening.</summary>
		public void Destroy()
		{
			s_Sets.Remove(this);
			m_Listening = null;
		}

		// ---- Per-frame update ----

		static void UpdateAll()
		{
			foreach (PlayerActionSet set in s_Sets.ToArray())
				set.Update();
		}

		/// <summary>
		/// While an action listens (and in the frame its listen ends) the set's states stay as they were, so the
		/// input taken as a binding does not also trigger an action.
		/// </summary>
		void Update()
		{
			bool listening = m_Listening != null;
			if (listening)
				Listen();
			foreach (PlayerAction action in m_Actions)
			{
				if (listening)
					action.Hold();
				else
					action.Update(action.Read());
			}
			foreach (OneAxisInputControl axis in m_Axes)
			{
				if (listening)
					axis.Hold();
				else
					axis.Update(axis.Read());
			}
		}

		internal void StartListening(PlayerAction action, BindingSource replacing)
		{
			m_Listening = action;
			m_Replacing = replacing;
			m_InputAtListenStart = new List<BindingSource>(Candidates(s_AnyInput));
		}

		internal void StopListening(PlayerAction action)
		{
			if (m_Listening == action)
				m_Listening = null;
		}

		/// <summary>
		/// Takes the first input pressed this frame that the options allow, except, the first time, what had been
		/// pressed when the listen started (the click on the screen's button that started it is not taken).
		/// </summary>
		void Listen()
		{
			BindingSource found = null;
			foreach (BindingSource candidate in Candidates(ListenOptions))
			{
				if (m_InputAtListenStart != null && m_InputAtListenStart.Contains(candidate))
					continue;
				found = candidate;
				break;
			}
			m_InputAtListenStart = null;
			if (found == null)
				return;
			PlayerAction action = m_Listening;
			BindingSource replacing = m_Replacing;
			Func<PlayerAction, BindingSource, bool> onBindingFound = ListenOptions.OnBindingFound;
			if (onBindingFound != null)
			{
				bool accepted;
				try
				{
					accepted = onBindingFound(action, found);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					accepted = false;
				}
				if (!accepted)
					return;
			}
			action.ApplyFoundBinding(replacing, found);
			if (m_Listening == action)
				m_Listening = null;
		}

		static readonly BindingListenOptions s_AnyInput = new BindingListenOptions
		{
			IncludeKeys = true, IncludeModifiersAsFirstClassKeys = true, IncludeMouseButtons = true,
			IncludeMouseScrollWheel = true, IncludeControllers = true
		};

		/// <summary>The inputs pressed this frame that the options allow, in this order: keys, mouse buttons, wheel, gamepad buttons.</summary>
		static IEnumerable<BindingSource> Candidates(BindingListenOptions options)
		{
			if (options.IncludeKeys)
			{
				foreach (Key key in KeyInfo.AllKeys)
				{
					if (KeyInfo.IsGeneric(key) || !KeyInfo.WentDown(key))
						continue;
					if (options.IncludeModifiersAsFirstClassKeys)
					{
						yield return new KeyBindingSource(key);
						continue;
					}
					if (KeyInfo.IsModifier(key))
						continue;
					List<Key> combination = new List<Key>();
					foreach (Key modifier in KeyInfo.AllKeys)
						if (combination.Count < KeySlots - 1 && KeyInfo.IsModifier(modifier) && !KeyInfo.IsGeneric(modifier) && KeyInfo.IsActive(modifier))
							combination.Add(modifier);
					combination.Add(key);
					yield return new KeyBindingSource(combination.ToArray());
				}
			}
			if (options.IncludeMouseButtons)
			{
				foreach (Mouse button in MouseInfo.Buttons)
					if (MouseInfo.WentDown(button))
						yield return new MouseBindingSource(button);
			}
			if (options.IncludeMouseScrollWheel)
			{
				float wheel = Input.GetAxis("Mouse ScrollWheel");
				if (wheel > 0f)
					yield return new MouseBindingSource(Mouse.PositiveScrollWheel);
				if (wheel < 0f)
					yield return new MouseBindingSource(Mouse.NegativeScrollWheel);
			}
			if (options.IncludeControllers)
			{
				foreach (InputControlType control in DeviceInfo.Buttons)
					if (DeviceInfo.WentDown(control))
						yield return new DeviceBindingSource(control);
			}
		}

		// ---- Saved bindings (format at the top of the file) ----

		public string Save()
		{
			using (MemoryStream stream = new MemoryStream())
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write(s_Magic);
				writer.Write(FormatVersion);
				writer.Write(m_Actions.Count);
				foreach (PlayerAction action in m_Actions)
				{
					writer.Write(action.Name);
					writer.Write(action.Bindings.Count);
					foreach (BindingSource binding in action.Bindings)
						WriteBinding(writer, binding);
				}
				writer.Flush();
				return Convert.ToBase64String(stream.ToArray());
			}
		}

		public void Load(string data)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			List<KeyValuePair<string, List<BindingSource>>> stored = new List<KeyValuePair<string, List<BindingSource>>>();
			using (BinaryReader reader = new BinaryReader(new MemoryStream(Convert.FromBase64String(data))))
			{
				byte[] magic = reader.ReadBytes(s_Magic.Length);
				if (Encoding.ASCII.GetString(magic) != "BIND")
					throw new FormatException("Unknown data format: the saved bindings do not start with BIND.");
				ushort version = reader.ReadUInt16();
				if (version != FormatVersion)
					throw new FormatException("Unknown data format version " + version + " of the saved bindings.");
				int actionCount = reader.ReadInt32();
				for (int i = 0; i < actionCount; i++)
				{
					string name = reader.ReadString();
					int bindingCount = reader.ReadInt32();
					List<BindingSource> bindings = new List<BindingSource>();
					for (int j = 0; j < bindingCount; j++)
						bindings.Add(ReadBinding(reader));
					stored.Add(new KeyValuePair<string, List<BindingSource>>(name, bindings));
				}
			}
			foreach (KeyValuePair<string, List<BindingSource>> entry in stored)
				foreach (PlayerAction action in m_Actions)
					if (action.Name == entry.Key)
						action.SetBindings(entry.Value);
		}

		static void WriteBinding(BinaryWriter writer, BindingSource binding)
		{
			writer.Write((int)binding.BindingSourceType);
			KeyBindingSource keys = binding as KeyBindingSource;
			MouseBindingSource mouse = binding as MouseBindingSource;
			DeviceBindingSource device = binding as DeviceBindingSource;
			if (keys != null)
			{
				if (keys.keys.Length > KeySlots)
					throw new InvalidOperationException("A saved key combination holds at most " + KeySlots + " keys.");
				writer.Write(keys.keys.Length);
				for (int i = 0; i < KeySlots; i++)
					writer.Write(i < keys.keys.Length ? (int)keys.keys[i] : 0);
			}
			else if (mouse != null)
				writer.Write((int)mouse.control);
			else if (device != null)
				writer.Write((int)device.control);
		}

		static BindingSource ReadBinding(BinaryReader reader)
		{
			BindingSourceType type = (BindingSourceType)reader.ReadInt32();
			switch (type)
			{
				case BindingSourceType.DeviceBindingSource:
					return new DeviceBindingSource((InputControlType)reader.ReadInt32());
				case BindingSourceType.MouseBindingSource:
					return new MouseBindingSource((Mouse)reader.ReadInt32());
				case BindingSourceType.KeyBindingSource:
					int count = reader.ReadInt32();
					if (count < 1 || count > KeySlots)
						throw new FormatException("A saved key binding holds " + count + " keys.");
					Key[] keys = new Key[count];
					for (int i = 0; i < KeySlots; i++)
					{
						int key = reader.ReadInt32();
						if (i < count)
							keys[i] = (Key)key;
					}
					return new KeyBindingSource(keys);
			}
			throw new FormatException("Unknown binding type " + (int)type + " in the saved bindings.");
		}

		/// <summary>
		/// The hidden behaviour whose Update, sent by the frame loop, updates every set once per frame. A script
		/// whose Update runs before it in a frame reads the previous frame's state; each change still shows for
		/// exactly one frame to every reader.
		/// </summary>
		sealed class ActionSetUpdater : MonoBehaviour
		{
			void Update()
			{
				UpdateAll();
			}
		}
	}
}
