/*
 * Draws an analog gauge in the top-right corner using immediate-mode GUI. The square background is
 * sized as porcentaje_size of the screen width. The needle is rotated about the square's centre by
 * an angle taken from the player's Motor rpm.
 */
using UnityEngine;

public class HUDAnalogico : MonoBehaviour {

	
	
	public Texture2D textura_fondo;
	public Texture2D textura_aguja;
	public float angulo;
	public float porcentaje_size;
	private string velocidad;
	private string marcha;
	
	private float velocidad_rigidbody;
	
	private Vector2 size_fondo;
	
	private Rect rect_fondo;
	private Rect rect_aguja;
	private Rect rect_velocidad;
	private Rect rect_marcha;
	
	private Vector2 pivot;
	
	private Motor script_motor;
	
	void Start () {
		
		script_motor = (Motor) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Motor));
		
		size_fondo = new Vector2(Screen.width*porcentaje_size, Screen.width*porcentaje_size);
		
		rect_fondo = new Rect(Screen.width - size_fondo.x, 0, size_fondo.x, size_fondo.y);	
		rect_aguja = new Rect(Screen.width - size_fondo.x, 0, size_fondo.x, size_fondo.y);	

		pivot = new Vector2(rect_aguja.xMin + rect_aguja.width*0.5f , rect_aguja.yMin + rect_aguja.height*0.5f);
	}
	
	void Update () {	
			
		// Each rpm unit turns the needle 0.03 degrees, so 3000 rpm gives 90 degrees.
		angulo = script_motor.GetRpm()*0.03f ;
		
	}
	
	void OnGUI(){
			
		GUI.DrawTexture(rect_fondo, textura_fondo);			
		Matrix4x4 matrizOriginal = GUI.matrix;			
		GUIUtility.RotateAroundPivot(angulo, pivot);		
		GUI.DrawTexture(rect_aguja, textura_aguja);	
		// Restoring the saved matrix keeps the needle's rotation from affecting any GUI drawn
		// afterwards.
		GUI.matrix = matrizOriginal;

	}
}
