/*
 * On start, shows one of two prepared layouts, picked by the screen's aspect ratio.
 */
using UnityEngine;

namespace Novel
{
    public class ChooseNovelResolution : MonoBehaviour
    {
        public GameObject _16_9_chooseObject;
        public GameObject _4_3_chooseObject;

        public void Start()
        {
            float aspectRatio = (float)Screen.width / Screen.height;
            GameObject gameObject;
            // 1.59 sits just under 16:10 (1.6); 1920x1080 gives 1.78 and picks the 16:9 object,
            // 1024x768 gives 1.33 and picks 4:3.
            if (aspectRatio > 1.59f)
                gameObject = _16_9_chooseObject;

            else
                gameObject = _4_3_chooseObject;
            gameObject.SetActive(true);
        }
    }
}
