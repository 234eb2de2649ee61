/*
 * Switches between a primary and an alternative description object from a Toggle on the same
 * object: on shows the alternative and hides the primary, off does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

public class DescriptionToggle : MonoBehaviour
{
    public GameObject primaryDescription;
    public GameObject alternativeDescription;

    void Start()
    {
        GetComponent<Toggle>().onValueChanged.AddListener(OnValueChange);
    }

    private void OnValueChange(bool arg0)
    {
        if (arg0)
        {
            alternativeDescription.SetActive(true);
            primaryDescription.SetActive(false);
        }
        else
        {
            alternativeDescription.SetActive(false);
            primaryDescription.SetActive(true);
        }
    }
}
