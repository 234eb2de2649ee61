/*
 * Act component holding two effect prefabs; requires EternalMediator.
 */
using UnityEngine;
namespace Acts
{
    [RequireComponent(typeof(EternalMediator))]
    public class Eternal : IAct
    {
        public GameObject ImmuneEffect;
        public GameObject buffEffect;
    }
}
