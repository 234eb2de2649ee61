/*
 * Builds the list of suggested equipment sets once at start, keeping those that fit the guns,
 * tactics, shields and fighters recorded in the current combat data, and applies them to the ship
 * constructor. GetSuggestedOptions either steps to the next suggestion or, in debug mode, opens a
 * panel with one button per suggestion. Every ship change published through the constructor's
 * UpgradeShip is compared with the suggestions, and the result switches the button sprite between
 * active and inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace SuggestSystem
{
    public class SuggestRulesList : MonoBehaviour
    {
        public Button button;
        public Sprite deactivateSprite;
        public Sprite activateSprite;

        public UIShipConstructor constructor;

        public SuggestSystemSettings settings;

        /// <summary>
        /// Each pair holds a suggestion group and the index of one entry in its settings array;
        /// NewOption turns a pair into ship data.
        /// </summary>
        List<KeyValuePair<SuggestSystemSettings.SettingsArray, int>> generatedList;

        public GameObject modalPanel;

        /// <summary>
        /// Position of the last applied suggestion; ChooseRandomOption advances it before use, so
        /// repeated calls cycle through generatedList.
        /// </summary>
        public int lastIndex = 0;

        protected void Start()
        {
            // Subscribing before the first check keeps the sprite in step with every later ship
            // change, including the changes this class applies itself.
            constructor.UpgradeShip += IsSuggestedOptionChoosen;
            GenerateSuggestList();

            // With a saved ship the sprite reflects it at once; without one the button keeps the
            // sprite it already has.
            if (Common.manager.SaveManager.IsShipSlotExist(GameManager.instance.CurrentType))
            {
                IsSuggestedOptionChoosen(Common.manager.SaveManager.LoadCurrentShipsData());
            }
        }


        private void GenerateSuggestList()
        {
            AdditionalData data = Common.manager.SaveManager.LoadCurrentCombatData();

            generatedList = new List<KeyValuePair<SuggestSystemSettings.SettingsArray, int>>();
            
            foreach (var suggestSetting in settings.settings)
            {
                // A nonzero gun that was not generated in this combat excludes the whole group;
                // zero means the group leaves that gun as it is.
                if (suggestSetting.powerLeft != 0 && !data.generatedGuns.Contains(suggestSetting.powerLeft))
                    continue;
                if (suggestSetting.powerRight != 0 && !data.generatedGuns.Contains(suggestSetting.powerRight))
                    continue;


                int i = 0;
                foreach (var setting in suggestSetting.settings)
                {
                    // The index is taken before the checks, so it stays the entry's position in
                    // the array even when earlier entries are skipped. Example: entries 0 and 1
                    // fail, entry 2 passes, and index 2 is stored.
                    int index = i++;

                    if (setting.act != 0 && !data.generatedTactics.Contains(setting.act))
                        continue;
                    if (setting.dominion != 0 && !data.generatedShields.Contains(setting.dominion))
                        continue;
                    if (setting.throne != 0 && !data.generatedFighters.Contains(setting.throne))
                        continue;

                    generatedList.Add(new KeyValuePair<SuggestSystemSettings.SettingsArray, int>(suggestSetting, index));

                    // Outside debug mode only the first fitting entry of each group is kept; in
                    // debug mode every fitting entry is kept.
                    if (settings.runInDebugMode)
                    {
                        continue;
                    }
                    else
                    {
                        break;
                    }

                }
            }
            // ChooseRandomOption increments before applying, so the first suggestion applied is
            // the one after this index. Example: with 3 suggestions and index 2, suggestion 0
            // comes first. With an empty list, Random.Range(0, 0) returns 0.
            lastIndex = Random.Range(0, generatedList.Count);
        }

        public void GetSuggestedOptions()
        {
            if (settings.runInDebugMode)
            {
                ShowAllOptions();
            }
            else
            {
                ChooseRandomOption();
            }
        }

        /// <summary>
        /// The sprite is active when the new data Equals the result of any suggestion and inactive
        /// otherwise; each suggestion is rebuilt from the current save for the comparison.
        /// </summary>
        private void IsSuggestedOptionChoosen(ShipData newData)
        {
            foreach(var newSett in generatedList)
            {
                if(NewOption(newSett).Equals(newData))
                {
                    button.image.sprite = activateSprite;
                    return;
                }
            }
            button.image.sprite = deactivateSprite;
        }

        private void ChooseRandomOption()
        {
            if (generatedList.Count > 0)
            {
                // Example with three suggestions: lastIndex 2 becomes 3, wraps to 0, and
                // suggestion 0 is applied.
                lastIndex++;
                if (lastIndex >= generatedList.Count)
                {
                    lastIndex = 0;
                }

                constructor.UpgradeShip(NewOption(generatedList[lastIndex]));
            }
            else
            {
                Debug.LogWarning("There is no valid suggest option for this build!");
            }
        }

        private ShipData NewOption(KeyValuePair<SuggestSystemSettings.SettingsArray, int> settings)
        {
            // A suggestion field that is zero keeps the saved ship's value, so a suggestion
            // changes only the slots it names. Example: powerLeft 0 keeps data.firstGun.
            ShipData data = Common.manager.SaveManager.LoadCurrentShipsData();

            var first = settings.Key;
            var second = first.settings[settings.Value];
            return new ShipData
            {
                tactic = second.act == 0 ? data.tactic : second.act,
                firstGun = first.powerLeft == 0 ? data.firstGun : first.powerLeft,
                secondGun = first.powerRight == 0 ? data.secondGun : first.powerRight,
                shield = second.dominion == 0 ? data.shield : second.dominion,
                fighter = second.throne == 0 ? data.fighter : second.throne,
                spell = second.soul == 0 ? data.spell : second.soul,
            };
        }


        private void ShowAllOptions()
        {
            // Disables the button whose suggestion equals the saved ship. After the first match
            // the delegate replaces itself with a no-op, so at most one button starts disabled.
            System.Action<KeyValuePair<SuggestSystemSettings.SettingsArray, int>, Button> IsPrefabChoosen;

            modalPanel.transform.parent.gameObject.SetActive(true);

            // Without a saved ship there is nothing to match, so every button starts enabled.
            if (Common.manager.SaveManager.IsShipSlotExist(GameManager.instance.CurrentType))
            {
                ShipData currentShipData = Common.manager.SaveManager.LoadCurrentShipsData();
                IsPrefabChoosen = (ss, but) =>
                {
                    if (NewOption(ss).Equals(currentShipData))
                    {
                        but.interactable = false;
                        IsPrefabChoosen = (_ss, _but) => { };
                    }
                };
            }
            else
            {
                IsPrefabChoosen = (ss, but) => { };
            }

            foreach (var setting in generatedList)
            {
                // Each suggestion gets a copy of the main button under the panel, labelled with
                // its group name; the click handler captures that suggestion and that copy.
                Button but = Instantiate(button, modalPanel.transform);
                but.GetComponentInChildren<Text>().text = setting.Key.name;
                but.onClick.RemoveAllListeners();
                but.onClick.AddListener(() => ChooseSettings(setting, but));

                IsPrefabChoosen(setting, but);
            }
        }

        private void ChooseSettings(KeyValuePair<SuggestSystemSettings.SettingsArray, int> choosenSetting, Button button)
        {
            // Disabling the clicked button marks it as applied; the UpgradeShip listeners,
            // IsSuggestedOptionChoosen among them, then receive the new data.
            button.interactable = false;
            constructor.UpgradeShip(NewOption(choosenSetting));
        }
    }
}
