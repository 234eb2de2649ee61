/*
 * Links a magician enemy to the player ship and a HUD counter. Each registration or reuse hooks
 * the float AddDebuff into the ship's AddDebuff event, which lengthens debuff times, and raises
 * the counter; the magician's DestroySignal unhooks it and lowers the counter. Whenever no active
 * ship is found, the step is retried every 0.1 seconds through WaitPlayerShip.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Ships;

public class BaseMagicianMediator : BaseEnemyMediator
{
    protected MagicianView magicianView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(magicianView);

        magicianView.playerShip = FindObjectOfType<Ship>();
        magicianView.DestroySignal.AddListener(RemoveDebuff);

        GameObject hud = FindObjectOfType<Ships.HUDManager>().AddBuffOrDebuffComponent(Ships.HUDManager.BuffsAndDebuffsComponents.MagicianCounter);

        magicianView.debuffHUD = hud;
        magicianView.hudCount = hud.GetComponentInChildren<Text>();
    }

    public override void OnRemove()
    {
        base.OnRemove();

        if (magicianView.playerShip)
        {
            magicianView.playerShip.AddDebuff.Unlisten(AddDebuff);
        }
    }

    protected override void OnReuse()
    {
        base.OnReuse();

        if (magicianView.playerShip == null || !magicianView.playerShip.gameObject.activeSelf)
        {
            StartCoroutine(WaitPlayerShip(AddDebuff));
        }
        else
        {
            AddDebuff();
        }
    }

    /// <summary>
    /// Example: time 4 with percentAdditionalTimeDebuff 0.5 gives 4 + 2 = 6.
    /// </summary>
    private float AddDebuff(Debuff debuff, bool flag, float time)
    {
        // Sumamos el tiempo del modificador multiplicado por el porcentaje.
        time += time * magicianView._settings.percentAdditionalTimeDebuff;
        return time;
    }

    private void AddDebuff()
    {
        if (magicianView.playerShip == null || !magicianView.playerShip.gameObject.activeSelf)
        {
            StartCoroutine(WaitPlayerShip(AddDebuff));
        }
        else
        {
            magicianView.playerShip.AddDebuff.ListenOnTop(AddDebuff);

            // The counter text is expected as "x" followed by an integer: Remove(0, 1) drops the
            // first character, so "x2" parses to 2 and becomes "x3"; any other form makes
            // int.Parse throw.
            int count = int.Parse(magicianView.hudCount.text.Remove(0, 1));
            magicianView.hudCount.text = "x" + ++count;
            if (count > 0 && !magicianView.hudCount.transform.parent.gameObject.activeSelf)
                magicianView.hudCount.transform.parent.gameObject.SetActive(true);
        }
    }

    private IEnumerator WaitPlayerShip(System.Action action)
    {
        yield return new WaitForSeconds(.1f);
        magicianView.playerShip = FindObjectOfType<Ship>();
        // The action rechecks the ship itself, so this loop repeats until an active ship is found.
        action();
    }

    private void RemoveDebuff()
    {
        if (magicianView.playerShip == null || !magicianView.playerShip.gameObject.activeSelf)
        {
            StartCoroutine(WaitPlayerShip(RemoveDebuff));
        }
        else
        {
            magicianView.playerShip.AddDebuff.Unlisten(AddDebuff);

            int count = int.Parse(magicianView.hudCount.text.Remove(0, 1));
            magicianView.hudCount.text = "x" + --count;
            // Example: "x1" drops to "x0" and hides the counter's parent object.
            if (count <= 0)
                magicianView.hudCount.transform.parent.gameObject.SetActive(false);
        }
    }
}
