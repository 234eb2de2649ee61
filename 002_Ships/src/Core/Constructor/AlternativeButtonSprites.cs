/*
 * Holds scene references to a button's image and to a separate blocking image object.
 */
namespace Core.Constructor
{
    using UnityEngine;
    using UnityEngine.UI;

    public class AlternativeButtonSprites : MonoBehaviour
    {
        public Image sprite;

        public GameObject blockImage;
    }
}
