/*
 * Keeps a hint panel on the side of the screen away from the mouse. Start reads the anchors to
 * find the starting side and fixes the sign of the offset. Update then compares the mouse with the
 * screen's centre lines each frame: crossing one moves the pivot by a whole unit and negates that
 * offset part. OnEnable puts the pivot and offset back to the starting side and repositions at
 * once, with the text and images hidden meanwhile. Whenever the position changes, the pivot, the
 * two side flags and the offset signs change together.
 */
using UnityEngine;
using UnityEngine.UI;

public class LableAnchorChooser : MonoBehaviour
{
    private bool _startHorSwitch;
    private bool _startVertSwitch;

    private Vector2[] cornerPosition;

    public Image[] image;
    private bool isHorPosSwitch;
    private bool isVertPosSwitch;
    public Vector2 offset;
    public GameObject[] text;

    private RectTransform transform;

    protected void Start()
    {
        transform = GetComponent<RectTransform>();
        // A rect anchored to the right edge starts in right-side mode; one whose anchorMax.y is
        // not 1 starts in lower-side mode.
        _startHorSwitch = transform.anchorMax.x == 1;
        _startVertSwitch = transform.anchorMax.y != 1;
        isHorPosSwitch = _startHorSwitch;
        isVertPosSwitch = _startVertSwitch;

        if (_startHorSwitch)
        {
            // The offset always points inward from the anchor: negative x for a right anchor,
            // positive y for a bottom-side start.
            offset.x = -Mathf.Abs(offset.x);
        }
        else
        {
            offset.x = Mathf.Abs(offset.x);
        }


        if (_startVertSwitch)
        {
            offset.y = Mathf.Abs(offset.y);
        }
        else
        {
            offset.y = -Mathf.Abs(offset.y);
        }


        // Canvas scale compared with 16:9: 1920x1080 gives 1, 2560x1080 gives about 1.33.
        float screenRatio = (float) Screen.width / Screen.height / (16f / 9);

        var canvasRect = GetComponentInParent<Canvas>().transform as RectTransform;

        var blockSize = transform.rect.size;
        cornerPosition = new[]
        {
            canvasRect.rect.min * screenRatio,
            canvasRect.rect.max * screenRatio
        };
        // Each corner is pulled inward by the panel's own size, so the corners bound the area the
        // panel can sit in.
        cornerPosition[1] += -blockSize;
        cornerPosition[0] += blockSize;

        transform.anchoredPosition = offset;
    }

    protected void OnEnable()
    {
        // The contents stay hidden while pivot and offset are put back and recomputed for the
        // current mouse position.
        foreach (var item in text) item.SetActive(false);
        foreach (var item in image) item.enabled = false;

        // Undoes any side flip made by Update since Start, so each enable starts from the anchored
        // side.
        if (_startHorSwitch != isHorPosSwitch)
        {
            if (_startHorSwitch)
            {
                transform.pivot = transform.pivot + Vector2.right;
                isHorPosSwitch = !isHorPosSwitch;
                offset.x = -offset.x;
            }
            else
            {
                transform.pivot = transform.pivot - Vector2.right;
                isHorPosSwitch = !isHorPosSwitch;
                offset.x = -offset.x;
            }
        }


        if (_startVertSwitch != isVertPosSwitch)
        {
            if (_startVertSwitch)
            {
                transform.pivot = transform.pivot - Vector2.up;
                isVertPosSwitch = !isVertPosSwitch;
                offset.y = -offset.y;
            }
            else
            {
                transform.pivot = transform.pivot + Vector2.up;
                isVertPosSwitch = !isVertPosSwitch;
                offset.y = -offset.y;
            }
        }

        // On first activation Unity calls OnEnable before Start, so the RectTransform field is
        // still unset; the guard skips the reposition until Start has run.
        if (transform) Update();


        foreach (var item in text) item.SetActive(true);
        foreach (var item in image) item.enabled = true;
    }

    private void Update()
    {
        var currentMousePos = Input.mousePosition;
        var isChange = false;
        // isVertPosSwitch set means the panel is placed for the mouse in the lower half.
        // Screen.height / 2 uses integer division, so a height of 1081 gives 540.
        if (!isVertPosSwitch)
        {
            // Input.mousePosition has y = 0 at the bottom, so a smaller y means the mouse moved
            // into the lower half.
            if (Screen.height / 2 > currentMousePos.y)
            {
                transform.pivot = transform.pivot - Vector2.up;
                isChange = true;
                isVertPosSwitch = !isVertPosSwitch;
                offset.y = -offset.y;
            }
        }
        else
        {
            if (Screen.height / 2 < currentMousePos.y)
            {
                transform.pivot = transform.pivot + Vector2.up;
                isChange = true;
                isVertPosSwitch = !isVertPosSwitch;
                offset.y = -offset.y;
            }
        }

        if (!isHorPosSwitch)
        {
            // Example: on a 1920-wide screen, a mouse x of 1200 exceeds 960, so the pivot moves
            // right by one unit and offset.x is negated.
            if (Screen.width / 2 < currentMousePos.x)
            {
                transform.pivot = transform.pivot + Vector2.right;
                isChange = true;
                isHorPosSwitch = !isHorPosSwitch;
                offset.x = -offset.x;
            }
        }
        else
        {
            if (Screen.width / 2 > currentMousePos.x)
            {
                transform.pivot = transform.pivot - Vector2.right;
                isChange = true;
                isHorPosSwitch = !isHorPosSwitch;
                offset.x = -offset.x;
            }
        }

        // anchoredPosition is written only on a flip, while the ship-info signal is dispatched
        // every frame.
        if (isChange) transform.anchoredPosition = offset;
        Common.ShowInfoShipSignal.Dispatch();
    }
}
