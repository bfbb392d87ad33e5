/*
 * Touch-driven pause and settings menu for a race scene. Update hit-tests each new touch against
 * the active buttons and only records a pending press; the press is acted on once no finger is on
 * the screen. Opening the menu freezes time, silences the listener, hides the HUD and controls,
 * and shows the menu buttons. OnGUI then draws two sliders that edit local copies of the car's
 * sensitivity and brake input. Those copies and the steering-help choice are written to the
 * player's ParametrosCoche only on Continue, while restoring defaults and the two sound toggles
 * act at once.
 */
using UnityEngine;

[System.Serializable]
public class MenuAjustes_Y_Pausa : MonoBehaviour
{


		/// <summary>
		/// Working copies, seeded in Start from ParametrosCoche and changed by the OnGUI sliders;
		/// they reach the car only when Continue is handled.
		/// </summary>
		private float ajuste_sensibilidad_controles;
		private float ajuste_input_frenos;
		/// <summary>
		/// Pending steering-help choice, mirrored by the gui_seleccion_ayuda_direccion mark and
		/// written back on Continue.
		/// </summary>
		private bool ayuda_direccion_activada;
		/// <summary>
		/// Read by OnGUI to decide whether the sliders are drawn; set on opening the menu, cleared
		/// on Continue and main menu.
		/// </summary>
		private bool mostrar_menu_ajustes;
		/// <summary>
		/// Pixel rectangle of the slider area, computed once from the screen size in
		/// EstablecerParametrosOnGUI.
		/// </summary>
		private float ancho_area,alto_area,pos_x_area,pos_y_area;

		public GUISkin mi_skin;

		/// <summary>
		/// One pending flag per button: set when a touch begins over that button, consumed in a
		/// later frame with no touches, so each action fires on release rather than on press.
		/// </summary>
		private bool boton_menu_ajustes_pulsado;
		private bool boton_main_menu_pulsado;
		private bool boton_continuar_pulsado;
		private bool boton_ayuda_direccion_pulsado;
		private bool boton_restaurar_pulsado;
		private bool boton_sonido_motor_pulsado;
		private bool boton_sonido_musica_pulsado;

		//Botones y menus de la pantalla
		public GUITexture boton_cambio_camara;
		public GUITexture boton_menu_ajustes;
		public GUITexture boton_main_menu;
		public GUITexture boton_continuar;
		public GUITexture boton_ayuda_direccion;
		public GUITexture boton_restaurar;
		public GUIText guitext_boton_main_menu;
		public GUIText guitext_boton_continuar;
		public GUITexture boton_sonido_motor;
		public GUITexture boton_sonido_musica;
		public GUITexture marcar_silenciar_sonido_motor;
		public GUITexture marcar_silenciar_sonido_musica;
		public GUITexture gui_seleccion_ayuda_direccion;
		public GameObject textos;
		public GUIText guitext_ayuda_direccion;
		public GUIText guitext_restaurar_configuracion;
		public GameObject hud_velocimetro;
		public GUITexture fondo_oscuro;
		public GameObject musica_escena;
		public GameObject controles;
		private GameObject[] array_sonidos_motor;
		private ControlSonidosMotor script_control_sonidos_motor;
		private ParametrosCoche script_parametros_coche;
		private Controles script_controles;

		private Vector2 input_position;
		private GameObject player;

		/// <summary>
		/// Skin sizes and label texts are prepared here so they are in place before Start and the
		/// first OnGUI.
		/// </summary>
		void Awake()
		{
				EstablecerParametrosOnGUI ();
				AjustarGUI ();
		}

		// Use this for initialization
		void Start ()
		{

				// The player car, found by tag, holds the settings and the engine sound control;
				// the menu's working values start from its current ones.
				player = GameObject.FindGameObjectWithTag ("Player");
				script_parametros_coche = player.GetComponent (typeof(ParametrosCoche)) as ParametrosCoche;
				script_control_sonidos_motor = player.GetComponent (typeof(ControlSonidosMotor)) as ControlSonidosMotor;
				ayuda_direccion_activada = script_parametros_coche.GetAyudaDireccion ();

				// Controles must be on this same GameObject; it is disabled while the menu is open
				// so driving input stops.
				script_controles = this.GetComponent (typeof(Controles)) as Controles;

				ajuste_sensibilidad_controles = script_parametros_coche.GetSensibilidadControles ();
				ajuste_input_frenos = script_parametros_coche.GetInputFrenos ();

		}

		// Update is called once per frame
		void Update ()
		{
				// Only touches in their Began phase are tested, so dragging a held finger onto a
				// button does not press it. The else-if chain gives the buttons a fixed priority,
				// marking only the first match, and the activeSelf checks keep hidden buttons from
				// responding.
				for(int i=0;i<Input.touchCount;i++)
						if (Input.GetTouch (i).phase == TouchPhase.Began)
						{
						
								input_position = Input.GetTouch (i).position;
								if (boton_menu_ajustes.HitTest (input_position) && boton_menu_ajustes.gameObject.activeSelf)
										boton_menu_ajustes_pulsado = true;
								else
										if (boton_continuar.HitTest (input_position) && boton_continuar.gameObject.activeSelf)
												boton_continuar_pulsado = true;
										else
												if (boton_main_menu.HitTest (input_position) && boton_main_menu.gameObject.activeSelf)
														boton_main_menu_pulsado = true;
												else
														if (boton_ayuda_direccion.HitTest (input_position) && boton_ayuda_direccion.gameObject.activeSelf)
								boton_ayuda_direccion_pulsado = true;
								else
								if (boton_restaurar.HitTest (input_position) && boton_restaurar.gameObject.activeSelf)
									boton_restaurar_pulsado = true;
								else
								if (boton_sonido_motor.HitTest (input_position) && boton_sonido_motor.gameObject.activeSelf)
									boton_sonido_motor_pulsado = true;
								else
								if (boton_sonido_musica.HitTest (input_position) && boton_sonido_musica.gameObject.activeSelf)
									boton_sonido_musica_pulsado = true;
						}

				// With every finger lifted, at most one pending action runs per frame: the chain
				// handles the first set flag in this order and leaves any others for following
				// frames.
				if (Input.touchCount == 0) {

						//SI SE PULSA EL BOTON DE MENU DE AJUSTES -> HACER APARECER TODOS LOS GUITEXTURE ASOCIADOS E INICIALIZAR LAS FUNCIONALIDADES DEL MENU DE AJUSTES
						if (boton_menu_ajustes_pulsado) {
								mostrar_menu_ajustes = true;
								boton_menu_ajustes_pulsado = false;
								// timeScale 0 stops physics and time-scaled updates, and listener
								// volume 0 mutes all audio; both Continue and main menu put them
								// back to 1.
								Time.timeScale = 0;
								AudioListener.volume = 0;

								boton_menu_ajustes.gameObject.SetActive (false);
								boton_continuar.gameObject.SetActive (true);
								boton_main_menu.gameObject.SetActive (true);
								boton_cambio_camara.gameObject.SetActive (false);
								boton_ayuda_direccion.gameObject.SetActive (true);
								boton_restaurar.gameObject.SetActive (true);
								guitext_boton_main_menu.gameObject.SetActive (true);
								guitext_boton_continuar.gameObject.SetActive (true);
								textos.SetActive (true);
								boton_sonido_motor.gameObject.SetActive (true);
								boton_sonido_musica.gameObject.SetActive (true);
										
								// A mark is shown when that sound is off: music counts as off when
								// its GameObject is inactive, engine sound follows
								// EstadoSonidoMotor.
								if (musica_escena.gameObject.activeSelf)
										marcar_silenciar_sonido_musica.gameObject.SetActive (false);
								else
										marcar_silenciar_sonido_musica.gameObject.SetActive (true);
										
								if (script_control_sonidos_motor.EstadoSonidoMotor ())
										marcar_silenciar_sonido_motor.gameObject.SetActive (false);
								else
										marcar_silenciar_sonido_motor.gameObject.SetActive (true);
										
								// Hides the speedometer and on-screen controls and disables the
								// Controles script, leaving only the menu on screen.
								hud_velocimetro.SetActive (false);
								controles.SetActive (false);
								script_controles.enabled = false;
								fondo_oscuro.gameObject.SetActive (true);

								// The mark starts in step with the pending steering-help value so
								// the player sees the current choice.
								if (!ayuda_direccion_activada)
										gui_seleccion_ayuda_direccion.gameObject.SetActive (false);
								else
										gui_seleccion_ayuda_direccion.gameObject.SetActive (true);

						}  
						else
                                //SI SE PULSA BOTON CONTINUAR-> QUITAR GUITEXTURE DEL MENU DE AJUSTES E INICIALIZAR LAS FUNCIONES QUE DEFINIAN LOS NUEVOS PARAMETROS DE CONTROL
								if (boton_continuar_pulsado) {
										mostrar_menu_ajustes = false;		
										boton_continuar_pulsado = false;
										Time.timeScale = 1;
										AudioListener.volume = 1;
										boton_main_menu.gameObject.SetActive (false);
										boton_continuar.gameObject.SetActive (false);
										boton_menu_ajustes.gameObject.SetActive (true);
										boton_cambio_camara.gameObject.SetActive (true);
										boton_ayuda_direccion.gameObject.SetActive (false);
										boton_restaurar.gameObject.SetActive (false);
										guitext_boton_main_menu.gameObject.SetActive (false);
										guitext_boton_continuar.gameObject.SetActive (false);
										textos.SetActive (false);
										boton_sonido_motor.gameObject.SetActive (false);
										boton_sonido_musica.gameObject.SetActive (false);
										marcar_silenciar_sonido_musica.gameObject.SetActive (false);
										marcar_silenciar_sonido_motor.gameObject.SetActive (false);
										hud_velocimetro.SetActive (true);
										controles.SetActive (true);
										script_controles.enabled = true;
										fondo_oscuro.gameObject.SetActive (false);
										// The only place the slider and steering-help values are
										// copied into ParametrosCoche; leaving through the main
										// menu does not write them back.
										script_parametros_coche.SetSensibilidadControles (ajuste_sensibilidad_controles);
										script_parametros_coche.SetInputFrenos (ajuste_input_frenos);
										script_parametros_coche.SetAyudaDireccion (ayuda_direccion_activada);
										gui_seleccion_ayuda_direccion.gameObject.SetActive (false);
								} else
											
                                //SI SE PULSA EL BOTON DE VOLVER A MENU PRINCIPAL -> SALIR DE LA ESCENA
								if (boton_main_menu_pulsado) {
										mostrar_menu_ajustes = false;		
										boton_main_menu_pulsado = false;
										// timeScale and listener volume are static and persist
										// across scene loads, so they are reset before the new
										// scene starts.
										Time.timeScale = 1;
										AudioListener.volume = 1;
										VariablesGlobales.reproducir_musica = true;
										Application.LoadLevel ("ESCENA_INTERMEDIA_INTERSTICIAL");
								} else

                                //SI SE PULSA EL BOTON DE ACTIVAR/DESACTIVAR AYUDA A LA DIRECCION -> ESTABLECER TEXTURE SEGUN CORRESPONDA Y BOOLEANO DE PARAMETROS DEL COCHE
								if (boton_ayuda_direccion_pulsado) {
										boton_ayuda_direccion_pulsado = false;
										// Flips only the pending value and its mark; the car picks
										// it up on Continue.
										if (ayuda_direccion_activada) {
												ayuda_direccion_activada = false;
												gui_seleccion_ayuda_direccion.gameObject.SetActive (false);
										} else {
												ayuda_direccion_activada = true;
												gui_seleccion_ayuda_direccion.gameObject.SetActive (true);
										}
								} else

                                //SI SE PULSA EL BOTON RESTAURAR PARAMETROS INICIALES -> PONER TODOS LOS PARAMETROS DEL MENU AL VALOR ORIGINAL
								if (boton_restaurar_pulsado) {
										boton_restaurar_pulsado = false;
										// Resets ParametrosCoche itself, then reloads the working
										// copies from it so the sliders and mark show the defaults
										// at once; unlike the slider edits, this takes effect on
										// the car before Continue.
										script_parametros_coche.RestaurarParametrosIniciales ();
										ajuste_sensibilidad_controles = script_parametros_coche.GetSensibilidadControles ();
										ajuste_input_frenos = script_parametros_coche.GetInputFrenos ();
										ayuda_direccion_activada = script_parametros_coche.GetAyudaDireccion ();
										gui_seleccion_ayuda_direccion.gameObject.SetActive (ayuda_direccion_activada);
								} else
											
                                //SI SE ACTIVA EL CONTROL DE SONIDO DEL MOTOR, DEPENDIENDO DEL ESTADO ACTUAL, DESACTIVAR O ACTIVAR SONIDOS
								if (boton_sonido_motor_pulsado) {
										boton_sonido_motor_pulsado = false;
										// Acts on the car's engine sound immediately; the mark is
										// shown while the engine sound is off.
										if (script_control_sonidos_motor.EstadoSonidoMotor ()) {
												script_control_sonidos_motor.DesactivarSonidoMotor ();
												marcar_silenciar_sonido_motor.gameObject.SetActive (true);
										} else {
												script_control_sonidos_motor.ActivarSonidoMotor ();
												marcar_silenciar_sonido_motor.gameObject.SetActive (false);
										}
								} else
                                //SI SE ACTIVA CONTROL DE MUSICA, DEPENDIENDO DEL ESTADO, DESACTIVAR O ACTIVAR SONIDO
								if (boton_sonido_musica_pulsado) {
										boton_sonido_musica_pulsado = false;
										// Music off is represented by its GameObject being
										// inactive, the same state read when the menu opens.
										// Because the listener volume stays 0 while the menu is
										// open, the change is heard only after Continue.
										if (musica_escena.gameObject.activeSelf) {
												musica_escena.gameObject.SetActive (false);
												marcar_silenciar_sonido_musica.gameObject.SetActive (true);
										} else {
												musica_escena.gameObject.SetActive (true);
												musica_escena.audio.Play ();
												marcar_silenciar_sonido_musica.gameObject.SetActive (false);
										}
								}

				}
		}

		void OnGUI ()
		{	
				GUI.skin = mi_skin;
				
				// The label font size is set again each frame before drawing, and nothing is drawn
				// while the menu is closed.
				if (mostrar_menu_ajustes) {
						mi_skin.label.fontSize = Screen.width / 40;
						//Definicion del modo Área GUILayout. Todos los botones y sliders quedan afectados por dicha área. 
						GUILayout.BeginArea (new Rect (pos_x_area, pos_y_area, ancho_area, alto_area));
						GUILayout.BeginVertical ();
						// The slider range is fetched from ParametrosCoche's min and max on every
						// draw, and the returned value replaces the working copy, so dragging
						// edits it directly.
						ajuste_sensibilidad_controles = GUILayout.HorizontalSlider (ajuste_sensibilidad_controles, script_parametros_coche.GetMinSensibilidadControles (), script_parametros_coche.GetMaxSensibilidadControles ());
						mi_skin.label.normal.textColor = Color.white;
						GUILayout.Label ("-   ADJUST CONTROL SENSITIVITY   +");
						GUILayout.Space (Screen.height * 0.05f);
						ajuste_input_frenos = GUILayout.HorizontalSlider (ajuste_input_frenos, script_parametros_coche.GetMinInputFrenos (), script_parametros_coche.GetMaxInputFrenos ());
						GUILayout.Label ("-   ADJUST BRAKES  +");
						GUILayout.EndVertical ();
						GUILayout.EndArea (); //Indicar el final del área GUILayout
				}
		}
		

		/// <summary>
		/// Sizes derive from Screen.width so the layout scales with resolution. At 1280 pixels
		/// wide: font 1280/40 = 32, area 853 wide and 640 high, placed 64 pixels from the left,
		/// slider and thumb 1280/30 = 42 pixels high (integer division).
		/// </summary>
		public void EstablecerParametrosOnGUI ()
		{
				//Definición de los parámetros Gui Skin en función del tamaño de la pantalla --para poder escalar la pantalla en otros dipositivos que no tienen la misma resolución
				mi_skin.label.alignment = TextAnchor.MiddleCenter;
				// A zero fixed width leaves the label free to take the width of the layout area.
				mi_skin.label.fixedWidth = 0;
				mi_skin.label.normal.textColor = Color.white;
				mi_skin.label.fontSize = Screen.width / 40;
				//Area para los sliders
				ancho_area = Screen.width / 1.5f;
				// The height is also taken from the width, so on tall screens the area can reach
				// past the bottom.
				alto_area = Screen.width / 2;
				pos_x_area = Screen.width * 0.05f;
				pos_y_area = Screen.height * 0.10f;
			
				// Zero width lets each slider stretch across the area, while height is fixed to
				// the thumb size.
				mi_skin.horizontalSlider.fixedWidth = 0;
				mi_skin.horizontalSlider.fixedHeight = Screen.width / 30;
				mi_skin.horizontalSliderThumb.fixedHeight = Screen.width / 30;
				mi_skin.horizontalSliderThumb.fixedWidth = Screen.width / 30;

		}

		/// <summary>
		/// Button and label captions come from the static strings in TextoJuego.
		/// </summary>
		void AjustarGUI ()
		{
				guitext_ayuda_direccion.text = TextoJuego.ayuda_direccion;
				guitext_restaurar_configuracion.text = TextoJuego.restaurar_configuracion;
				guitext_boton_main_menu.text = TextoJuego.boton_menu_principal;
				guitext_boton_continuar.text = TextoJuego.boton_continuar;		
		}




}
