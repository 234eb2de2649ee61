/*
 * Menu screen whose return button calls OnBackPressed once the base Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharactersScreen : Menu<CharactersScreen>
{
    public Button returnBtn;

    protected override void Start()
    {
        base.Start();

        returnBtn.onClick.AddListener(OnBackPressed);
    }

    
}
