/*
 * Soul subtype holding private references to an effect, MartyrSettings and a HealthPoint, plus hit
 * delay and hit effect values.
 */
using static Combat;
using Ships;
using UnityEngine;
using RoleSystem;

namespace Souls
{
	public class Lamenter : Soul
    {
        private GameObject effect;
        private SoulsSettings.MartyrSettings _settings;
        private HealthPoint HP;
        private float hitDelay;
        private GameObject hitEffect;
        private float hitEffectDuration;
	}
}
