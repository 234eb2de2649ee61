/*
 * Applies a random background from the manager's set for its group to the Image on the same
 * object, at Start and whenever groupName is set to a different value; the Toolkit group is
 * skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background : MonoBehaviour
{
    public BGManager manager;

    [SerializeField]
    private SceneGroups _groupName;

    public SceneGroups groupName
    {
        get => _groupName;
        set
        {
            if (value != _groupName)
            {
                _groupName = value;
                // Calls Start again so a new group gets its background at once.
                Start();
            }
        }
    }

    private void Start()
    {
        if (_groupName != SceneGroups.Toolkit)
            manager.SetNewBGImage(_groupName, GetComponent<Image>());
    }
}
