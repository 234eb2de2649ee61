/*
 * Tooltip panel that follows the mouse and picks its pivot by screen quadrant, so that it opens
 * toward the screen centre. Awake records the panel's full height and hides the panel. Show starts
 * from that height and removes the description block when the description is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Mgl;

public class MainMenuDescriptionPanelView : BasePopup
{
    public NewLocaledText description;
    public float ySize;
    public float currentYSize;

    [SerializeField]
    private RectTransform descriptionParent;

    /// <summary>
    /// This field hides the inherited Component.transform with the cached RectTransform. Show
    /// returns early until Awake has set it.
    /// </summary>
    protected RectTransform transform;


    protected virtual void Awake()
    {
        transform = GetComponent<RectTransform>();
        ySize = transform.sizeDelta.y;
        Hide();
    }

    public override void Show()
    {
        if (transform == null)
        {
            return;
        }
        transform.SetAsLastSibling();
        base.Show();
        currentYSize = ySize;

        if (descriptionParent)
        {
            if (description.text == "")
            {
                // Example: a full height of 300 with a 100-high description block gives a 200-high
                // panel when there is no text.
                currentYSize -= descriptionParent.sizeDelta.y;
                descriptionParent.gameObject.SetActive(false);
            }
            else
            {
                descriptionParent.gameObject.SetActive(true);
            }
        }
        transform.sizeDelta = new Vector2(transform.sizeDelta.x, currentYSize);
    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            Vector3 v = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

            // With the cursor in the lower-left quarter the pivot becomes (0,0), so the panel
            // extends up and to the right of the cursor. On an exact midline no branch matches and
            // the previous pivot is kept.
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
            transform.position = v;
        }
    }
}
