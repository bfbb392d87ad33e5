/*
 * Makes the GUITexture alpha oscillate around its starting value by up to rango, following the
 * sine of time times velocidad.
 */
using UnityEngine;

public class IluminacionPeriodicaGUITexture : MonoBehaviour {

	public float velocidad;
	public float rango; 
	private float intensidad_inicial;
	
	void Start () {
		intensidad_inicial = guiTexture.color.a;
	}
	
	void Update () {
		
		Color color_textura = guiTexture.color;
		color_textura.a = Mathf.Sin(Time.time * velocidad) * rango + intensidad_inicial;
		guiTexture.color = color_textura;	
		
	}
	
}
