/*
 * Holds the sound buttons that its required mediator wires to audio clicks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(MainSceneMediator))]
public class MainSceneView : BasePopup
{
    public List<Button> soundButton;
}
