/*
 * Genesis is an empty class with no members or behavior.
 */
using Ships;
using UnityEngine;

namespace Weapons
{
    public class Genesis
    {
    }
}
