/*
 * Moves the first two children horizontally to plus or minus the game manager's bottom-right x,
 * each keeping its side; a child at x 0 goes right.
 */
using UnityEngine;

public class BorderFit : MonoBehaviour {

	protected void Start () {
		SetBorders();
	}

	private void SetBorders () {
		
		Transform[] wall = new Transform[2];
		float distance = Common.manager.gameManager.bottomRight.x;

		for(int i=0; i < 2; ++i) {
			wall[i] = transform.GetChild(i);
		}

		foreach(Transform child in wall) {
			Vector3 temp = child.position;
			temp.x = Mathf.Sign(temp.x) * distance;
			child.position = temp;
		}
	}
}
