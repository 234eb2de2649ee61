/*
 * Lays out a side panel of the ship constructor by screen aspect ratio. Below 1.7666667 it shows
 * one widget group at a time, chosen by tab buttons. At or above it, all groups are shown, and the
 * wide-screen buttons take the place of the tabs when any exist. Start and Update pick the mode,
 * and both modes resize the panel's width from the canvas reference height and the current ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConstructorWidget : MonoBehaviour, ILeftConstructorWidget, IDownWidgetConstructor
{
    private const float NeededAspectRatio = 1.7666667f;

    /// <summary>
    /// A set of objects shown or hidden together as one tab.
    /// </summary>
    [System.Serializable]
    public class WidgetGroup
    {
        public GameObject[] objects;
    }
    
    [SerializeField]
    private Button[] buttons;

    [SerializeField]
    private GameObject[] buttons_16_9;
    /// <summary>
    /// Index shared by Groups and Buttons, so both arrays must line up entry by entry.
    /// </summary>
    private int currentActiveIndex;

    [SerializeField]
    private WidgetGroup[] groups;
    private float lastAspectRatio;
    [Space]
    public RectTransform nearestBorder;
    private RectTransform thisRect;

    public Button[] Buttons
    {
        get => buttons;
        set => buttons = value;
    }

    public WidgetGroup[] Groups
    {
        get => groups;
        set => groups = value;
    }

    public GameObject[] Buttons_16_9
    {
        get => buttons_16_9;
        set => buttons_16_9 = value;
    }

    /// <summary>
    /// Hides the old group and restores its tab, then shows the new group and locks its tab. The
    /// second child of each tab button is shown only while that tab is active. Indexes at or past
    /// Groups.Length are ignored.
    /// </summary>
    public void SwitchGroup(int groupIndex)
    {
        if (groupIndex < Groups.Length)
        {
            foreach (var obj in Groups[currentActiveIndex].objects)
            {
                obj.SetActive(false);
            }
            Buttons[currentActiveIndex].interactable = true;
            Buttons[currentActiveIndex].transform.GetChild(1).gameObject.SetActive(false);
            currentActiveIndex = groupIndex;

            foreach (var obj in Groups[currentActiveIndex].objects)
            {
                obj.SetActive(true);
            }
            Buttons[currentActiveIndex].interactable = false;
            Buttons[currentActiveIndex].transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    private void Start()
    {
        thisRect = GetComponent<RectTransform>();
        // thisRect and lastAspectRatio must be set before switching, since SetNewRectSize reads
        // both.
        lastAspectRatio = (float)Screen.width / Screen.height;
        if (lastAspectRatio < NeededAspectRatio)
            SwitchToCropSize();
        else
            SwitchToFullSize();
    }

    private void Update()
    {
        var currentAspectRatio = (float)Screen.width / Screen.height;
        // Any change in the ratio, even a small one, triggers the layout again.
        if (currentAspectRatio != lastAspectRatio)
        {
            var needToSwitch = currentAspectRatio < NeededAspectRatio;
            // Stored before switching because SetNewRectSize sizes the panel from lastAspectRatio.
            lastAspectRatio = currentAspectRatio;
            if (needToSwitch)
                SwitchToCropSize();
            else
                SwitchToFullSize();     
        }
    }

    private void SwitchToCropSize()
    {
        var groupCnt = Groups.Length;
        if (groupCnt > 0)
        {
            for (var i = 0; i < groupCnt; i++)
            {
                // Only the current group stays visible, with its horizontal layouts aligned to the
                // upper center.
                var toActive = i == currentActiveIndex;
                foreach (var obj in Groups[i].objects)
                {
                    HorizontalLayoutGroup layoutGroup = obj.GetComponent<HorizontalLayoutGroup>();
                    if (layoutGroup)
                        layoutGroup.childAlignment = TextAnchor.UpperCenter;

                    obj.SetActive(toActive);
                }
            }
        }
        SetNewRectSize();

        // All tabs are shown; only the active one is locked with its marker child shown.
        for (var i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].gameObject.SetActive(true);
            if (currentActiveIndex == i)
            {
                Buttons[i].interactable = false;
                Buttons[i].transform.GetChild(1).gameObject.SetActive(true);
            }
            else
                Buttons[i].interactable = true;
        }

        foreach (var obj in Buttons_16_9)
        {
            obj.SetActive(false);
        }
    }

    private void SwitchToFullSize()
    {
        foreach (var group in Groups)
        {
            foreach (var obj in group.objects)
            {
                obj.SetActive(true);
            }
        }
        SetNewRectSize();

        // When wide-screen buttons exist, they replace the tabs, and the tabs are hidden;
        // otherwise every tab is shown but locked, since all groups are already visible.
        if (Buttons_16_9.Length > 0)
        {
            foreach (var obj in Buttons_16_9)
            {
                obj.SetActive(true);
                foreach (var button in Buttons)
                {
                    button.gameObject.SetActive(false);
                }              
            }   
        }
        else
        {
            foreach (var obj in Buttons)
            {
                obj.gameObject.SetActive(true);
                obj.interactable = false;
            }
        }
    }

    private void SetNewRectSize()
    {
        var pivot = thisRect.pivot;
        var referenceSize = FindObjectOfType<CanvasScaler>().referenceResolution;
        // Resizes only when the pivot sits on the left or right edge. For a reference height of
        // 1080 and a ratio of 1.7778, the width is 1080 × 1.7778 / 2 = 960, minus the border's
        // right offset.
        if (pivot.x == 0 || pivot.x == 1)
        {
            var newWidth = referenceSize.y * lastAspectRatio / 2 - nearestBorder.offsetMax.x;
            thisRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, newWidth);
            thisRect.anchoredPosition = new Vector2(0, thisRect.anchoredPosition.y);
        }
    }
}
