/*
 * Enemy subclass declaring no members; it behaves exactly as Enemy does.
 */
using UnityEngine;
using Ships;

public class ChariotView : Enemy
{
   
}
