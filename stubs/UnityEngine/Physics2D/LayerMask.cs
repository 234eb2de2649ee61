// Stand-in for UnityEngine.LayerMask: a bit per layer, over a fixed layer table holding Unity's built-in
// layers and the layer names the game's scripts use.
namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] s_Names = new string[32];

		static LayerMask()
		{
			s_Names[0] = "Default";
			s_Names[1] = "TransparentFX";
			s_Names[2] = "Ignore Raycast";
			s_Names[4] = "Water";
			s_Names[5] = "UI";
			string[] gameLayers = { "Enemy", "Player", "PlayerProjectile", "BouncePlayerProjectile", "CameraBorder", "DustCloud" };
			for (int i = 0; i < gameLayers.Length; i++)
				s_Names[8 + i] = gameLayers[i];
		}

		[SerializeField] int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

		/// <summary>"" for a layer with no name.</summary>
		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < 32 ? s_Names[layer] ?? "" : "";
		}

		/// <summary>-1 for a name that is not in the table.</summary>
		public static int NameToLayer(string layerName)
		{
			return string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(s_Names, layerName);
		}

		/// <summary>The mask of the named layers; unknown names add nothing.</summary>
		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string layerName in layerNames)
			{
				int layer = NameToLayer(layerName);
				if (layer >= 0)
					mask |= 1 << layer;
			}
			return mask;
		}
	}
}
