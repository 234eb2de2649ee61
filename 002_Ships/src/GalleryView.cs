/*
 * Gallery popup view that exposes its return button and requires a GalleryMediator.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GalleryMediator))]
public class GalleryView : BasePopup {
	public Button returnBtn;
}
