/*
 * Ends a combat. Once Init has subscribed to the win and lose signals, each outcome plays its
 * music, waits three seconds and picks a destination from the current combat type. EndGame then
 * freezes time, updates Eternal Battle or Roguelite save data, builds a localized result text from
 * the current wave and opens a modal whose buttons start the scene-changing coroutine. That
 * coroutine restarts time and either reloads the active scene as a restart or routes to the chosen
 * scene.
 */
using Mgl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
//------------------------------------------------------------------------------------------------------------------------
namespace Ships {
	public class WinLoseManager : MonoBehaviour{
		public void Init(Signal winSignal, Signal loseSignal) {
			StartCoroutine(CrunchForLastCall(winSignal, loseSignal));
		}
		IEnumerator CrunchForLastCall(Signal winSignal, Signal loseSignal) {
			// Listeners attach only after this delay, so a dispatch during it is not handled here.
			yield return new WaitForSeconds(0.01f); //FIX CRUNCH
			winSignal.AddListener(WinAction);
			loseSignal.AddListener(LoseAction);
			winSignal.AddListener(() => Common.HitAim = true);
		}
		/// <summary>
		/// Restores the combat type held in LastType, if any, then clears it.
		/// </summary>
		void ReturnCombatTypes() {
			var manager = GameManager.instance;
			if (manager.LastType != CombatType.None)
				manager.CurrentType = manager.LastType;
			manager.LastType = CombatType.None;
		}
		void WinAction() => StartCoroutine(_WinAction());
		void AddWinProgress() {
			ProgressSaveData data = Common.manager.SaveManager.LoadNovelData();
			data.stoppedGroup = SceneGroups.Roguelite;
			Common.manager.SaveManager.SaveNovelData(data);
        }
		/// <summary>
		/// Records the current tutorial index only once and shows its checkmark in the main menu
		/// panel.
		/// </summary>
		void AddTutorialProgress() {
			var data = Common.manager.SaveManager.LoadTutorialProgress();
			if (!data.tutorialFinish.Contains(Common.TutorialManager.tutorialSettings.currentTutorialIndex)) {
				data.tutorialFinish.Add(Common.TutorialManager.tutorialSettings.currentTutorialIndex);
				TutorialScreen.TutorialPanelInMainMenuView.buttons[Common.TutorialManager.tutorialSettings.currentTutorialIndex].Checkmark.gameObject.SetActive(true);
			}
		}
		/// <summary>
		/// ReturnCombatTypes runs before the type checks, so the branches see the restored type.
		/// </summary>
		IEnumerator _WinAction() {
			MusicEndGame(false);
			yield return new WaitForSeconds(3.0f);
			ReturnCombatTypes();
			if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat) {
				AddTutorialProgress();
				LoadMainMenu();
			} else if (GameManager.instance.CurrentType == CombatType.WarpNine) {
				// warpNineCount rises each time Next is pressed. Counts 0 and 1 therefore lead to
				// another battle, and 2 leads to the warp main menu.
				if (Common.manager.SaveManager.LoadCurrentCombatData().warpNineCount < 2) {
					Achievements.AchievementManager.Instance.AddStacksToAchievement("WARP_DIPLOMA_ACH");
					LoadNextBattle();
				} else {
					LoadWarpMainMenu();
				}
			} else if (Common.manager.gameManager.CurrentType == CombatType.Roguelite)
				LoadRoguelite();
			else
				LoadConstructor();
        }
		void LoadConstructor(bool isLose = false) {
			string panelLocale = isLose ? "You lose" : "You win";
			string winLoseText = isLose ? "lose" : "win";
			EndGame(isLose, "Constructor", SceneGroups.Menu, "To Hangar", panelLocale, winLoseText);
		}
		/// <summary>
		/// Always passes false to EndGame. A tutorial loss therefore skips the lose bookkeeping and
		/// gets no Restart button, but still uses the _theEnd caption and the tutorial text key.
		/// </summary>
		void LoadMainMenu(bool isLose = false){
			string panelLocale = isLose ? "_theEnd" : "You win";
			string winLoseText = isLose ? "tutorial" : "win";
			EndGame(false, "MainMenu", SceneGroups.Menu, "Exit to main menu", panelLocale, winLoseText);
		}
		void LoadNextBattle() {
			EndGame(false, "Warp", SceneGroups.Combat, "Next", "You win", "win");
		}
		void LoadWarpMainMenu(bool isLose = false) {
			string panelLocale = isLose ? "You lose" : "You win";
			string winLoseText = isLose ? "lose" : "win";
			EndGame(false, "WarpMainMenu", SceneGroups.Menu, "Main Menu", panelLocale, winLoseText);
		}
		void LoadRoguelite(bool isLose = false) {
			string panelLocale = isLose ? "You lose" : "You win";
			string winLoseText = isLose ? "lose" : "win";
			string sceneName = isLose ? "Constructor" : "Roguelite";
			string buttonName = isLose ? "To Hangar" : "To Map";
			// A Roguelite loss with no fuel left goes back to the map instead of the hangar. Fuel
			// is only lowered afterwards, in EndGame.
			if (Common.manager.SaveManager.LoadRogueliteData().fuel <= 0 & isLose){
				sceneName = "Roguelite";
				buttonName = "To Map";
			}
			EndGame(isLose, sceneName, SceneGroups.Menu, buttonName, panelLocale, winLoseText);
		}
		void MusicEndGame(bool isLose) {
			if (isLose)
                Common.manager.musicManager.PlayLoseSound();
			else
                Common.manager.musicManager.PlayWinSound();
		}

        /// <summary>
        /// Time.timeScale 0 halts the game behind the modal, which is why the button coroutine sets
        /// it back to 1 before waiting.
        /// </summary>
        void EndGame(bool isLose, string sceneName, SceneGroups sceneGroup, string buttonHeader, string panelCaption, string winLoseText) {
			// Reset game variable
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
			Time.timeScale = 0;

			//logic when win or lose
			if (Common.manager.gameManager.CurrentType == CombatType.EternalBattle) {
				if (isLose)
					Common.manager.SaveManager.LoadCurrentCombatData().loseCount += 1;
				else {
					var data = Common.manager.SaveManager.LoadCurrentCombatData();
					data.winCount += 1;
					// Every fifth win adds a point, and every second win adds a reset while fewer
					// than three are held; win 10 adds both.
					if (data.winCount % 5 == 0)
						data.points += 1;
					if (data.winCount % 2 == 0 && data.resetCount < 3)
						data.resetCount += 1;
				}
				GlobalSaveAction.save(Screens.Combat);
			} else if (Common.manager.gameManager.CurrentType == CombatType.Roguelite) {
				var data = Common.manager.SaveManager.LoadRogueliteData();
				if (!isLose) {
					// Applies the rewards of the first map point matching pointID and marks it
					// done. needCreateNewGrid follows whether that point was the last button.
					foreach (var p in data.objectSettings) {
						if (p.id == data.pointID) {
							data.needCreateNewGrid = p.isLastButton;
							p.isActive = true;
							p.isOpen = false;
							data.fuel += p.fuel;
							data.AddExp(p.exp);
							data.foesScore += p.score;
							Common.manager.SaveManager.LoadCurrentCombatData().resetCount += p.reroll;
							break;
						}
					}
				} else {
					// From the fourth restart on, owning Twelve grants its temporary effect and
					// one extra reset, unless that effect is already active.
					if(Common.manager.SaveManager.LoadRogueliteData().restartCount >= 4
						&& Common.manager.SaveManager.LoadRogueliteData().equipment.Contains(RogueliteEquipmentName.Twelve)
						&& !Common.manager.SaveManager.LoadRogueliteData().ContainsTempEffect(RogueliteEquipmentName.Twelve)) {
						Common.manager.SaveManager.LoadRogueliteData().tempEffects.Add(new RogueliteData.TempEffect(RogueliteEquipmentName.Twelve, 1, 1));
						Common.manager.SaveManager.LoadCurrentCombatData().resetCount += 1;
                    }
					data.fuel--;
                }
			}

			//Set caption
			var currentloc = I18n.GetLocale();
			// Takes the caption array of the current wave. With no entry for the locale, or no
			// array, the key falls back to default_win_text, default_lose_text or
			// default_tutorial_text.
			var currentWave = UnityEngine.Object.FindObjectOfType<EnemyFormationView>().waves.GetCurrentWaveData();
			var caption = isLose ? currentWave.localedLoseCaption : currentWave.localedWinCaption;
			Action updateLocale = () => { };
			var text = "";
			if (caption != null) {
				var localedText = Array.Find(caption, cap => cap.locale == currentloc);
				text = localedText != null
					? localedText.name
					: string.Format("default_{0}_text", winLoseText);
				// Repeats the lookup whenever I18n raises updatedLocale and rewrites the panel
				// text. Each button unsubscribes this handler.
				updateLocale = () => {
					localedText = Array.Find(caption, cap => cap.locale == currentloc);
					text = localedText != null
						? localedText.name
						: string.Format("default_{0}_text", winLoseText);
					Common.manager.horizontalModalPanelView.QuestionText.text = text;
				};
			}
			else
				text = string.Format("default_{0}_text", winLoseText);

			//OpenPanel
			Combat.Pause.RemoveAllListeners();
			var panelView = Common.manager.horizontalModalPanelView;
			// Restart appears only on a loss outside Roguelite, or when fuel is still at least 0
			// after the decrement. Losing at 1 fuel leaves 0 and offers Restart; losing at 0
			// leaves -1, and that entry then gets an empty label and a null action.
			panelView.StartModal(new ModalDialogProperties() {
				buttonsHeaderAndAction = new Dictionary<string, UnityAction>(){
					{ buttonHeader, () => {
						Common.mono.StartCoroutine(_WinAction(sceneName, sceneGroup, false));
						I18n.updatedLocale -= updateLocale;}},
					{ isLose && 
						(Common.manager.gameManager.CurrentType != CombatType.Roguelite 
						|| Common.manager.SaveManager.LoadRogueliteData().fuel >= 0) 
						? "Restart" : "", 
						isLose && 
						(Common.manager.gameManager.CurrentType != CombatType.Roguelite 
						|| Common.manager.SaveManager.LoadRogueliteData().fuel >= 0) 
						? () => {
							Common.mono.StartCoroutine(_WinAction(sceneName, sceneGroup, true));
							I18n.updatedLocale -= updateLocale;} : (UnityAction)null }
				},
				caption = panelCaption, 
				question = I18n.Instance.__(text)
			});
			I18n.updatedLocale += updateLocale;
		}

		void LoseAction() =>  StartCoroutine(_LoseAction());
		/// <summary>
		/// Unlike the win path, this does not restore the combat type before branching.
		/// ReturnCombatTypes runs later, when a non-restart button is pressed.
		/// </summary>
		IEnumerator _LoseAction(){
			MusicEndGame(true);
			yield return new WaitForSeconds(3.0f);
			if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat) {
				AddTutorialProgress();
				LoadMainMenu(true);
			} else if (GameManager.instance.CurrentType == CombatType.WarpNine) {
				LoadWarpMainMenu(true);
			} else if (Common.manager.gameManager.CurrentType == CombatType.Roguelite)
				LoadRoguelite(true);
			else
				LoadConstructor(true);
		}
		/// <summary>
		/// Time must run again first, because WaitForSeconds counts scaled time and would never
		/// finish at timeScale 0.
		/// </summary>
		IEnumerator _WinAction(string sceneName, SceneGroups sceneGroup, bool isRestart) {
			Time.timeScale = 1f;
			yield return new WaitForSeconds(1f);
			// A restart counts Roguelite restarts and saves, shows the load screen and reloads the
			// active scene by build index.
			if (isRestart) {
				if (Common.manager.gameManager.CurrentType == CombatType.Roguelite) {
					Common.manager.SaveManager.LoadRogueliteData().restartCount++;
					GlobalSaveAction.save(Screens.Combat);
				}
				Menu<LoadScreen>.Open();
				yield return new WaitForSeconds(1f);
				SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
			} else {
				ReturnCombatTypes();
				// Main menu and unmatched names load through the scene manager. Warp, WarpMainMenu
				// and Roguelite dispatch their own load signals; Warp first raises warpNineCount,
				// and Roguelite then ticks temporary effects.
				if (sceneName == "MainMenu") {
					Menu<LoadScreen>.Open();
					Common.manager.gameSceneManager.LoadSceneByName(sceneName, sceneGroup, true);
					if (Common.manager.gameManager.CurrentType == CombatType.Roguelite)
						Menu<TutorialScreen>.Open();
				} else if (sceneName == "Warp"){
					Common.manager.SaveManager.LoadCurrentCombatData().warpNineCount++;
					Common.LoadWarpBattleSignal.Dispatch(Common.manager.SaveManager.LoadCurrentCombatData().gameMode);
				} else if (sceneName == "WarpMainMenu") {
					Common.LoadMainMenuSceneSignal.Dispatch();
				} else if (sceneName == "Roguelite") {
					Common.LoadRogueliteSceneSignal.Dispatch();
					Common.manager.SaveManager.LoadRogueliteData().TickTempEffects();
				} else {
					Menu<LoadScreen>.Open();
					Common.manager.gameSceneManager.LoadSceneByName(sceneName, sceneGroup, true);
				}
			}
		}
		/// <summary>
		/// Holding LeftShift, W and N dispatches the win signal, and L instead of N the lose
		/// signal, on every frame the keys stay down.
		/// </summary>
		public void Update() {
			if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.N))
				Combat.WinSignal.Dispatch();
			if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.L))
				Combat.LoseSignal.Dispatch();
		}
	}
}
