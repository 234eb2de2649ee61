/*
 * Pause menu for combat that wires its buttons in Start, opens the settings or controls screens
 * over itself, and leaves for the main menu or the hangar. Going to the hangar applies a penalty
 * to the save data according to the combat type, saves, and then loads the constructor scene. Show
 * makes the cursor visible and rechecks the hangar button through its CheckForHangar component.
 */
using Assets.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;

    public class EscMenuScreen : Menu<EscMenuScreen>
    {
        public Button hangarBtn, resumeGameBtn, controlsBtn, settingsBtn, exitBtn;

        private CheckForHangar _checkForHangar;
        
        protected override void Awake()
        {
            base.Awake();
            // Cached once; Show calls Check on it every time the menu appears.
            _checkForHangar = hangarBtn.GetComponent<CheckForHangar>();
        }

        protected override void Start()
        {
            base.Start();
            hangarBtn.onClick.AddListener(OnHangarClick);
            settingsBtn.onClick.AddListener(OnSettingsClick);
            controlsBtn.onClick.AddListener(OnControlsClick);
            exitBtn.onClick.AddListener(OnMainMenuClick);
            resumeGameBtn.onClick.AddListener(OnResumeClick);
        }

        private void OnHangarClick()
        {
            // Leaving a skirmish counts as a loss and leaving a roguelite run costs one fuel;
            // other combat types save with no penalty.
            if (Common.manager.gameManager.CurrentType == CombatType.EternalBattle)
            {
                Common.manager.SaveManager.LoadCurrentCombatData().loseCount++;
            }
            else if(Common.manager.gameManager.CurrentType == CombatType.Roguelite)
            {
                Common.manager.SaveManager.LoadRogueliteData().fuel--;
            }
            // The save runs after the penalty, so the changed count or fuel is written before the
            // scene change.
            GlobalSaveAction.save(Screens.Combat);
            Common.LoadConstructorSceneSignal.Dispatch();
            Hide();
        }

        private void OnResumeClick()
        {
            OnBackPressed();
        }
        
        private void OnSettingsClick()
        {
            Menu<SettingsScreen>.Open();
        }

        private void OnControlsClick()
        {
            Menu<ControlsScreen>.Open();
        }

        private void OnMainMenuClick()
        {
            Common.LoadMainMenuSceneSignal.Dispatch();
        }

        public override void Show()
        {
            base.Show();
            Cursor.visible = true;
            _checkForHangar.Check();
        }
    }
