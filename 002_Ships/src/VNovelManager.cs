/*
 * Holds inspector references to a GameSceneManager and an SFXManager and has no behaviour of its
 * own.
 */
using System.Security.Permissions;
using DG.Tweening;
using I2.Loc;
using Mgl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class VNovelManager : MonoBehaviour
{
    public GameSceneManager gameSceneManager;
    public SFXManager sfxManager;
}
