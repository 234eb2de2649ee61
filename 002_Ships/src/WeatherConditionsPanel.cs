using UnityEngine;

public class WeatherConditionsPanel : MonoBehaviour
{
    public GameObject panel;

    // Update is called once per frame
    void Update()
    {
        Input.GetKey(KeyCode.F5);
    }
}
