/*
 * Lets the player pick one of three control schemes and save it under the PlayerPrefs key
 * "Control". The choice is held in control_seleccionado, which Awake loads with "Botones_0" as the
 * default. Every change goes through EstablecerTextoInfo and MostrarSimboloBotonesActivos, so the
 * description and the active marker match the choice. A touch arms a button flag when it begins,
 * and the action runs once all fingers are up. Picking a scheme only changes memory; nothing is
 * written until the save button, which then returns to the options menu.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class EscenaOpcionesControlSetting : MonoBehaviour
{
	public GUITexture boton_control_botones_0;

	public GUITexture boton_control_botones_1;

	public GUITexture boton_control_volante_joystick;

	private bool boton_control_botones_0_pulsado;

	private bool boton_control_botones_1_pulsado;

	private bool boton_control_volante_joystick_pulsado;

	private bool boton_guardar_configuracion_pulsado;

	public GUIText guitext_boton_guardar_configuracion;

	public GUITexture boton_guardar_configuracion;

	public GUITexture simbolo_activo_buttons_0;

	public GUITexture simbolo_activo_buttons_1;

	public GUITexture simbolo_activo_joystick;

	public GUIText info_control;

	public GUIText titulo;

	private AudioSource efecto_sonido_boton;

	private Vector2 input_position;

	private bool cargando_escena;

	/// <summary>
	/// The buttons set this to "Botones_0", "Botones_1" or "Volante", the same strings both display
	/// methods compare against.
	/// </summary>
	private string control_seleccionado;

	public virtual void Awake()
	{
		control_seleccionado = PlayerPrefs.GetString("Control", "Botones_0");
		// Shows the raw stored key first; EstablecerTextoInfo below replaces it with readable text
		// when the key is one of the three known ones.
		info_control.text = control_seleccionado;
		AjustarGUI();
		MostrarSimboloBotonesActivos();
		EstablecerTextoInfo();
		efecto_sonido_boton = (AudioSource)GetComponent(typeof(AudioSource));
	}

	public virtual void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
			{
				input_position = Input.GetTouch(i).position;
				// The else-if chain means a touch over overlapping buttons arms only the first
				// match in this order.
				if (boton_control_botones_0.HitTest(input_position))
				{
					boton_control_botones_0_pulsado = true;
				}
				else if (boton_control_botones_1.HitTest(input_position))
				{
					boton_control_botones_1_pulsado = true;
				}
				else if (boton_control_volante_joystick.HitTest(input_position))
				{
					boton_control_volante_joystick_pulsado = true;
				}
				else if (boton_guardar_configuracion.HitTest(input_position))
				{
					boton_guardar_configuracion_pulsado = true;
				}
			}
		}
		// Release stage, one action per frame in the order below. If a scheme and save were both
		// armed, the scheme is applied first and the save runs on a later frame, so it stores the
		// new choice.
		if (Input.touchCount == 0)
		{
			if (boton_control_botones_0_pulsado)
			{
				// Scheme buttons play the click here because they stay in this scene; the save
				// path gets its click from CargarEscena.
				efecto_sonido_boton.PlayOneShot(efecto_sonido_boton.clip);
				boton_control_botones_0_pulsado = false;
				control_seleccionado = "Botones_0";
				EstablecerTextoInfo();
				MostrarSimboloBotonesActivos();
			}
			else if (boton_control_botones_1_pulsado)
			{
				efecto_sonido_boton.PlayOneShot(efecto_sonido_boton.clip);
				boton_control_botones_1_pulsado = false;
				control_seleccionado = "Botones_1";
				EstablecerTextoInfo();
				MostrarSimboloBotonesActivos();
			}
			else if (boton_control_volante_joystick_pulsado)
			{
				efecto_sonido_boton.PlayOneShot(efecto_sonido_boton.clip);
				boton_control_volante_joystick_pulsado = false;
				control_seleccionado = "Volante";
				EstablecerTextoInfo();
				MostrarSimboloBotonesActivos();
			}
			else if (boton_guardar_configuracion_pulsado)
			{
				boton_guardar_configuracion_pulsado = false;
				// Stored at once, before CargarEscena starts its wait for the click to finish.
				PlayerPrefs.SetString("Control", control_seleccionado);
				base.StartCoroutine(CargarEscena("MENU_OPTIONS"));
			}
		}
	}

	/// <summary>
	/// An unknown key leaves the label as it was, which after Awake is the raw stored key.
	/// </summary>
	public virtual void EstablecerTextoInfo()
	{
		if (control_seleccionado == "Botones_0")
		{
			info_control.text = "Buttons mode 1 - Accelerator Manual";
		}
		else if (control_seleccionado == "Botones_1")
		{
			info_control.text = "Buttons mode 2 - Accelerator Auto";
		}
		else if (control_seleccionado == "Volante")
		{
			info_control.text = "Steering Wheel";
		}
	}

	public virtual void AjustarGUI()
	{
		titulo.text = TextoJuego.ajustes_control;
		guitext_boton_guardar_configuracion.text = TextoJuego.boton_guardar_configuracion;
	}

	/// <summary>
	/// Exactly one marker is enabled for each known key; for example, "Volante" turns on only
	/// simbolo_activo_joystick. An unknown key keeps whatever the markers showed before.
	/// </summary>
	public virtual void MostrarSimboloBotonesActivos()
	{
		if (control_seleccionado == "Botones_0")
		{
			simbolo_activo_buttons_0.enabled = true;
			simbolo_activo_buttons_1.enabled = false;
			simbolo_activo_joystick.enabled = false;
		}
		else if (control_seleccionado == "Botones_1")
		{
			simbolo_activo_buttons_0.enabled = false;
			simbolo_activo_buttons_1.enabled = true;
			simbolo_activo_joystick.enabled = false;
		}
		else if (control_seleccionado == "Volante")
		{
			simbolo_activo_buttons_0.enabled = false;
			simbolo_activo_buttons_1.enabled = false;
			simbolo_activo_joystick.enabled = true;
		}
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
