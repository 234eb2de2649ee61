using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A help window over a scene. ShowHelp opens it and runs until the player closes it with
/// closeButton, so a subclass can start it as a coroutine and act around it. The window is a child
/// of this object: closing it must not stop the coroutine.
/// </summary>
public class HelpWindowView : MonoBehaviour
{
	public GameObject window;
	public Button closeButton;

	protected virtual void Start()
	{
		closeButton.onClick.AddListener(CloseHelp);
	}

	protected virtual IEnumerator ShowHelp()
	{
		window.SetActive(true);
		yield return new WaitWhile(() => window.activeSelf);
	}

	private void CloseHelp()
	{
		window.SetActive(false);
	}
}
