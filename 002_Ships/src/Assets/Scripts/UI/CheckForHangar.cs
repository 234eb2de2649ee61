/*
 * Check hides this object when the Constructor or Roguelite scene is loaded or the current combat
 * type is WarpNine, and shows it in every other case.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


namespace Assets.Scripts.UI
{
    class CheckForHangar : MonoBehaviour
    {
        public void Check()
        {
            if (SceneManager.GetSceneByName("Constructor").isLoaded || SceneManager.GetSceneByName("Roguelite").isLoaded || (Common.manager.gameManager.CurrentType == CombatType.WarpNine))
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
    }
}
