using UnityEngine;
using UnityEngine.UI;

public class DeltaTimeCounter : MonoBehaviour
{
    private Text label;
    private float time;
    // Start is called before the first frame update
    void Start()
    {
        label = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by Time.timeScale, so the total stops while timeScale is zero.
        time = time + Time.deltaTime;
        label.text = time.ToString();
    }
}
