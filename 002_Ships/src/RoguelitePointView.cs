/*
 * Map point view that holds the point's data (type, fuel, weather, wave or event number, rewards,
 * portal link) and raises signals for clicks, activation and placement. Mouse clicks are dropped
 * while the manager's blockPoints flag is set, which the event, wave info and help panels turn on.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoguelitePointView : View<RoguelitePointMediator>
{
	// Variables
	public Signal ClickSignal = new Signal();
	public bool isActive;
	public bool isOpen;
	public int line;
	public int id;
	public int fuel;
	public int reroll;
	public RoguelitePointType pointType;
	public WeatherConditions weatherCondition;
	public int waveOrEventNumber;
	public List<RogueliteLineView> lines = new List<RogueliteLineView> ();
	public SpriteRenderer image;
	public Signal ActivateSignal = new Signal();
	public int exp;
	public bool isLastButton;
	public RoguelitePointView portalPoint;
	public bool isElite;
	public int starCount;
	public int score;
	public RoguelitePopupDescriptionObject descriptionObject;
	public Signal<int, int> SetPointSignal = new Signal<int,int>();
	
	// Public Methods
	public void Activate ()
	{
		ActivateSignal.Dispatch ();
	}

	public void SetPoint (int id, int line)
	{
		SetPointSignal.Dispatch (id,line);	
	}
	/// <summary>
	/// Unity calls OnMouseDown only when this object has a collider.
	/// </summary>
	private void OnMouseDown ()
	{
		if (!Roguelite.Manager.blockPoints)
		{
			ClickSignal.Dispatch ();
		}
	}
}
