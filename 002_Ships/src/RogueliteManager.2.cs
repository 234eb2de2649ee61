/*
 * Holds the roguelite screen's scene references, which are read through Roguelite.Manager, plus
 * the blockPoints flag that the pointer-over UI handler sets.
 */
using Mgl;
using UnityEngine;

public class RogueliteManager : MonoBehaviour
{
    public RogueliteControllerView controller;
    public RogueliteWaveInfoPanelView waveInfoPanelView;
    public RogueliteEventPanelView rogueliteEventPanelView;
    public RogueliteEventSettings rogueliteEventSettings;
    public PopupDescriptionView popupDescriptionView;
    public RogueliteZoomController zoomController;
    public bool blockPoints;
}
