/*
 * Sizes a horizontal HUD bar to the minimum widths of its children, plus padding and spacing, and
 * never below minSize. When the sizes of all bars add up to more than the screen width, the bar
 * makes a copy of itself one bar height higher and moves its last child into that copy. parent and
 * newFitter link the original and its copy, so the overlap sum skips them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Scripting;

public class HUDContentFitter : MonoBehaviour
{
    public float currentSize;
    public float minSize;
    HUDContentFitter newFitter;
    HUDContentFitter parent;

    public void  Fit()
    {
        RectTransform rect = transform as RectTransform;
        HorizontalLayoutGroup group = GetComponent<HorizontalLayoutGroup>();

        GameObject obj;
        // Padding counts both sides. With padding 10+10, spacing 5 and two children of width 100,
        // the size is 20 + 105 + 105 = 230, which is raised to minSize if that is larger.
        currentSize = group.padding.horizontal;
        LayoutElement[] layouts = GetComponentsInChildren<LayoutElement>();
        foreach (var i in layouts)
        {
            obj = i.gameObject;
            // The bar's own LayoutElement and inactive objects are left out; nested descendants
            // are included.
            if (obj == gameObject || !obj.activeInHierarchy)
                continue;
            currentSize += i.minWidth + group.spacing;
        }
        currentSize = currentSize < minSize ? minSize : currentSize;

        Vector2 size = rect.sizeDelta;
        size.x = currentSize;
        rect.sizeDelta = size;
    }

    public void HardFit()
    {
        RectTransform rect = transform as RectTransform;
        HorizontalLayoutGroup group = GetComponent<HorizontalLayoutGroup>();
        currentSize = group.padding.horizontal;
        // Goes over direct children only, inactive ones included; each child needs a
        // LayoutElement, or this throws.
        foreach (Transform i in transform)
        {
            if (i.gameObject == gameObject)
                continue;
            float minWidth = i.GetComponent<LayoutElement>().minWidth;
            currentSize += minWidth + group.spacing;
        }
        currentSize = currentSize < minSize ? minSize : currentSize;

        Vector2 size = rect.sizeDelta;
        size.x = currentSize;
        rect.sizeDelta = size;
        CheckForOverlapping();
    }

    public void CheckForOverlapping()
    {
        // The copy and its parent bar are left out of the total width.
        var HUDs = FindObjectsOfType<HUDContentFitter>();
        var total = 0f;
        foreach (var i in HUDs)
        {
            if (i == parent || i == newFitter)
                continue;
            total += i.currentSize;
        }
        if (total > Screen.width)
        {
            if (!newFitter)
            {
                newFitter = Instantiate(this, transform.parent);
                newFitter.parent = this;
                RectTransform rectNew = newFitter.transform as RectTransform;
                // Vector3.up becomes (0,1), so the copy moves up by its own height.
                rectNew.anchoredPosition += Vector2.Scale(Vector3.up, rectNew.sizeDelta);
                foreach (Transform i in rectNew)
                {
                    // Removes the cloned children so the copy starts empty; Destroy takes effect
                    // at the end of the frame.
                    Destroy(i.gameObject);
                }
            }
            // Moves one child per call, the last one, into the copy.
            transform.GetChild(transform.childCount - 1).SetParent(newFitter.transform);
        }
    }
}
