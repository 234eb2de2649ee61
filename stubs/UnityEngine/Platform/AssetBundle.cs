// Stand-in for UnityEngine.AssetBundle, AssetBundleCreateRequest and AssetBundleRequest. The stand-in
// reads no bundle format: LoadFromFileAsync logs Unity's error and its request (done at once) holds a
// null assetBundle. A bundle's loads answer from the named assets it holds.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		// Asset names are lower-case paths, as Unity lists them.
		readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			if (!File.Exists(path))
				Debug.LogError("Unable to open archive file: " + path);
			else
				Debug.LogError("Failed to read data for the AssetBundle '" + Path.GetFileName(path) + "'.");
			return new AssetBundleCreateRequest(null);
		}

		public string[] GetAllAssetNames() { return m_Assets.Keys.ToArray(); }

		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
		{
			Object asset;
			m_Assets.TryGetValue((name ?? "").ToLowerInvariant(), out asset);
			return new AssetBundleRequest(asset is T ? new[] { asset } : new Object[0]);
		}

		public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object
		{
			return new AssetBundleRequest(m_Assets.Values.Where(a => a is T).ToArray());
		}

		/// <summary>Releases the bundle; with unloadAllLoadedObjects, the assets loaded from it go too.</summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (Object asset in m_Assets.Values)
					DestroyImmediate(asset);
			m_Assets.Clear();
			DestroyImmediate(this);
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundleCreateRequest(AssetBundle bundle)
		{
			assetBundle = bundle;
			Complete();
		}

		public AssetBundle assetBundle { get; private set; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		readonly Object[] m_Assets;

		internal AssetBundleRequest(Object[] assets)
		{
			m_Assets = assets;
			Complete();
		}

		public Object asset { get { return m_Assets.Length > 0 ? m_Assets[0] : null; } }
		public Object[] allAssets { get { return (Object[])m_Assets.Clone(); } }
	}
}
