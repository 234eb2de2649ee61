/*
 * Shows one character's sprite, name and info at a time, and cycles through the list with the next
 * and back buttons, wrapping at either end. Start wires whichever buttons are assigned and then
 * shows the entry at currentIndex.
 */
using Mgl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharactersInfoController : MonoBehaviour
{
    public List<CharacterInfo> characterInfos = new List<CharacterInfo>();
    public Button nextBtn;
    public Button backBtn;
    public Image image;
    public NewLocaledText characterNameText;
    public NewLocaledText text;

    /// <summary>
    /// Position in characterInfos. SetInfo indexes the list with it directly, so the list must hold
    /// at least one entry.
    /// </summary>
    public int currentIndex = 0;

    private void Start()
    {
        if(nextBtn)
            nextBtn.onClick.AddListener(OnNextBtn);
        if (backBtn)
            backBtn.onClick.AddListener(OnBackBtn);
        SetInfo();
    }

    private void OnNextBtn()
    {
        currentIndex++;
        // Wraps forward to the first entry. For example, with 3 entries index 2 becomes 3, which
        // is reset to 0.
        if (currentIndex >= characterInfos.Count)
        {
            currentIndex = 0;
        }
        SetInfo();
    }

    private void OnBackBtn()
    {
        currentIndex--;
        if (currentIndex < 0)
        {
            currentIndex = characterInfos.Count - 1;
        }
        SetInfo();
    }

    private void SetInfo()
    {
        image.sprite = characterInfos[currentIndex].sprite;
        characterNameText.text = characterInfos[currentIndex].characterName;
        text.text = characterInfos[currentIndex].info;
    }

    [Serializable]
    public class CharacterInfo 
    {
        public string characterName;
        public string info;
        public Sprite sprite;
    }
}
