/*
 * A tooltip popup that follows the mouse. Awake caches the RectTransform and its authored height,
 * then hides the popup. SetText fills the name and description. Show shrinks the height when the
 * description is empty, picks a pivot corner by screen quadrant, resets the scroll and places the
 * popup at the cursor. Update then keeps it at the cursor every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupDescriptionView : BasePopup
{
	public NewLocaledText name;
	public NewLocaledText description;
	public ScrollRect scrollDescription;

	/// <summary>
	/// ySize is the authored height read in Awake; each Show starts from it, so an earlier shrink
	/// does not build up.
	/// </summary>
	public float ySize;
	public float currentYSize;

	[SerializeField] private RectTransform descriptionParent;
	/// <summary>
	/// This field hides Component.transform with the RectTransform, so sizeDelta and pivot can be
	/// used directly.
	/// </summary>
	protected RectTransform transform;

	protected virtual void Awake()
	{
		transform = GetComponent<RectTransform>();
		ySize = transform.sizeDelta.y;
		Hide();
	}
	public void SetText(string name, string text)
	{
		this.name.text = name;
		description.text = text;
	}
	public override void Show()
	{
		// The early return covers a Show call made before Awake has run.
		if (transform == null)
		{
			return;
		}

		base.Show();

		currentYSize = ySize;

		if (descriptionParent)
		{
			if (description.text == "")
			{
				// For example, with ySize 200 and a description block 120 high, an empty
				// description gives a height of 80.
				currentYSize -= descriptionParent.sizeDelta.y;
				descriptionParent.gameObject.SetActive(false);
			}
			else
			{
				descriptionParent.gameObject.SetActive(true);
			}
		}

		transform.sizeDelta = new Vector2(transform.sizeDelta.x, currentYSize);

		// ScreenToWorldPoint assumes a camera tagged MainCamera exists.
		Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		// The pivot goes to the corner nearest the cursor, so the popup grows toward the screen
		// centre. In the lower-left quadrant the pivot is (0,0) and it grows up and right; in the
		// upper-right it is (1,1) and it grows down and left. A cursor exactly on a midline
		// matches no branch and keeps the last pivot.
		if (Input.mousePosition.x < Screen.width / 2 && Input.mousePosition.y < Screen.height / 2)
		{
			transform.pivot = Vector2.zero;
		}
		else if (Input.mousePosition.x > Screen.width / 2 && Input.mousePosition.y < Screen.height / 2)
		{
			transform.pivot = Vector2.right;
		}
		else if (Input.mousePosition.x < Screen.width / 2 && Input.mousePosition.y > Screen.height / 2)
		{
			transform.pivot = Vector2.up;
		}
		else if (Input.mousePosition.x > Screen.width / 2 && Input.mousePosition.y > Screen.height / 2)
		{
			transform.pivot = Vector2.one;
		}

		if (scrollDescription)
		{
			// A value of 1 is the top for a default bottom-to-top scrollbar, so a long description
			// starts at its beginning.
			scrollDescription.verticalScrollbar.value = 1;
		}

		transform.position = mousePosition;
	}
	protected virtual void Update()
	{
		Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		transform.position = mousePosition;
	}
}
