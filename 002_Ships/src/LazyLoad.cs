using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps its children inactive for TimeDelay seconds each time it is enabled, then activates them.
/// Destroying the component before then leaves them inactive.
/// </summary>
public class LazyLoad : MonoBehaviour
{
    public float TimeDelay;

    private void OnEnable()
    {
        SetChildrenActive(false);
        StartCoroutine(Load());
    }

    private IEnumerator Load()
    {
        yield return new WaitForSeconds(TimeDelay);
        SetChildrenActive(true);
    }

    private void SetChildrenActive(bool isActive)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(isActive);
        }
    }
}
