/*
 * Checks the saved fuel and ends the run when needed. With 1 to 3 fuel left, the fuel used per
 * move is lowered to the remaining amount. At zero or less, the end panel opens with one
 * illustration and without the score panel. Otherwise, once the current map number is above 3, the
 * end panel opens with another illustration and a filled score breakdown.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class CheckFuelCommand
{
    public void Execute()
    {
        Debug.Log(GetType() + ": Execute");
        var data = Common.manager.SaveManager.LoadRogueliteData();
        if (data.fuel < 4 && data.fuel > 0)
        {
            data.consumptionFuel = data.fuel;
            Roguelite.Manager.controller.consumprionButton.count.text = data.consumptionFuel.ToString();
        }
        if (data.fuel < 1)
        {
            Roguelite.Manager.controller.endGamePanel.gameObject.SetActive(true);
            Roguelite.Manager.controller.endGamePanel.sprite = Resources.Load<Sprite>("Novel/Illustrations/Jessy/Jessy Illustration 3");
            Roguelite.Manager.controller.scorePanel.transform.gameObject.SetActive(false);
        }
        else if (data.currentNumberMap > 3)
        {
            var expScore = (Mathf.RoundToInt(((data.level * 20) + data.playerExp) / (float)5 / data.multiplyEnemyStat * 100));
            var resourcesScore = (Mathf.RoundToInt(((data.fuel * 2) + Common.manager.SaveManager.LoadCurrentCombatData().resetCount * 5) / (float)data.multiplyEnemyStat * 100));
            var bonusScore = (Mathf.RoundToInt(((data.bonusScore) / (float)data.multiplyEnemyStat) * 100));
            var foesScore = (Mathf.RoundToInt(((float)data.foesScore / (float)data.multiplyEnemyStat) * 100));
            var totalScore = Mathf.RoundToInt(expScore + resourcesScore + bonusScore + foesScore);

            Roguelite.Manager.controller.endGamePanel.gameObject.SetActive(true);
            Roguelite.Manager.controller.endGamePanel.sprite = Resources.Load<Sprite>("Novel/Illustrations/Story/STORY INTRO 5");
            Roguelite.Manager.controller.scorePanel.transform.gameObject.SetActive(true);

            Roguelite.Manager.controller.expScoreText.text = expScore.ToString();
            Roguelite.Manager.controller.resourcesScoreText.text = resourcesScore.ToString();
            Roguelite.Manager.controller.foesScoreText.text = foesScore.ToString();
            Roguelite.Manager.controller.bonusScoreText.text = bonusScore.ToString();
            Roguelite.Manager.controller.totalScoreText.text = totalScore.ToString();
            // Set to a fixed key first; the translated game mode name is then appended after a
            // space.
            Roguelite.Manager.controller.gameModeText.text = "game_mode";
            Roguelite.Manager.controller.gameModeText.text += " " + Mgl.I18n.Instance.__(Common.manager.SaveManager.LoadCurrentCombatData().gameMode.ToString());
        }
    }
}
