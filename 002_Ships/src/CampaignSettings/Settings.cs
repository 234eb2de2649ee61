/*
 * Serializable campaign setup record: a name, lists of gun, shield, tactic, spell and fighter
 * names, a list of integer wave values, and a required ShipData.
 */
using Settings;
using System;
using System.Collections.Generic;

namespace CampaignSettings
{
	[Serializable]
	public class Settings
	{
		public string name;
		public List<GunNames> guns = new List<GunNames>();
		public List<ShieldNames> shields = new List<ShieldNames>();
		public List<TacticNames> tactics = new List<TacticNames>();
		public List<SpellNames> spells = new List<SpellNames>();
		public List<FighterNames> fighters = new List<FighterNames>();
		public List<int> waves = new List<int>();

        public ShipData requireEquipments;
	}
}
