/*
 * Asset, creatable from the editor menu, holding a list of campaign settings.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class CampaignSetting : ScriptableObject
{
    public List<CampaignSettings.Settings> settings = new List<CampaignSettings.Settings>();
}
