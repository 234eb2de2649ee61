/*
 * Floating health bar that follows one enemy, shows its HP in two fill images and spawns summed
 * damage numbers. SetUp binds the enemy and hooks SetNewValue to updateHPBar. It also hooks
 * Destroy to the enemy's destroy signal and starts a once-per-second check that tears the bar down
 * when the enemy is gone or inactive. Destroy undoes those subscriptions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ships {
	public class HPBar : PoolObject {
		public HealthPoint enemy;
		public System.Action<float, Color> updateHPBar;
		public Image background;
		public Image hpBarLeft;
		public Image hpBarRight;
		/// <summary>
		/// Shared by every bar and looked up on first use.
		/// </summary>
		static HUDManager _hudManager;
		HUDManager hudManager {
			get {
				if (!_hudManager)
					_hudManager = FindObjectOfType<HUDManager>();
				return _hudManager;
			}
		}
		float spendedHPThisFrame = 0;
		bool isNowRed;
		Vector3 oldPos;

		public void SetUp(HealthPoint enemy) {
			this.enemy = enemy;
			SetNewValue(enemy.maxHeathPoints, Color.clear);
			updateHPBar += SetNewValue;
			transform.SetAsFirstSibling();
			enemy.GetComponent<Enemy>().DestroySignal.AddListener(Destroy);
			if (gameObject.activeSelf)
				StartCoroutine(CheckEnemy());
		}

		IEnumerator CheckEnemy() {
			do {
				yield return new WaitForSeconds(1);
			} while (enemy && enemy.gameObject.activeSelf);
			Destroy();
		}

		public void WatchAndUnwatch() {
			background.gameObject.SetActive(hudManager.isShowingHPBar);
			hpBarLeft.gameObject.SetActive(hudManager.isShowingHPBar);
			hpBarRight.gameObject.SetActive(hudManager.isShowingHPBar);
		}

		/// <summary>
		/// Repositions only when the enemy has moved. An explicit hpBarPosition anchor wins;
		/// otherwise the bar sits 30 units above bosses and 10 above other enemies.
		/// </summary>
		private void Update() {
			if (enemy != null && oldPos != enemy.transform.position) {
				oldPos = enemy.transform.position;
                if (enemy.GetComponent<Enemy>().hpBarPosition == null) {
					if (enemy.GetComponent<BossView>())
						transform.position = enemy.transform.position + Vector3.up * 30;
					else
						transform.position = enemy.transform.position + Vector3.up * 10;
				} else
					transform.position = enemy.GetComponent<Enemy>().hpBarPosition.position;
			}
		}

		public override void Destroy() {
			base.Destroy();
			updateHPBar -= SetNewValue;
			if (enemy)
				enemy.GetComponent<Enemy>().DestroySignal.RemoveListener(Destroy);
			CombatPlayerHotKeyView.Signals["F"].RemoveListener(WatchAndUnwatch);
		}
		/// <summary>
		/// Maps HP onto a fill of 0.5 to 1 as (1 + value/max)/2, so with max 200 and value 100 the
		/// fill is 0.75. The previous HP is recovered from the old fill, and the change is added to
		/// spendedHPThisFrame: 100 after 150 adds -50.
		/// </summary>
		private void SetNewValue(float value, Color color) {
			if (isActiveAndEnabled) {
				float spendedHP = (2 * hpBarLeft.fillAmount - 1) * enemy.maxHeathPoints;
				StopCoroutine("DamageLable");
				StartCoroutine(DamageLable(color));
				spendedHPThisFrame += value - spendedHP;
			}
			float newValue = value / enemy.maxHeathPoints;
			newValue = (1 + newValue) / 2;
			hpBarLeft.fillAmount = newValue;
			hpBarRight.fillAmount = newValue;
		}

		/// <summary>
		/// Waits for a fixed update so that changes in the same step are summed. The first label
		/// coroutine to run shows the total and resets it, so later ones find zero and show
		/// nothing.
		/// </summary>
		IEnumerator DamageLable(Color color) {
			yield return new WaitForFixedUpdate();
			if (spendedHPThisFrame != 0) {
				hudManager.AddDamageLabel(transform.position + Vector3.down * .8f, (int)spendedHPThisFrame, 0.5f, color);
				spendedHPThisFrame = 0; 
			}
		}
	}
}
