/*
 * Holds an act's settings and effect object, and requires its mediator component on the same
 * object.
 */
using static Acts.ActsSettings;
using UnityEngine;

namespace Acts
{
    [RequireComponent(typeof(EnemyNumberOneMediator))]
	public class EnemyNumberOne : IAct
	{
        public EnemyNumberOneSettings settings;
        public GameObject effect;
    }
}
