/*
 * Asset holding every enemy wave definition and the choice of the current wave. The normal choice
 * is a random index stored in the saved combat data, and SetWave can install a session-only
 * override that wins over it. Loading the Constructor scene clears that override, as does a new
 * random pick. The other methods read the chosen wave to build localised descriptions, info
 * objects and a shuffled list of enemies to spawn.
 */
using System;
using System.Collections.Generic;
using Mgl;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Ships
{
	[CreateAssetMenu]
	public class WaveSettings : ScriptableObject
	{
		public static readonly float[] waveModifiers = new float[] { 0f, .6f, .8f, 1f, 1.2f, 1.4f};

		/// <summary>
		/// The SetWave override takes priority; otherwise the index comes from the saved combat
		/// data, and setting it writes generatedWave there.
		/// </summary>
		public int currentGeneredIndex
		{
			get
			{
				return specialIndex ? specialGeneredIndex : Common.manager.SaveManager.LoadCurrentCombatData().generatedWave;
			}
			private set
			{
				Common.manager.SaveManager.LoadCurrentCombatData().generatedWave = value;
			}
		}
		[NonSerialized]
		private int specialGeneredIndex;
		private bool specialIndex;

		public GlobalWaveSettings[] waves;

		public void GenerateNewIndex()
		{
			currentGeneredIndex = UnityEngine.Random.Range(0, waves.Length);
			specialIndex = false;
		}

		/// <summary>
		/// The first log reads the old index, so the current index must already be valid for waves.
		/// </summary>
		public void GenerateNewIndex(bool onResetWave)
        {
			Debug.Log($"Old wave: Wave name: {waves[currentGeneredIndex].name}, Tier new wave {waves[currentGeneredIndex].tier}, boss {waves[currentGeneredIndex].boss.drone != null}");
			currentGeneredIndex = UnityEngine.Random.Range(0, waves.Length);
			specialIndex = false;
			if (onResetWave) Common.manager.SaveManager.LoadCurrentCombatData().resetCount--;
			Debug.Log($"Generate new wave: Wave name: {waves[currentGeneredIndex].name}, Tier new wave {waves[currentGeneredIndex].tier}, boss {waves[currentGeneredIndex].boss.drone != null}");
		}


		/// <summary>
		/// Picks at random among waves of the given tier whose boss presence matches isElite. At
		/// least one wave must match; with none, the indexList[rand] lookup throws.
		/// </summary>
		public void GenerateNewIndex(bool isElite, TierWave tier, bool onResetWave)
		{
			Debug.Log($"Old wave: Elite {isElite}, Tier {tier}, Wave name: {waves[currentGeneredIndex].name}, Tier new wave {waves[currentGeneredIndex].tier}, boss {waves[currentGeneredIndex].boss.drone != null}");
			var indexList = new List<int>();
			for (int i = 0; i < waves.Length; i++)
			{
				if (waves[i].tier == tier && isElite == (waves[i].boss.drone != null)) indexList.Add(i);
			}
			int rand = UnityEngine.Random.Range(0, indexList.Count);
			currentGeneredIndex = indexList[rand];
			specialIndex = false;
			if (onResetWave) Common.manager.SaveManager.LoadCurrentCombatData().resetCount--;
			Debug.Log($"Generate new wave: Elite {isElite}, Tier {tier}, Wave name: {waves[currentGeneredIndex].name}, Tier new wave {waves[currentGeneredIndex].tier}, boss {waves[currentGeneredIndex].boss.drone != null}");
		}

		/// <summary>
		/// Uses the current locale's name if one is listed, else the asset name. Each enemy adds
		/// "name, ", and the last two characters are then replaced by ".". With no enemies the last
		/// two characters of the formatted header are cut instead.
		/// </summary>
		public string GetCurrentWaveDescription()
		{
			GlobalWaveSettings wave = waves[currentGeneredIndex];
			var i = Mgl.I18n.Instance;
			var currentLocale = i.GetCurrenLocale();
			GlobalWaveSettings.LocaledName currentName = Array.Find(wave.localedNames, loc => loc.locale == currentLocale);
			string name = currentName != null ? currentName.name : wave.name;
			string result = i.__Format("{0}: Damage: {1}, Defence: {2}, Speed: {3}. Enemies: ", name, wave.attack, wave.defence, wave.speed);
			foreach (var e in wave.enemies)
			{
				result += Mgl.I18n.Instance.__(e.drone.name) + ", ";
			}
			return result.Substring(0, result.Length - 2) + ".";
		}

		/// <summary>
		/// Appends to waveInfoVO.enemies, so entries already in that list stay.
		/// </summary>
		public void GetCurrentWaveInfo(WaveInfoVO waveInfoVO)
		{
			GlobalWaveSettings wave = waves[currentGeneredIndex];
			var i = Mgl.I18n.Instance;
			var currentLocale = i.GetCurrenLocale();
			GlobalWaveSettings.LocaledName currentName = Array.Find(wave.localedNames, loc => loc.locale == currentLocale);
			waveInfoVO.waveName = currentName != null ? currentName.name : wave.name;
			waveInfoVO.attack = wave.attack;
			waveInfoVO.defence = wave.defence;
			waveInfoVO.speed = wave.speed;
			foreach (var e in wave.enemies)
			{
				waveInfoVO.enemies.Add(e.drone);
			}
			waveInfoVO.boss = wave.boss.drone;
		}

		public void GetWaveInfo(WaveInfoVO waveInfoVO, int index)
		{
			GlobalWaveSettings wave = waves[index];
			var i = Mgl.I18n.Instance;
			var currentLocale = i.GetCurrenLocale();
			GlobalWaveSettings.LocaledName currentName = Array.Find(wave.localedNames, loc => loc.locale == currentLocale);
			waveInfoVO.waveName = currentName != null ? currentName.name : wave.name;
			waveInfoVO.attack = wave.attack;
			waveInfoVO.defence = wave.defence;
			waveInfoVO.speed = wave.speed;
			foreach (var e in wave.enemies)
			{
				waveInfoVO.enemies.Add(e.drone);
			}
			waveInfoVO.boss = wave.boss.drone;
		}

		public GlobalWaveSettings GetCurrentWaveData()
		{
			return waves[currentGeneredIndex];
		}

		/// <summary>
		/// Splits the requested count across drones by spawnRate, rounding down, and tops up the
		/// shortfall with random drones. Example: rates 1 and 2 for 10 enemies give floor(3.33)=3
		/// and floor(6.67)=6; one random drone adds the tenth. A drone listed twice makes local.Add
		/// throw.
		/// </summary>
		public Enemy[] GetWave(int enemiesNeededForWaves)
		{

			Dictionary<Enemy, float> local = new Dictionary<Enemy, float>();
			float fullSpawnRate = 0;
			GlobalWaveSettings currentWaveData = waves[currentGeneredIndex];
			List<Enemy> result = new List<Enemy>();
			List<Enemy> enemies;

			foreach (DronesSettings enemy in currentWaveData.enemies)
			{
				fullSpawnRate += enemy.spawnRate;
			}

			int count = 0;
			enemies = new List<Enemy>();
			foreach (DronesSettings enemy in currentWaveData.enemies)
			{
				float spawnRate = Mathf.Floor(enemy.spawnRate / fullSpawnRate * enemiesNeededForWaves);
				local.Add(enemy.drone, spawnRate);
				count += (int)spawnRate;
				enemies.Add(enemy.drone);
			}

			// When enemiesNeededForWaves > 0, at least one enemy entry is required, since
			// enemies[0] on an empty list throws.
			for (; count != enemiesNeededForWaves; count++)
			{
				var e = enemies[UnityEngine.Random.Range(0, enemies.Count)];
				local[e]++;
			}

			// Shuffles by drawing random drones and decrementing their counts; a drone is dropped
			// once its count reaches zero. Drones whose share rounded to 0 are drawn, add nothing,
			// and are removed.
			while (local.Count != 0)
			{
				var e = enemies[UnityEngine.Random.Range(0, enemies.Count)];
				if (local[e] > 0f) result.Add(e);
				local[e]--;
				if (local[e] <= 0f)
				{
					local.Remove(e);
					enemies.Remove(e);
				}
			}

			return result.ToArray();
		}

		/// <summary>
		/// Component-wise maximum of every drone's BoxCollider2D size. Example: sizes (1,3) and
		/// (2,1) give (2,3). With no colliders the result is zero.
		/// </summary>
		public Vector2 GetMaxCollider()
		{
			Vector2 result = Vector2.zero;
			foreach (GlobalWaveSettings wave in waves)
			{
				foreach (DronesSettings drone in wave.enemies)
				{
					if (drone.drone != null &&
						drone.drone.GetComponent<BoxCollider2D>())
					{
						Vector2 size = drone.drone.GetComponent<BoxCollider2D>().size;
						if (size.x > result.x)
						{
							result.x = size.x;
						}
						if (size.y > result.y)
						{
							result.y = size.y;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Indices at or beyond waves.Length are logged and ignored.
		/// </summary>
		public void SetWave(int index)
		{
			if (index < waves.Length)
			{
				specialGeneredIndex = index;
				specialIndex = true;
			}
			else Debug.LogError("Try to set unexistance wave index");
		}

		public string[] GetWavesNames()
		{
			List<string> resultList = new List<string>();

			foreach (GlobalWaveSettings wave in waves)
			{
				resultList.Add(wave.name);
			}
			return resultList.ToArray();
		}

		private void UnsetSpecial(Scene scene, LoadSceneMode mode)
		{
			if (scene.name == "Constructor")
			{
				specialIndex = false;
			}
		}

		private void OnEnable()
		{
			SceneManager.sceneLoaded += UnsetSpecial;
		}

		private void OnDisable()
		{
			SceneManager.sceneLoaded -= UnsetSpecial;
		}

		[Serializable]
		public class GlobalWaveSettings
		{
			public string name;
			public int id;
			[Space]
			[Range(1, 5)]
			public int attack = 1;
			[Range(1, 5)]
			public int defence = 1;
			public int difficulty;
			[Range(0, 5)]
			public int speed = 1;
			public LocaledName[] localedNames = new LocaledName[2];
			public LocaledName[] localedWinCaption = new LocaledName[2];
			public LocaledName[] localedLoseCaption = new LocaledName[2];
			public TierWave tier;
			[Space]
			public BossSettings boss;
			[Range(0, 100)]
			public int chancePurpleShip;
			[Space]
			public DronesSettings[] enemies;

			[Serializable]
			public class LocaledName
            {
				public Mgl.I18n.Locales locale;
				public string name;
            }
		}

		[Serializable]
		public class DronesSettings
		{
			public Enemy drone;
			public float spawnRate = 1f;
		}

		[Serializable]
		public class BossSettings
		{
			public BossView drone;
			public bool isRear;
		}
	}
}
