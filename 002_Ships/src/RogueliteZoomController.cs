/*
 * Camera control for the roguelite map that runs each frame unless a panel has set overUI.
 * Scrolling out zooms to maxOrtho, centres the camera on the horizontal span of the map content
 * and locks it there. Scrolling in returns to minOrtho, unlocks the camera and presses the reset
 * position button. While unlocked, holding the left mouse button drags the camera, and any step
 * that would leave x -10 to 25 or y -5 to 10 is dropped.
 */
using DG.Tweening;
using UnityEngine;

public class RogueliteZoomController : MonoBehaviour
{
	// Variables
	public float targetOrtho;
	public float zoomSpeed = 1f;
	public float smoothSpeed = 2f;
	public float minOrtho = 1f;
	public float maxOrtho = 20f;
	public float horizontalSpeed;
	public float verticalSpeed;
	public bool block;
	public bool overUI;

	private Vector3 maxPos = Vector3.zero;
	private Vector3 minPos = Vector3.zero;
	
	private void Update()
	{
		if(overUI)
			return;
		
		float scroll = Input.GetAxis("Mouse ScrollWheel");
		if (scroll > 0 && block)
        {
			Camera.main.orthographicSize = minOrtho;
			block = false;
			Roguelite.Manager.controller.resetPositionBtn.onClick.Invoke();
        }
		else if(scroll < 0 && !block)
        {
			Camera.main.orthographicSize = maxOrtho;
			foreach (var item in Roguelite.Manager.controller.content.GetComponentsInChildren<Transform>())
            {
				// maxPos and minPos are never reset, so they keep the widest x found across all
				// earlier zoom-outs.
				if (item.localPosition.x > maxPos.x)
					maxPos = item.localPosition;
				else if (item.localPosition.x < minPos.x)
					minPos = item.localPosition;
            }
			block = true;
        }
		if (block)
        {
			Camera.main.transform.DOMove(new Vector3((maxPos.x + minPos.x) * 0.5f, 0f, -10f), 0.1f).SetEase(Ease.Linear);
			return;
        }
		if (Input.GetKey(KeyCode.Mouse0))
		{
			float y = horizontalSpeed * Input.GetAxis("mouse y");
			float x = verticalSpeed * Input.GetAxis("mouse x");
			
			if ((Camera.main.transform.position + new Vector3 (x, y, 0)).y < -5f || (Camera.main.transform.position + new Vector3 (x, y, 0)).y > 10f || (Camera.main.transform.position + new Vector3 (x, y, 0)).x < -10f || (Camera.main.transform.position + new Vector3 (x, y, 0)).x > 25f)
				return;
			Camera.main.transform.DOMove(Camera.main.transform.position + new Vector3(x, y, 0f), 0.75f).SetEase(Ease.Linear);
		}
	}	
}
