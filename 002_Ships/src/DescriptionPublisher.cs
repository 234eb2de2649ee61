/*
 * Supplies the label and the on-screen position that the description hint base class uses. The
 * label is looked up lazily and cached; the position depends on the active scene.
 */
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(DescriptionPublisherMediator))]
public class DescriptionPublisher : IDescriptionPublisher
{
    public string descriptionAlterText;
    public descriptionGroups descriptionGroup;
    public string descriptionText;
    public bool isShowAlter;
    public bool OnlyPopup;
    public bool autoActivate = true;
    public Signal RegisterSignal = new Signal();

    public override Transform descriptionLable
    {
        get
        {
            if (!_descriptionLable)
            {
                var canvas = FindObjectOfType<Canvas>().gameObject;
                if (canvas)
                {
                    // The first Canvas found supplies the label as its last child, and the result
                    // is cached in _descriptionLable so the search runs only while nothing is
                    // cached.
                    _descriptionLable = canvas.transform.GetChild(canvas.transform.childCount - 1).transform;
                }
            }

            return _descriptionLable;
        }
    }

    public override Vector3 hintPos
    {
        get
        {
            // In the "MainMenu" scene the raw screen-space mouse position is returned; in any
            // other scene it is converted through the main camera into world space, with z set to
            // 0.
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                return new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            }
            var mouPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            return new Vector3(mouPos.x, mouPos.y, 0);
        }
    }
}
