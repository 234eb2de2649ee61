/*
 * Base component; subclasses override Activate, which does nothing here.
 */
using UnityEngine;

public class WeatherCondition : MonoBehaviour
{
    public virtual void Activate()
    {
        
    }
}
