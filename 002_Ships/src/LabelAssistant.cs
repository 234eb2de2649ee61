/*
 * Chooses between two layouts by screen aspect ratio when the scene starts: one shared object for
 * wide screens, or a pair of objects for narrower ones.
 */
using UnityEngine;

public class LabelAssistant : MonoBehaviour
{
    const float BorderRate = 1.7666667f;

    public GameObject _16_common_GO;
    public GameObject _4_GO_1;
    public GameObject _4_GO_2;

    // Start is called before the first frame update
    void Start()
    {
        float screenRatio = (float) Screen.width / Screen.height;
        // Example: 1920x1080 gives 1.78, not below 1.7666667, so _16_common_GO stays on; 1600x1000
        // gives 1.6, so both _4_GO objects are shown instead.
        SetActive(screenRatio < BorderRate);
    }

    private void SetActive(bool isSwitchOn4)
    {
        _16_common_GO.SetActive(!isSwitchOn4);
        _4_GO_1.SetActive(isSwitchOn4);
        _4_GO_2.SetActive(isSwitchOn4);
    }
    
    private void FitLeft(bool isHalf)
    {
        var selfTransform = (RectTransform) transform;
        var parentTransform = (RectTransform) selfTransform.parent;
        
        var position = selfTransform.anchoredPosition;
        // Moves this rect to half the parent's width, or a quarter when isHalf is set; a parent
        // 800 wide gives x = 400 or 200. FitRight uses the same values negated.
        position.x = parentTransform.rect.width / 2 / (isHalf ? 2 : 1);
        selfTransform.anchoredPosition = position;
        
        Debug.LogWarning(position);
    }

    private void FitRight(bool isHalf)
    {
        var selfTransform = (RectTransform) transform;
        var parentTransform = (RectTransform) selfTransform.parent;
        
        var position = selfTransform.anchoredPosition;
        position.x = -parentTransform.rect.width / 2 / (isHalf ? 2 : 1);
        selfTransform.anchoredPosition = position;
        
        Debug.LogWarning(position);
    }
}
