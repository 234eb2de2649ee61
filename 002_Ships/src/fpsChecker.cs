using UnityEngine;
using UnityEngine.UI;

public class fpsChecker : MonoBehaviour
{
    private Text text;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Seconds of the last frame, not a rate: 0.0167 means about 60 fps.
        text.text = "deltaTime: " + Time.deltaTime;
    }
}
