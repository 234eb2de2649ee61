/*
 * Hides every active child Button object on Awake and also hides the child named "GameObject" when
 * the aspect ratio is below 1.7666667, the same threshold ConstructorWidget uses. It then removes
 * itself, so this runs once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearPowers : MonoBehaviour
{
    void Awake()
    {
        foreach (var i in GetComponentsInChildren<Button>())
            i.gameObject.SetActive(false);                                                    // Скрываем powers
       

        if ((float)Screen.width / Screen.height < 1.7666667f)                                          //если экран уже 16:9:
            transform.Find("GameObject").gameObject.SetActive(false);

        Destroy(this);                                                                    
    }
}
