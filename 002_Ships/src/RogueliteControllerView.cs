/*
 * Holds the scene references and prefabs that a mediator uses to build and drive the roguelite
 * map: points, connecting lines, equipment buttons, resource and score texts, the end-game panel
 * and the scroll view. The view does little work itself. A request to create a resources text is
 * only passed on as a signal. The one question it answers is whether an equipment button with a
 * given name already exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RogueliteControllerView : View<RogueliteControllerMediator>
{
	// Variables
	[System.Serializable]
	public class PointTypeSprite
	{
		public RoguelitePointType type;
		public Sprite           sprite;
	}
	public List<RogueliteEquipmentInfoButtonView> equipments = new List<RogueliteEquipmentInfoButtonView>();
	/// <summary>
	/// Unity does not serialize a Dictionary, so this map from each point to its linked points
	/// exists only once code fills it at runtime.
	/// </summary>
	public Dictionary<RoguelitePointView, List<RoguelitePointView>> pointNodes = new Dictionary<RoguelitePointView, List<RoguelitePointView>>();
	public List<int> tier1 = new List<int>();
	public List<int> tier2 = new List<int>();
	public List<int> tier3 = new List<int>();
	public List<int> tier4 = new List<int>();
	public List<Sprite> backgroundSprites = new List<Sprite>();
	public List<PointTypeSprite> pointTypeSprites = new List<PointTypeSprite>();
	public GameObject playerShipPrefab;
	public GameObject pointPrefab;
	public RogueliteResourcesText prefabResourcesText;
	public GameObject linePrefab;
	public GameObject equipmentButtonPrefab;
	public Transform content;
	public Transform equipmentButtonsContent;
	public RoguelitePlayerShipView playerShip;
	public int currentPoint;
	public NewLocaledText fuelCountText;
	public NewLocaledText levelCountText;
	public Image expCountImage;
	public NewLocaledText currentCountExpText;
	public Button resetPositionBtn;
	public RogueliteFuelButtonView consumprionButton;
	public Signal<int, string> CreateResourcesTextSignal = new Signal<int, string>();
	public Image endGamePanel;
	public GameObject scorePanel;
	public NewLocaledText foesScoreText;
	public NewLocaledText expScoreText;
	public NewLocaledText resourcesScoreText;
	public NewLocaledText bonusScoreText;
	public NewLocaledText totalScoreText;
	public NewLocaledText gameModeText;
	public Button endGameBtn;
	
	public GameObject prefabTeleportEffect;
	public GameObject prefabTeleportEffectInverse;
	public Image background;
	public bool blockMovement;
	public ScrollRect scrollRect;
	
	// Public Methods
	public void CreateResourcesText(int count, string text)
	{
		// Only passes both arguments on to the signal's listeners.
		CreateResourcesTextSignal.Dispatch(count,text);
	}
	public bool CheckEquipmentButton (RogueliteEquipmentName name)
	{
		// Linear scan that returns true at the first button whose equipName matches; an empty list
		// gives false.
		foreach (var item in equipments)
		{
			if(item.equipName == name)
				return true;
		}
		return false;
	}
}
