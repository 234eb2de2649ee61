/*
 * Drives the roguelite map screen. Awake sorts wave indices into four tier lists on the view,
 * wires the end-game, reset-position, resource-text and experience signals, and starts a coroutine
 * that waits for the current point before spawning the player ship and centering the camera on it.
 * Floating resource texts are spawned from a pool at the player ship's position, so they depend on
 * that ship existing. Experience updates refresh the level label and a bar on which 20 experience
 * is full.
 */
using Mgl;
using strange.extensions.mediation.impl;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;


public class RogueliteControllerMediator : Mediator
{
    private RogueliteControllerView view;

    private void Awake()
    {
        SetComponent<RogueliteControllerView>(ref view);

        // Runs before any listener is wired, so the tier lists are filled by the time the rest of
        // the screen starts.
        SetTierWave();

        view.CreateResourcesTextSignal.AddListener(OnCreateResourcesText);
        view.endGameBtn.onClick.AddListener(() => { Common.LoadMainMenuSceneSignal.Dispatch(); });
        // Recenters the camera on the current point, subject to the same zoom-block check as
        // SetPosition.
        view.resetPositionBtn.onClick.AddListener(() => { SetPosition(view.currentPoint); });
        Common.UpdateExpSignal.AddListener(UpdateExpText);

        // Spawning waits in a coroutine because the current point may not be findable yet during
        // Awake.
        StartCoroutine(CreatePlayerShip());
        MusicInstaller.sceneMusicInstance(SceneGroups.Roguelite);
    }

    private void OnDestroy()
    {
        view.CreateResourcesTextSignal.RemoveListener(OnCreateResourcesText);
        view.endGameBtn.onClick.RemoveListener(() => { Common.LoadMainMenuSceneSignal.Dispatch(); });
        Common.UpdateExpSignal.RemoveListener(UpdateExpText);
    }

    private void OnCreateResourcesText(int count, string text)
    {
        // Reads view.playerShip, so this must not fire before CreatePlayerShip has assigned it.
        PoolObjectVO poolObjectVO = new PoolObjectVO(view.prefabResourcesText.gameObject, view.playerShip.transform.position, Quaternion.identity, view.content, 5);

        Common.CreateObjectInPoolSignal.Dispatch(poolObjectVO);
        // newGameObject is read only after both dispatches, so this relies on the pool handlers
        // having set it.
        Common.ReuseObjectInPoolSignal.Dispatch(poolObjectVO);

        poolObjectVO.newGameObject.GetComponent<RogueliteResourcesText>().SetText(count, text);
    }

    private void SetTierWave()
    {
        // Each wave index is appended to the one list matching its tier, and waves with any other
        // tier are skipped. Example: tiers [Tier1, Tier3, Tier1] give tier1 = {0, 2} and tier3 =
        // {1}. The lists are not cleared first.
        for (int i = 0; i < Common.manager.waveSettings.waves.Length; i++)
        {
            if (Common.manager.waveSettings.waves[i].tier == TierWave.Tier1)
            {
                view.tier1.Add(i);
            }
            else if (Common.manager.waveSettings.waves[i].tier == TierWave.Tier2)
            {
                view.tier2.Add(i);
            }
            else if (Common.manager.waveSettings.waves[i].tier == TierWave.Tier3)
            {
                view.tier3.Add(i);
            }
            else if (Common.manager.waveSettings.waves[i].tier == TierWave.Tier4)
            {
                view.tier4.Add(i);
            }
        }
    }

    private IEnumerator CreatePlayerShip()
    {
        Debug.Log(GetType() + ": Create player ship");


        Transform point = null;
        // Polls until the nodes contain a point with id 0 and the current point can be found. The
        // wait runs at the end of every pass, so the ship appears at least 0.1 s after start.
        while (point == null)
        {
            foreach (KeyValuePair<RoguelitePointView, List<RoguelitePointView>> node in view.pointNodes)
            {
                if (node.Key.id == 0)
                {
                    // Looks up the current point, not id 0; if that point is not found yet,
                    // the loop keeps waiting.
                    RoguelitePointView currentPointView = FindPoint(view.currentPoint);
                    if (currentPointView != null)
                    {
                        point = currentPointView.transform;
                    }
                }
            }

            yield return new WaitForSeconds(0.1f);
        }

        // The ship is stored on the view, where OnCreateResourcesText reads its position.
        view.playerShip = Instantiate(view.playerShipPrefab, point.position, Quaternion.Euler(new Vector3(0, 0, -95)), view.content).GetComponent<RoguelitePlayerShipView>();


        SetPosition(view.currentPoint);
    }

    private void SetPosition(int id)
    {
        // Precondition: id must match an existing point, since FindPoint's result is used without
        // a null check.
        Transform point = FindPoint(id).transform;

        // The camera moves only while zoom is not blocked; z is fixed at -10 rather than taken
        // from the point.
        if (!Roguelite.Manager.zoomController.block)
        {
            Camera.main.transform.position = new Vector3(point.position.x, point.position.y, -10);
        }
    }

    private void UpdateExpText(int level, int exp)
    {
        view.levelCountText.text = level.ToString();
        // Twenty experience fills the bar: exp 5 gives fillAmount 0.25 and the text "5/20".
        view.expCountImage.fillAmount = exp / 20f;
        view.currentCountExpText.text = $"{exp}/{20}";
    }

    public RoguelitePointView FindPoint(int id)
    {
        // Searches Roguelite.Manager.controller.pointNodes in order and returns the first key with
        // a matching id, or null if none matches.
        foreach (KeyValuePair<RoguelitePointView, List<RoguelitePointView>> node in Roguelite.Manager.controller.pointNodes)
        {
            if (node.Key.id == id)
            {
                return node.Key;
            }
        }

        return null;
    }
}
