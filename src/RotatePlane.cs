/*
 * Spins the object about its up axis at Speed degrees per second.
 */
using UnityEngine;

public class RotatePlane : MonoBehaviour {

	public int Speed =20;

	void Update () 
	{
		transform.Rotate(Vector3.up, Speed * Time.deltaTime);
		
	}
}
