// Stand-in for VinomaEngine.VinomaGameGlobal: the scene object that holds the novel's game asset, found
// through Instance.
using UnityEngine;

namespace VinomaEngine
{
	public class VinomaGameGlobal : MonoBehaviour
	{
		static VinomaGameGlobal s_Instance;

		public VinomaGameAsset asset;

		public static VinomaGameGlobal Instance
		{
			get
			{
				if (!s_Instance)
					s_Instance = FindObjectOfType<VinomaGameGlobal>();
				return s_Instance;
			}
		}

		void Awake()
		{
			s_Instance = this;
		}

		void OnDestroy()
		{
			if (ReferenceEquals(s_Instance, this))
				s_Instance = null;
		}
	}
}
