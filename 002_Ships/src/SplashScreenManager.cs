/*
 * A component that only exposes a GameSceneManager reference for the inspector.
 */
using UnityEngine;

public class SplashScreenManager : MonoBehaviour
{
    public GameSceneManager gameSceneManager;
}
