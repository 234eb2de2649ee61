using UnityEngine;

/// <summary>
/// Sets the material once at start; needs a Renderer on this object.
/// </summary>
public class InstanceMaterial : MonoBehaviour
{
	public Material Material;
	
	// Use this for initialization
	void Start ()
	{		
		this.GetComponent<Renderer>().material = this.Material;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
