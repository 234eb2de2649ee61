/*
 * Applies a random 0 to 359 degree turn about the configured axis on Start and on each later
 * re-enable.
 */
using UnityEngine;

public class RandomRotateOnStart : MonoBehaviour
{
	public Vector3 NormalizedRotateVector = new Vector3(0, 1, 0);

	private bool isInitialized = false;
	private Transform t;
	
	// Use this for initialization
	void Start ()
	{
		t = transform;
		t.Rotate(NormalizedRotateVector * Random.Range(0, 360));
		isInitialized = true;
	}

	void OnEnable()
	{
		// OnEnable runs before the first Start, so the flag prevents a double turn and use of the
		// unset t.
		if (isInitialized)
			t.Rotate(NormalizedRotateVector * Random.Range(0, 360));
	}
}
