/*
 * A component whose Play method has an empty body, so calling it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ButtonAudio : MonoBehaviour
{
	public void Play()
	{
	}
}
