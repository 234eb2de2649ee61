/*
 * Drives an enemy's health bar and optional damage popups. Both bar images fill from 0.5 at zero
 * HP to 1 at full HP. HP changes are summed until the next physics step and shown once as a label.
 */
using UnityEngine;
using Ships;
using System.Collections;

public class HPBarEnemy : MonoBehaviour
{
    [SerializeField]
    UnityEngine.UI.Image leftLine;
    [SerializeField]
    UnityEngine.UI.Image rightLine;

    float maxHP;
    Color color;
    float spendedHPThisFrame = 0;

    public void SetUp(HealthPoint hp)
    {
        hp.setMaxHP += SetMaxHP;
        hp.setHP += SetHP;
        hp.GetComponent<Enemy>().setNewCrystal += SetNewColor;
        SetNewColor(hp.GetComponent<Enemy>().shipColor);
        // Max HP is set before HP, because SetHP divides by maxHP.
        SetMaxHP(hp.maxHeathPoints);
        SetHP(hp._healthPoints);
    }

    private void SetNewColor(EnemyColor obj)
    {
        color = ColorGiver.GetColor(obj);
    }

    void SetMaxHP(float hpCount)
    {
        maxHP = hpCount;
    }

    public void SetHP(float hpCount)
    {
        if (Common.manager.SaveManager.LoadSettings().isShowDamageUI)
        {
            // Recovers the previous HP from the fill: a fill of 0.75 with max 100 gives 50.
            float a = (leftLine.fillAmount * 2f - 1f) * maxHP;

            if (gameObject.activeInHierarchy)
            {
                StopCoroutine(DamageLable(color));
                StartCoroutine(DamageLable(color));
            }
            // New minus old, so a hit from 80 to 50 adds -30.
            spendedHPThisFrame += hpCount - a;
        }

        float currnetHP = (hpCount / maxHP + 1) / 2;
        leftLine.fillAmount = currnetHP;
        rightLine.fillAmount = currnetHP;
    }

    IEnumerator DamageLable(Color color)
    {
        yield return new WaitForFixedUpdate();
        // The first queued coroutine to resume posts the sum and zeroes it, so later ones find
        // zero and post nothing.
        if (spendedHPThisFrame != 0)
        {
            Combat.Manager._settings.hudManager.AddDamageLabel(this.transform.position + Vector3.down * 0.8f, (int)spendedHPThisFrame, 0.5f, color);
            spendedHPThisFrame = 0;
        }
    }
}
