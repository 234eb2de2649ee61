using UnityEngine;

/// <summary>
/// A view typed by its mediator: the view holds the scene data and signals, the mediator (a
/// Mediator on the same object) handles them. A view made without its mediator gets it on Start,
/// which is after instantiation, so code that instantiates a view waits for the mediator.
/// </summary>
public class View<TMediator> : MonoBehaviour where TMediator : Mediator
{
	protected virtual void Start()
	{
		if (GetComponent<TMediator>() == null)
		{
			gameObject.AddComponent<TMediator>();
		}
	}
}
