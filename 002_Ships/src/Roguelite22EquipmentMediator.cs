/*
 * On activation, loads the EmptyWall prefab from Resources and creates a Walls container under the
 * StarfieldMainController. It then places one pooled wall there, sizing and positioning it from
 * the empty-wall act settings and giving it their hit count and the SFX manager.
 */
using Acts;
using UnityEngine;

public class Roguelite22EquipmentMediator : Mediator
{
    private TwentyTwo view;

    private void Start()
    {
        SetComponent(ref view);
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        GameObject wall = Resources.Load<GameObject>("EmptyWall");
        Transform targetWall = new GameObject("Walls").transform;
        targetWall.parent = GameObject.FindObjectOfType<StarfieldMainController>().transform;
        var emptyWallsSettings = Common.manager.constantSetupScriptable.actsSettings.emptyWalls;
        // The z scale repeats size.y, so it matches the y scale.
        Vector3 vec = new Vector3(emptyWallsSettings.size.x, emptyWallsSettings.size.y, emptyWallsSettings.size.y);
        // Height is a fraction of the screen's vertical span. With topLeft.y 5, bottomLeft.y -5
        // and height 0.3 it is 3, so the wall sits at y -3.
        float height = (GameManager.instance.topLeft.y - GameManager.instance.bottomLeft.y) * emptyWallsSettings.height;
        // The x position is half the configured width: a width of 4 places the wall at x 2.
        float num = emptyWallsSettings.width / 2f;
        InstantiateWall(wall, new Vector3(num, -height, 0), targetWall, vec, emptyWallsSettings.hitCount, Common.manager.SFXManager);
    }

    private void InstantiateWall(GameObject wall, Vector3 pos, Transform parent, Vector3 size, int hitCount, SFXManager sfxManager)
    {
        var pool = new PoolObjectVO(wall, pos, Quaternion.identity);
        // The pool listener must set pool.newGameObject during Dispatch; the local wall is then
        // switched from the prefab to that instance.
        Common.ReuseObjectInPoolSignal.Dispatch(pool);
        wall = pool.newGameObject;
        wall.transform.SetParent(parent);
        wall.GetComponent<EmptyWall>().SetUp(hitCount, sfxManager);
        // The scale is set after parenting, so it is local to the Walls container.
        wall.transform.localScale = size;
    }
}
