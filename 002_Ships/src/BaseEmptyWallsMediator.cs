/*
 * Places two walls taken from the pool, mirrored across world x 0 and set below the vertical
 * centre. Each wall gets the configured hit count, scale and sound manager, and both sit under a
 * new "Walls" object parented to the starfield controller.
 */
using System;
using Ships;
using static Ships.EffectManager;
using UnityEngine;

public class BaseEmptyWallsMediator: BaseActMediator
{
	protected Acts.EmptyWalls emptyWalls;

	protected virtual void RegisterAct( Acts.EmptyWalls view )
	{
		emptyWalls = view;
		base.RegisterAct( view );
	}

	protected override void OnStart()
	{
		GameObject wall = Resources.Load<GameObject>("EmptyWall");
		var wallsParent = new GameObject("Walls").transform;
		wallsParent.parent = UnityEngine.Object.FindObjectOfType<StarfieldMainController>().transform;
		var settings = Common.manager.constantSetupScriptable.actsSettings.emptyWalls;

		// The z scale reuses size.y.
		var wallSize = new Vector3(settings.size.x, settings.size.y, settings.size.y);

		// A fraction of the screen height; the walls are placed at -height.
		float height = (GameManager.instance.topLeft.y - GameManager.instance.bottomLeft.y) * settings.height;
		// topLeft.x − topRight.x is the negative screen width. A 10-unit screen with
		// settings.width 0.3 gives ±3. Because the two walls mirror each other, the random sign
		// only decides which call gets which side.
		float width =  (GameManager.instance.topLeft.x - GameManager.instance.topRight.x) * settings.width * (UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1);

		InstantiateWall(wall, new Vector3(width, -height, 0f), wallsParent, wallSize, settings.hitCount, Common.manager.SFXManager);
		InstantiateWall(wall, new Vector3(-width, -height, 0f), wallsParent, wallSize, settings.hitCount, Common.manager.SFXManager);
	}

	private void InstantiateWall(GameObject wall, Vector3 pos, Transform parent, Vector3 size, int hitCount, SFXManager sfxManager)
	{
		// The pool signal fills poolVo.newGameObject with an instance, and that instance replaces
		// the prefab reference below.
		PoolObjectVO poolVo = new PoolObjectVO(wall, pos, Quaternion.identity, null, 1);
		Common.ReuseObjectInPoolSignal.Dispatch(poolVo);
		wall = poolVo.newGameObject;
		wall.transform.SetParent(parent);
		wall.GetComponent<EmptyWall>().SetUp(hitCount, sfxManager);
		wall.transform.localScale = size;
	}
}
