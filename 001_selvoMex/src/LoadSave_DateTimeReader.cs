/*
 * Shows a save slot's date in a UI Text using the given format, or the empty text when the slot
 * has no date or no controller exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace selvoMex
{
	[AddComponentMenu("UI/LoadSave DateTime Reader")]
	public class LoadSave_DateTimeReader : MonoBehaviour
	{
		public Text target;
		public string dateTimeFormat = "MMM d, HH:mm"; //https://msdn.microsoft.com/en-us/library/az4se3k1(v=vs.110).aspx
		public int slot;
		public string emptyText = "-empty-";

		protected void Reset()
		{
			if(target == null)
			{
				target = GetComponent<Text>();
			}
		}

		/// <summary>
		/// Refreshes on each enable; saving a slot also calls UpdateText on every reader it finds.
		/// </summary>
		protected void OnEnable()
		{
			UpdateText();
		}

		public void UpdateText()
		{
			if(target != null)
			{
				if(LoadSaveController.Instance != null)
				{
					target.text = LoadSaveController.Instance.GetSaveDateForSlot(slot, dateTimeFormat, emptyText);
				}else
				{
					target.text = emptyText;
				}
			}
		}
	}
}
