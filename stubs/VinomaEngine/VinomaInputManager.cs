// Stand-in for VinomaEngine.VinomaInputManager: a left click (on release) moves the dialogue on unless a
// script marked it handled this frame (MouseHandled, which the typewriter sets when the click only
// completed the line); keys 1 to 9 pick a shown choice. It reads input in LateUpdate, after the
// scripts' Updates and coroutines have had the frame's click, then clears MouseHandled.
using UnityEngine;

namespace VinomaEngine
{
	public class VinomaInputManager : MonoBehaviour
	{
		public static bool MouseHandled { get; set; }

		void LateUpdate()
		{
			VinomaDialogueController dialogue = FindObjectOfType<VinomaDialogueController>();
			if (dialogue)
			{
				if (Input.GetMouseButtonUp(0) && !MouseHandled)
					dialogue.Advance();
				for (int i = 0; i < 9; i++)
					if (Input.GetKeyDown(KeyCode.Alpha1 + i))
						dialogue.Choose(i);
			}
			MouseHandled = false;
		}
	}
}
