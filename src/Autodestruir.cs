/*
 * Destroys its game object tiempo seconds after the component starts.
 */
using UnityEngine;

public class Autodestruir : MonoBehaviour {

	public float tiempo;
	
	void Start () {
		Destroy(gameObject, tiempo);
	}
	
}
