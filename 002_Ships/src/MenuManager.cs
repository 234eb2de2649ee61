using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the open menu screens as a stack: opening a screen hides the one on top, closing the top
/// shows the one under it again. The screens are its children; they start closed.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager Instance { get; private set; }

    private readonly List<Menu> menuStack = new List<Menu>();

    private void Awake()
    {
        // A second manager (the boot objects of a reloaded scene) leaves the first in place.
        if (Instance == null)
            Instance = this;
    }

    /// <summary>
    /// Every screen has run its Awake by now, so its static Instance is set; screens nobody opened
    /// yet are hidden.
    /// </summary>
    private void Start()
    {
        foreach (Menu menu in GetComponentsInChildren<Menu>(true))
        {
            if (!menuStack.Contains(menu))
                menu.Hide();
        }
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    public void OpenMenu(Menu instance)
    {
        // A screen already open moves to the top.
        menuStack.Remove(instance);
        if (menuStack.Count > 0)
            menuStack[menuStack.Count - 1].Hide();
        menuStack.Add(instance);
        instance.Show();
    }

    public void CloseMenu()
    {
        if (menuStack.Count == 0)
            return;
        Menu top = menuStack[menuStack.Count - 1];
        menuStack.RemoveAt(menuStack.Count - 1);
        top.Hide();
        if (menuStack.Count > 0)
            menuStack[menuStack.Count - 1].Show();
    }

    public void CloseAllMenu()
    {
        while (menuStack.Count > 0)
        {
            Menu top = menuStack[menuStack.Count - 1];
            menuStack.RemoveAt(menuStack.Count - 1);
            top.Hide();
        }
    }
}
