using RoleSystem;
using UnityEngine;

namespace Acts
{
    public abstract class IAct : MonoBehaviour
    {
        public RoleSystem.RoleSystemInstance roleSystem;
        public Ship ship;
    }
}
