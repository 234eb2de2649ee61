/*
 * An empty popup view whose RequireComponent attaches a VNovelMediator.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.Events;

[RequireComponent(typeof(VNovelMediator))]
public class VNovelView : BasePopup
{
}
