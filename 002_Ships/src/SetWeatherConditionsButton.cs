/*
 * On click, shows its weather condition on the label, stores it in the current combat data, then
 * asks for a Constructor-screen save.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetWeatherConditionsButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        btn.onClick.AddListener(SetWeatherCondition);
    }

    private void SetWeatherCondition()
    {
        // name is this component's WeatherConditions field, which hides the object's name.
        text.text = name.ToString();
        var data = Common.manager.SaveManager.LoadCurrentCombatData();
        data.weatherConditions = name;
        // GlobalSaveAction.save needs a subscriber, or this call throws.
        GlobalSaveAction.save(Screens.Constructor);
    }

    public Button btn;
    public Text text;
    public WeatherConditions name;
}
