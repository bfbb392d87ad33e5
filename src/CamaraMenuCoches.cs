/*
 * Exposes a rotation speed and a Transform to the inspector.
 */
using UnityEngine;

public class CamaraMenuCoches : MonoBehaviour {

	public float velocidad_rotacion;
	public Transform eje_rotacion;
	
	void Update () {

	}
}
