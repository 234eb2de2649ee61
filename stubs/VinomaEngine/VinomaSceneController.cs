// Stand-in for VinomaEngine.VinomaSceneController, the novel engine's scene runner (one per novel,
// reached through Instance): RunScene starts a scene of the game asset of VinomaGameGlobal, and each
// Update runs its actions in order until one waits for the player (a line or choices, shown by the
// dialogue controller beside it). It keeps the novel's switches and variables, which the game saves and
// restores as text: one "name=value" entry a line, a switch's value 1 or 0. The dialogue controller and
// the input manager it works with are on its own object. That object outlives scene loads
// (DontDestroyOnLoad), with what is on it and under it: the game destroys the novel itself once done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace VinomaEngine
{
	[RequireComponent(typeof(VinomaDialogueController), typeof(VinomaInputManager))]
	public class VinomaSceneController : MonoBehaviour
	{
		// A scene whose gotos loop with nothing to wait on stops for the frame after this many steps.
		const int k_MaxStepsPerFrame = 1000;

		static VinomaSceneController s_Instance;

		readonly Dictionary<string, bool> m_Switches = new Dictionary<string, bool>();
		readonly Dictionary<string, string> m_Variables = new Dictionary<string, string>();
		VinomaScene m_Scene;
		int m_Next;
		SpriteRenderer m_Image;

		public static VinomaSceneController Instance
		{
			get
			{
				if (!s_Instance)
					s_Instance = FindObjectOfType<VinomaSceneController>();
				return s_Instance;
			}
		}

		VinomaDialogueController Dialogue { get { return GetComponent<VinomaDialogueController>(); } }

		void Awake()
		{
			s_Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		void OnDestroy()
		{
			if (ReferenceEquals(s_Instance, this))
				s_Instance = null;
		}

		/// <summary>Runs scene sceneIdx of the game asset from action startAction (from its first action when -1).</summary>
		public void RunScene(int sceneIdx, int startAction = -1)
		{
			VinomaGameGlobal global = VinomaGameGlobal.Instance;
			VinomaScene[] scenes = global && global.asset ? global.asset.scenes : null;
			if (scenes == null || sceneIdx < 0 || sceneIdx >= scenes.Length)
			{
				Debug.LogError("Vinoma: there is no scene " + sceneIdx + " to run.");
				return;
			}
			Dialogue.Clear();
			m_Scene = scenes[sceneIdx];
			m_Next = Math.Max(0, startAction);
		}

		public string GetSaveForSwitches()
		{
			StringBuilder save = new StringBuilder();
			foreach (KeyValuePair<string, bool> s in m_Switches)
				save.Append(s.Key).Append('=').Append(s.Value ? '1' : '0').Append('\n');
			return save.ToString();
		}

		public string GetSaveForVariables()
		{
			StringBuilder save = new StringBuilder();
			foreach (KeyValuePair<string, string> v in m_Variables)
				save.Append(v.Key).Append('=').Append(v.Value).Append('\n');
			return save.ToString();
		}

		/// <summary>Replaces the switches and variables with those of a save (empty or null: none).</summary>
		public void SetSave(string switches, string variables)
		{
			m_Switches.Clear();
			foreach (KeyValuePair<string, string> s in Parse(switches))
				m_Switches[s.Key] = s.Value == "1";
			m_Variables.Clear();
			foreach (KeyValuePair<string, string> v in Parse(variables))
				m_Variables[v.Key] = v.Value;
		}

		static IEnumerable<KeyValuePair<string, string>> Parse(string save)
		{
			foreach (string entry in (save ?? "").Split('\n'))
			{
				int eq = entry.IndexOf('=');
				if (eq > 0)
					yield return new KeyValuePair<string, string>(entry.Substring(0, eq), entry.Substring(eq + 1));
			}
		}

		void Update()
		{
			VinomaDialogueController dialogue = Dialogue;
			for (int steps = 0; m_Scene != null && steps < k_MaxStepsPerFrame; steps++)
			{
				if (dialogue.IsWaiting)
					return;
				if (m_Next >= m_Scene.actions.Length)
				{
					m_Scene = null;
					dialogue.Clear();
					return;
				}
				Run(m_Scene.actions[m_Next++], dialogue);
			}
		}

		void Run(VinomaAction action, VinomaDialogueController dialogue)
		{
			switch (action.type)
			{
				case VinomaActionType.Dialogue:
					dialogue.Say(action.name, action.value);
					break;
				case VinomaActionType.Buttons:
					int[] targets = action.targets;
					dialogue.ShowChoices(action.buttons, choice => m_Next = choice < targets.Length ? targets[choice] : m_Next);
					break;
				case VinomaActionType.Goto:
					bool on;
					if (string.IsNullOrEmpty(action.name) || (m_Switches.TryGetValue(action.name, out on) && on))
						m_Next = action.targets[0];
					break;
				case VinomaActionType.SetSwitch:
					m_Switches[action.name] = action.value == "1" || string.Equals(action.value, "true", StringComparison.OrdinalIgnoreCase);
					break;
				case VinomaActionType.SetVariable:
					m_Variables[action.name] = action.value;
					break;
				case VinomaActionType.Image:
					ShowImage(action.name);
					break;
				case VinomaActionType.Call:
					GameObject target = GameObject.Find(action.value);
					if (target)
						foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
							Engine.SendMessage(script, action.name);
					break;
			}
		}

		/// <summary>The scene's picture, on a sprite renderer under this object; a sprite missing from Resources is a blank one of that name.</summary>
		void ShowImage(string path)
		{
			if (!m_Image)
			{
				GameObject image = new GameObject("Image", typeof(SpriteRenderer));
				image.transform.SetParent(transform, false);
				m_Image = image.GetComponent<SpriteRenderer>();
			}
			if (string.IsNullOrEmpty(path))
			{
				m_Image.sprite = null;
				return;
			}
			Sprite sprite = Resources.Load<Sprite>(path);
			if (sprite == null)
			{
				sprite = Sprite.Create(null, new Rect(0f, 0f, 0f, 0f), new Vector2(0.5f, 0.5f));
				sprite.name = Path.GetFileName(path);
			}
			m_Image.sprite = sprite;
		}
	}
}
