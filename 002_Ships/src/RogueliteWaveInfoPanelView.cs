/*
 * Wave info panel that fills itself for a chosen wave: name, experience, weather icon, one star
 * per tier, and one icon per enemy plus the boss, all taken from pooled prefabs. It also hands the
 * wave number and weather to the start button, which writes them into the save when combat starts.
 * Show and Hide set the equipment-info and blocking flags, so map points, hover popups and camera
 * zoom ignore input while the panel is open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RogueliteWaveInfoPanelView : View<RogueliteWaveInfoPanelMediator> 
{
	// Variables
	public NewLocaledText waveName;
	public NewLocaledText expCount;
	public Transform tier;
	public List<GameObject> stars = new List<GameObject> ();
	public GameObject weatherConditionsPanel;
	public RogueliteIcon weatherConditionsIcon;
	public List<RogueliteIcon> enemies = new List<RogueliteIcon>();
	public Button moveButton;
	public RogueliteStartButtonView startBtn;
	public int idPoint;
	public GameObject starPrefab;
	public Transform enemiesContent;
	public Image prefabWaveInfoEnemy;
	public Signal<int> SetPointSignal = new Signal<int>();

	// Public Methods
	public void SetWave (string waveName, int waveNum, int expCount, int tier, WeatherConditions weatherConditions)
	{
		this.waveName.text = waveName;
		this.expCount.text = expCount.ToString ();
		if (weatherConditions == WeatherConditions.Null)
		{
			weatherConditionsPanel.SetActive (false);
		}	
		else
		{
			weatherConditionsPanel.SetActive (true);
			// This sets the RogueliteIcon name field that its popup uses for the title and the
			// help key.
			weatherConditionsIcon.name = weatherConditions.ToString();
			weatherConditionsIcon.image.sprite = Common.manager.shipTextures.GetIcon(weatherConditions.ToString());
		}
		foreach (var item in stars)
		{
			Destroy(item);
		}
		stars.Clear();
		PoolObjectVO vo = new PoolObjectVO(starPrefab,Vector3.zero,Quaternion.identity,this.tier,5);
		Common.CreateObjectInPoolSignal.Dispatch(vo);
		// One star per tier, so tier 3 reuses three pooled objects. Each reuse puts the object in
		// vo.newGameObject, which is read right after.
		for (int i = 0; i < tier; i++) 
		{
			Common.ReuseObjectInPoolSignal.Dispatch(vo);
			stars.Add(vo.newGameObject);
		}
		Roguelite.Manager.waveInfoPanelView.startBtn.wave = waveNum;
		Roguelite.Manager.waveInfoPanelView.startBtn.weatherCondition = weatherConditions;
		foreach (var item in enemies)
		{
			item.gameObject.SetActive(false);
		}	
		enemies.Clear();
		vo = new PoolObjectVO(prefabWaveInfoEnemy.gameObject,Vector3.zero,Quaternion.identity,enemiesContent,3);
		Common.CreateObjectInPoolSignal.Dispatch(vo);
		Ships.WaveInfoVO info = new Ships.WaveInfoVO ();
		Common.manager.waveSettings.GetWaveInfo (info,waveNum);
		// Each icon sprite is loaded from Resources under EnemyIcons by enemy name, and that name
		// also becomes the icon's popup key.
		foreach (Ships.Enemy item in info.enemies)
		{
			Common.ReuseObjectInPoolSignal.Dispatch(vo);
			RogueliteIcon icon = vo.newGameObject.GetComponent<RogueliteIcon>();
			icon.image.sprite = Resources.Load<Sprite> ("EnemyIcons/" + item.name);
			icon.name         = item.name;
			enemies.Add (icon);
		}
		// A boss, if the wave has one, gets an icon after the regular enemies through the same
		// pool.
		if (info.boss != null)
		{
			Common.ReuseObjectInPoolSignal.Dispatch(vo);
				RogueliteIcon icon = vo.newGameObject.GetComponent<RogueliteIcon>();
			icon.image.sprite = Resources.Load<Sprite> ("EnemyIcons/" + info.boss.name);
			icon.name = info.boss.name;
			enemies.Add (icon);
		}
	}

	public void SetPoint (int idPoint)
	{
		SetPointSignal.Dispatch (idPoint);
	}
	public void Show ()
	{
		// While isEquipInfo is true, RoguelitePopupDescriptionObject shows no popups except those
		// with ignoreBlock set.
		Common.manager.isEquipInfo = true;
		Roguelite.Manager.popupDescriptionView.Hide();
		this.gameObject.SetActive(true);
		Roguelite.Manager.zoomController.overUI = true;
		Roguelite.Manager.blockPoints = true;
	}
	public void Hide ()
	{
		Common.manager.isEquipInfo = false;
		Roguelite.Manager.popupDescriptionView.Hide();
		this.gameObject.SetActive(false);
		Roguelite.Manager.zoomController.overUI = false;
		Roguelite.Manager.blockPoints = false;
	}
}
