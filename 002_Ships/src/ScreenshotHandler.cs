/*
 * Captures a camera's render texture to disk. When takeScreenshotOnNextFrame is set, the
 * Screenshot coroutine waits for the end of the frame and reads the pixels into an RGB24 texture
 * sized to the camera's target texture. It encodes the image, writes it to a timestamped file in a
 * Screenshot folder under the data path, and opens a share page in the browser. Finally it
 * releases the target texture and points the camera back at the screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenshotHandler : MonoBehaviour
{
	static ScreenshotHandler instance;

	[SerializeField] private Camera myCamera;
	bool takeScreenshotOnNextFrame;

	RenderTexture renderTexture;

	private void Awake()
	{
		// The static instance is overwritten by each Awake, so the last ScreenshotHandler to wake
		// wins.
		instance = this;
	}

	IEnumerator Screenshot()
	{
		if (takeScreenshotOnNextFrame)
		{
			// ReadPixels copies from the active render target, so waiting for the end of the frame
			// lets rendering finish first.
			yield return new WaitForEndOfFrame();
			// Clearing the flag first makes each request produce one capture.
			takeScreenshotOnNextFrame = false;

			// The camera must already render into a target texture, or rt is null and reading its
			// size throws.
			RenderTexture rt = myCamera.targetTexture;

			Texture2D renderResult = new Texture2D(rt.width, rt.height, TextureFormat.RGB24, false);
			Rect rect = new Rect(0, 0, rt.width, rt.height);
			renderResult.ReadPixels(rect, 0, 0);

			byte[] byteArray = renderResult.EncodeToPNG();
			
			// The folder is created on first use, because WriteAllBytes fails when the directory
			// is missing.
			if (!System.IO.Directory.Exists(Application.dataPath + "/Screenshot"))
			{
				System.IO.Directory.CreateDirectory(Application.dataPath + "/Screenshot");
			}

			string path = Application.dataPath + "/Screenshot/" + "Screenshot " + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".jpg";

			System.IO.File.WriteAllBytes(path, byteArray);

			Application.OpenURL("http://vk.com/share.php?url=https://store.steampowered.com/app/708970/X_Zenvazo_The_Iron_Hand_of_Love/&title=X Zenvazo&description=");

			// ReleaseTemporary expects a texture obtained from RenderTexture.GetTemporary. Setting
			// targetTexture to null then sends the camera's output back to the screen.
			RenderTexture.ReleaseTemporary(rt);
			myCamera.targetTexture = null;
			Debug.Log("Save screenshot " + path);
		}
	}
}
