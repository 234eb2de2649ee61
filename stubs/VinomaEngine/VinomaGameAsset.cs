// Stand-in for VinomaEngine.VinomaGameAsset, the visual-novel engine's game asset: the list of novel
// scenes, each a named list of actions in the plain form this stand-in runs (see VinomaAction).
using System;
using UnityEngine;

namespace VinomaEngine
{
	public class VinomaGameAsset : ScriptableObject
	{
		public VinomaScene[] scenes = new VinomaScene[0];
	}

	[Serializable]
	public class VinomaScene
	{
		public string name;
		public VinomaAction[] actions = new VinomaAction[0];
	}

	public enum VinomaActionType
	{
		Dialogue,
		Buttons,
		Goto,
		SetSwitch,
		SetVariable,
		Image,
		Call
	}

	/// <summary>
	/// One step of a scene. Dialogue: name says value, and the scene waits for the player. Buttons: the
	/// choices in buttons; the one picked goes on at the action of the same index in targets. Goto: on
	/// at targets[0], or only while switch name is on when name is set. SetSwitch: switch name on when
	/// value is "1" or "true". SetVariable: variable name = value. Image: the sprite at Resources path
	/// name is shown (none when empty). Call: the method name of the scripts on the object named value.
	/// </summary>
	[Serializable]
	public class VinomaAction
	{
		public VinomaActionType type;
		public string name;
		public string value;
		public string[] buttons = new string[0];
		public int[] targets = new int[0];
	}
}
