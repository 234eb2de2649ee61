/*
 * Reflection helpers: read a field named "from" plus a tag, turn nonzero integer fields into role
 * system stat changers, and compare enemy colors.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Ships{
	public static class ShipUtilities{
		public static T GetAdditionalPointsInfo<T>(object additionalPointsInfo, string tag) 
			where T: class{
			// Returns null if the field holds another type. A missing field makes GetField return
			// null, so the call throws.
			return additionalPointsInfo.GetType().GetField("from" + tag).GetValue(additionalPointsInfo) as T;
		}

		public static void SetRoleSystemModifiers(FieldInfo[] fields, object additionalPointsInfo, RoleSystem.RoleSystemInstance roleSystem){
			foreach (var f in fields) {
				var value = (int)f.GetValue(additionalPointsInfo);
				if (value == 0)
					continue;
				// Stripping the prefix makes a field fromShipX add its changer to the stat named
				// X.
				var name = f.Name.Remove(0, 8); //fromShip
				roleSystem.ShipStats[name].AddChanger(new RoleSystem.StatChanger(value, false));
			}
		}
		/// <summary>
		/// Purple matches any color and hoar matches none, including itself; hoar overrides purple.
		/// </summary>
		public static bool isEnemyColorsEqual(this EnemyColor firstColor, EnemyColor secColor){
			return ((firstColor == secColor || firstColor == EnemyColor.purple || secColor == EnemyColor.purple) && 	//purple
					 (firstColor != EnemyColor.hoar && secColor != EnemyColor.hoar)); //hoar
		}
	}
}
