/*
 * ScriptableObject asset, creatable from the asset menu, holding one RogueliteData.
 */
using UnityEngine;

[CreateAssetMenu]
public class RogueliteSO : ScriptableObject
{
    public RogueliteData data = new RogueliteData();
}
