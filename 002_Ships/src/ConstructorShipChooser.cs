/*
 * Holds a UIShipConstructor reference and a sprite name set in the inspector.
 */
using UnityEngine;

public class ConstructorShipChooser : MonoBehaviour
{ 
    
        public UIShipConstructor ship;
        public string sprite;   
}
