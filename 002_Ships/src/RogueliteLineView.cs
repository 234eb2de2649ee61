/*
 * View for a map line between two points. Activate and the highlight calls only raise signals and
 * leave the visual work to their listeners.
 */
using UnityEngine;

public class RogueliteLineView : View<RogueliteLineMediator>
{
	// Variables
	public Signal ActivateSignal = new Signal();
	public BoxCollider2D boxCollider;
	public SpriteRenderer spriteRenderer;
	public RoguelitePointView startPoint;
	public RoguelitePointView endPoint;
	public int id;
	public ParticleSystem ps;
	public Signal ShowHighlightSignal = new Signal();
	public Signal HideHighlightSignal = new Signal();
	public bool blockLine;

	// Public Methods
	public void Activate ()
	{
		ActivateSignal.Dispatch ();
	}

	public void ShowHighlight ()
	{
		ShowHighlightSignal.Dispatch ();
	}

	/// <summary>
	/// The method is spelled HideHighLight while its signal is HideHighlightSignal, so callers must
	/// use this spelling.
	/// </summary>
	public void HideHighLight ()
	{
		HideHighlightSignal.Dispatch ();
	}
}
