/*
 * Runs a touch menu bar of four GUITexture buttons. Update hit-tests each touch that begins, dims
 * the first button hit to 0.3 alpha and flags it. Once no finger is touching, the flagged button's
 * action starts CargarEscena. CargarEscena plays the button sound, waits for the clip's length and
 * then loads the named scene. On MENU_PRINCIPAL the main-menu and back buttons are deactivated at
 * start.
 */
using UnityEngine;
using System.Collections;

public class BarraMenu : MonoBehaviour {

	
	private bool boton_logros_pulsado;
	private bool boton_options_pulsado;
	private bool boton_menu_principal_pulsado;
	private bool boton_atras_pulsado;
	
	
	public GUITexture boton_logros;
	public GUITexture boton_options;
	public GUITexture boton_menu_principal;
	public GUITexture boton_atras;
	
	private AudioSource efecto_sonido_boton;
	private Vector2 input_position;
	
	private bool cargando_escena;

	void Start () {
	
		efecto_sonido_boton = (AudioSource) GetComponent(typeof(AudioSource));
		
		DesactivarBotones();
	}
	
	void Update () {

		for (int i = 0; i < Input.touchCount; i++) {
		
		
			if(Input.GetTouch(i).phase == TouchPhase.Began){	
				input_position = Input.GetTouch(i).position;
					
					
					// Logros and options are tested whatever their active state, but the other two
					// only count while active, because DesactivarBotones hides them on the main
					// menu.
					if (boton_logros.HitTest( input_position )){
						Color color_logros = boton_logros.color;
						color_logros.a = 0.3f;
						boton_logros.color = color_logros;
						boton_logros_pulsado = true;
					}
					else if (boton_options.HitTest( input_position )){
						Color color_options = boton_options.color;
						color_options.a = 0.3f;
						boton_options.color = color_options;
						boton_options_pulsado = true;
					}
					else if (boton_menu_principal.HitTest( input_position ) && boton_menu_principal.gameObject.activeSelf){
						Color color_menu_principal = boton_menu_principal.color;
						color_menu_principal.a = 0.3f;
						boton_menu_principal.color = color_menu_principal;
						boton_menu_principal_pulsado = true;
					}
					else if (boton_atras.HitTest( input_position ) && boton_atras.gameObject.activeSelf){
						Color color_atras = boton_atras.color;
						color_atras.a = 0.3f;
						boton_atras.color = color_atras;
						boton_atras_pulsado = true;
					}
					
			}
			
				
		}
		
		
	
			// The pressed flags stay set, so this branch runs again on every frame with no
			// touches. Only the first call does anything, because cargando_escena in CargarEscena
			// blocks the rest.
			if( Input.touchCount == 0 ){
				if ( boton_logros_pulsado == true ){
					StartCoroutine( CargarEscena("ESCENA_LOGROS_Y_ESTADISTICAS") );
				}
				
				else if ( boton_options_pulsado == true ){
					StartCoroutine( CargarEscena("MENU_OPTIONS") );
				}
				
				else if ( boton_menu_principal_pulsado == true ){
					AccionesBotonMenuPrincipal();
				}
				
				else if ( boton_atras_pulsado == true ){
					AccionesBotonAtras();
				}
			
			}
	
	}
	
	public void DesactivarBotones(){
		
		if ( Application.loadedLevelName == "MENU_PRINCIPAL" ){
			boton_menu_principal.gameObject.SetActive(false);
			boton_atras.gameObject.SetActive(false);
		}
		
	}
	
	public void AccionesBotonMenuPrincipal(){

		StartCoroutine( CargarEscena("ESCENA_INTERMEDIA_INTERSTICIAL") );
	
	}
	
	public void AccionesBotonAtras(){

	
		if ( Application.loadedLevelName == "ESCENA_SELECCION_COCHE" || Application.loadedLevelName == "ESCENA_LOGROS_Y_ESTADISTICAS" || 
			Application.loadedLevelName == "ESCENA_REGLAJES_CAJA_CAMBIOS" || Application.loadedLevelName == "MENU_OPTIONS" || Application.loadedLevelName == "MENU_DESAFIOS" || 
			Application.loadedLevelName == "ESCENA_RESULTADO_PRUEBA_GYMCANA" ){
			StartCoroutine( CargarEscena("ESCENA_INTERMEDIA_INTERSTICIAL") );	
		}

		else if ( Application.loadedLevelName == "MENU_OPTIONS_CONTROL_SETTINGS" || Application.loadedLevelName == "ESCENA_REGLAJES_CAJA_CAMBIOS" ){
			StartCoroutine( CargarEscena("MENU_OPTIONS") );	
		}
	
	}
	
	
	
	
	public IEnumerator CargarEscena( string escena ){
		
		// cargando_escena is not reset on this object, so after the first request later calls
		// return at once.
		if ( cargando_escena == false ){
			
			cargando_escena = true;
			
			efecto_sonido_boton.PlayOneShot(efecto_sonido_boton.clip);
			
			yield return new WaitForSeconds(efecto_sonido_boton.clip.length);	
			
			Application.LoadLevel(escena);
		
		}
	
	}
	
	
	
}
