/*
 * Abstract MonoBehaviour base giving each act role-system and ship references.
 */
using RoleSystem;
using UnityEngine;
using Ships;

namespace Acts
{
    public abstract class IAct : MonoBehaviour
    {
        public RoleSystem.RoleSystemInstance roleSystem;
        public Ship ship;
    }
}
