/*
 * Gearbox settings screen where six sliders set the top speed of each gear. The slider limits come
 * from ReglajesCoche for the Formula 1 or rally car chosen by tipo_reglajes. Awake loads the
 * default speeds and limits, sizes the skin and layout to the screen, then overlays speeds saved
 * under "Marcha_1" to "Marcha_6". OnGUI draws the sliders on every GUI event and writes their
 * values straight back into array_velocidad_maxima_marchas. The save button stores that array and
 * leaves, while restore reloads the defaults into memory only.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class EscenaReglajesCajaCambios : MonoBehaviour
{
	public TipoReglajes tipo_reglajes;

	/// <summary>
	/// Top speed per gear in km/h, with index 0 for first gear up to 5 for sixth; at least six
	/// entries are needed.
	/// </summary>
	private float[] array_velocidad_maxima_marchas;

	/// <summary>
	/// Slider bounds in pairs: entries 2k and 2k+1 are the minimum and maximum for gear k+1, so
	/// twelve values cover six gears.
	/// </summary>
	private float[] array_reglajes;

	private float ancho_area;

	private float alto_area;

	private float pos_x_area;

	private float pos_y_area;

	public GUISkin mi_skin;

	private bool boton_guardar_configuracion_pulsado;

	public GUITexture boton_guardar_configuracion;

	public GUIText guitext_boton_guardar_configuracion;

	private bool boton_restaurar_reglajes_pulsado;

	public GUITexture boton_restaurar_reglajes;

	public GUIText titulo;

	private bool cargando_escena;

	private AudioSource efecto_sonido_boton;

	private Vector2 input_position;

	public virtual void Awake()
	{
		efecto_sonido_boton = (AudioSource)GetComponent(typeof(AudioSource));
		if (tipo_reglajes == TipoReglajes.Formula_1)
		{
			array_velocidad_maxima_marchas = (float[])new UnityScript.Lang.Array(ReglajesCoche.array_velocidad_maxima_marchas_formula_1).ToBuiltin(typeof(float));
			array_reglajes = (float[])new UnityScript.Lang.Array(ReglajesCoche.array_reglajes_formula_1).ToBuiltin(typeof(float));
		}
		else if (tipo_reglajes == TipoReglajes.Rally)
		{
			array_velocidad_maxima_marchas = (float[])new UnityScript.Lang.Array(ReglajesCoche.array_velocidad_maxima_marchas_rally).ToBuiltin(typeof(float));
			array_reglajes = (float[])new UnityScript.Lang.Array(ReglajesCoche.array_reglajes_rally).ToBuiltin(typeof(float));
		}
		EstablecerParametrosOnGUI();
		AjustarGUI();
		// Saved values replace the defaults, and a missing key keeps the default passed as
		// fallback. These reads must come after the arrays are filled above.
		array_velocidad_maxima_marchas[0] = PlayerPrefs.GetFloat("Marcha_1", array_velocidad_maxima_marchas[0]);
		array_velocidad_maxima_marchas[1] = PlayerPrefs.GetFloat("Marcha_2", array_velocidad_maxima_marchas[1]);
		array_velocidad_maxima_marchas[2] = PlayerPrefs.GetFloat("Marcha_3", array_velocidad_maxima_marchas[2]);
		array_velocidad_maxima_marchas[3] = PlayerPrefs.GetFloat("Marcha_4", array_velocidad_maxima_marchas[3]);
		array_velocidad_maxima_marchas[4] = PlayerPrefs.GetFloat("Marcha_5", array_velocidad_maxima_marchas[4]);
		array_velocidad_maxima_marchas[5] = PlayerPrefs.GetFloat("Marcha_6", array_velocidad_maxima_marchas[5]);
	}

	public virtual void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
			{
				input_position = Input.GetTouch(i).position;
				if (boton_guardar_configuracion.HitTest(input_position))
				{
					boton_guardar_configuracion_pulsado = true;
				}
				else if (boton_restaurar_reglajes.HitTest(input_position))
				{
					boton_restaurar_reglajes_pulsado = true;
				}
			}
		}
		if (Input.touchCount == 0)
		{
			if (boton_guardar_configuracion_pulsado)
			{
				boton_guardar_configuracion_pulsado = false;
				// Stores the current slider values, keyed by gear number; Awake reads them back on
				// the next visit.
				PlayerPrefs.SetFloat("Marcha_1", array_velocidad_maxima_marchas[0]);
				PlayerPrefs.SetFloat("Marcha_2", array_velocidad_maxima_marchas[1]);
				PlayerPrefs.SetFloat("Marcha_3", array_velocidad_maxima_marchas[2]);
				PlayerPrefs.SetFloat("Marcha_4", array_velocidad_maxima_marchas[3]);
				PlayerPrefs.SetFloat("Marcha_5", array_velocidad_maxima_marchas[4]);
				PlayerPrefs.SetFloat("Marcha_6", array_velocidad_maxima_marchas[5]);
				base.StartCoroutine(CargarEscena("ESCENA_INTERMEDIA_INTERSTICIAL"));
			}
			else if (boton_restaurar_reglajes_pulsado)
			{
				boton_restaurar_reglajes_pulsado = false;
				// Only the speeds are reset, not the limits. PlayerPrefs keep the old values until
				// save is pressed.
				if (tipo_reglajes == TipoReglajes.Formula_1)
				{
					array_velocidad_maxima_marchas = (float[])new UnityScript.Lang.Array(ReglajesCoche.array_velocidad_maxima_marchas_formula_1).ToBuiltin(typeof(float));
				}
				else if (tipo_reglajes == TipoReglajes.Rally)
				{
					array_velocidad_maxima_marchas = (float[])new UnityScript.Lang.Array(ReglajesCoche.array_velocidad_maxima_marchas_rally).ToBuiltin(typeof(float));
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		// The size and colour changes from EstablecerParametrosOnGUI apply because this same
		// GUISkin is assigned on every call.
		GUI.skin = mi_skin;
		// The area starts at 10% of the width and is 90% wide, so it ends at the right edge:
		// 0.1 + 0.9 = 1.0.
		GUILayout.BeginArea(new Rect(pos_x_area, pos_y_area, ancho_area, alto_area));
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.Label(RuntimeServices.op_Addition(TextoJuego.marcha, " 1"));
		// The slider returns the dragged value, which is written straight back so the next GUI
		// pass and the save both see it.
		array_velocidad_maxima_marchas[0] = GUILayout.HorizontalSlider(array_velocidad_maxima_marchas[0], array_reglajes[0], array_reglajes[1]);
		// FloorToInt trims the fraction for display only: 87.6 shows as "87 Km/h" while 87.6 is
		// kept and saved.
		GUILayout.Label(RuntimeServices.op_Addition(Mathf.FloorToInt(array_velocidad_maxima_marchas[0]).ToString(), " Km/h"));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(RuntimeServices.op_Addition(TextoJuego.marcha, " 2"));
		array_velocidad_maxima_marchas[1] = GUILayout.HorizontalSlider(array_velocidad_maxima_marchas[1], array_reglajes[2], array_reglajes[3]);
		GUILayout.Label(RuntimeServices.op_Addition(Mathf.FloorToInt(array_velocidad_maxima_marchas[1]).ToString(), " Km/h"));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(RuntimeServices.op_Addition(TextoJuego.marcha, " 3"));
		array_velocidad_maxima_marchas[2] = GUILayout.HorizontalSlider(array_velocidad_maxima_marchas[2], array_reglajes[4], array_reglajes[5]);
		GUILayout.Label(RuntimeServices.op_Addition(Mathf.FloorToInt(array_velocidad_maxima_marchas[2]).ToString(), " Km/h"));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(RuntimeServices.op_Addition(TextoJuego.marcha, " 4"));
		array_velocidad_maxima_marchas[3] = GUILayout.HorizontalSlider(array_velocidad_maxima_marchas[3], array_reglajes[6], array_reglajes[7]);
		GUILayout.Label(RuntimeServices.op_Addition(Mathf.FloorToInt(array_velocidad_maxima_marchas[3]).ToString(), " Km/h"));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(RuntimeServices.op_Addition(TextoJuego.marcha, " 5"));
		array_velocidad_maxima_marchas[4] = GUILayout.HorizontalSlider(array_velocidad_maxima_marchas[4], array_reglajes[8], array_reglajes[9]);
		GUILayout.Label(RuntimeServices.op_Addition(Mathf.FloorToInt(array_velocidad_maxima_marchas[4]).ToString(), " Km/h"));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(RuntimeServices.op_Addition(TextoJuego.marcha, " 6"));
		array_velocidad_maxima_marchas[5] = GUILayout.HorizontalSlider(array_velocidad_maxima_marchas[5], array_reglajes[10], array_reglajes[11]);
		GUILayout.Label(RuntimeServices.op_Addition(Mathf.FloorToInt(array_velocidad_maxima_marchas[5]).ToString(), " Km/h"));
		GUILayout.EndHorizontal();
		mi_skin.label.normal.textColor = Color.white;
		// Leaves a gap of 5% of the screen height below the last gear row.
		GUILayout.Space(Screen.height * 0.05f);
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Sizes come from Screen.width when Awake calls this. Dividing width by an int is integer
	/// division: at 1280 pixels the font is 1280 / 40 = 32, and the slider and thumb heights are
	/// 1280 / 30 = 42 rather than 42.67.
	/// </summary>
	public virtual void EstablecerParametrosOnGUI()
	{
		mi_skin.label.alignment = TextAnchor.MiddleCenter;
		mi_skin.label.normal.textColor = Color.white;
		mi_skin.label.fontSize = Screen.width / 40;
		mi_skin.label.fixedWidth = Screen.width * 0.15f;
		// At 1280 by 720 the area is 1152 wide and 640 tall, since its height is half the screen
		// width. It sits at x = 128, y = 180, and each slider is 576 wide.
		ancho_area = Screen.width * 0.9f;
		alto_area = Screen.width / 2;
		pos_x_area = Screen.width * 0.1f;
		pos_y_area = Screen.height * 0.25f;
		mi_skin.horizontalSlider.fixedWidth = ancho_area * 0.5f;
		mi_skin.horizontalSlider.fixedHeight = Screen.width / 30;
		mi_skin.horizontalSliderThumb.fixedHeight = Screen.width / 30;
		mi_skin.horizontalSliderThumb.fixedWidth = Screen.width / 30;
	}

	public virtual void AjustarGUI()
	{
		titulo.text = TextoJuego.reglajes_caja_cambios;
		guitext_boton_guardar_configuracion.text = TextoJuego.boton_guardar_configuracion;
	}

	/// <summary>
	/// Guarded load: the first call sets the flag, plays the click, waits its length, then loads.
	/// Later calls do nothing.
	/// </summary>
	public virtual IEnumerator CargarEscena(string escena)
	{
		if (!cargando_escena)
		{
			cargando_escena = true;
			efecto_sonido_boton.PlayOneShot(efecto_sonido_boton.clip);
			yield return new WaitForSeconds(efecto_sonido_boton.clip.length);
			Application.LoadLevel(escena);
		}
	}
}
