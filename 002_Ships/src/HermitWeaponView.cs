/*
 * Extends the knave weapon view with a player ship transform; isAdditionalAction is false.
 */
using UnityEngine;
using Weapons;

public class HermitWeaponView: KnaveWeaponView
{
    public Transform playerShip;
    public override bool isAdditionalAction => false;
}
