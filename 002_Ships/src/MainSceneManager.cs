/*
 * Declares an empty behaviour with no fields or logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainSceneManager : MonoBehaviour
{
}
