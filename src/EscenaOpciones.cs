/*
 * Runs the options menu: Awake fills the title with localized text and gets the button sound, and
 * Update turns touches on two GUITexture buttons into scene loads. A touch that begins over an
 * active button only arms its flag. The matching scene loads once every finger is lifted, through
 * CargarEscena, which plays the click and waits for it to finish first.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class EscenaOpciones : MonoBehaviour
{
	private bool boton_control_settings_pulsado;

	public GUITexture boton_control_settings;

	private bool boton_reglajes_caja_cambios_pulsado;

	public GUITexture boton_reglajes_caja_cambios;

	public GUIText titulo;

	private bool cargando_escena;

	private AudioSource efecto_sonido_boton;

	private Vector2 input_position;

	public virtual void Awake()
	{
		AjustesGUI();
		efecto_sonido_boton = (AudioSource)GetComponent(typeof(AudioSource));
	}

	public virtual void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
			{
				input_position = Input.GetTouch(i).position;
				// The else-if means one touch arms at most one button, and a button whose
				// GameObject is inactive is ignored even when hit.
				if (boton_control_settings.HitTest(input_position) && boton_control_settings.gameObject.activeSelf)
				{
					boton_control_settings_pulsado = true;
				}
				else if (boton_reglajes_caja_cambios.HitTest(input_position) && boton_reglajes_caja_cambios.gameObject.activeSelf)
				{
					boton_reglajes_caja_cambios_pulsado = true;
				}
			}
		}
		// Release stage, reached only when no finger is down. If both flags are armed, control
		// settings wins this frame and the other fires on a later frame, where CargarEscena's
		// guard makes it do nothing.
		if (Input.touchCount == 0)
		{
			if (boton_control_settings_pulsado)
			{
				boton_control_settings_pulsado = false;
				base.StartCoroutine(CargarEscena("MENU_OPTIONS_CONTROL_SETTINGS"));
			}
			else if (boton_reglajes_caja_cambios_pulsado)
			{
				boton_reglajes_caja_cambios_pulsado = false;
				base.StartCoroutine(CargarEscena("ESCENA_REGLAJES_CAJA_CAMBIOS"));
			}
		}
	}

	public virtual void AjustesGUI()
	{
		titulo.text = TextoJuego.opciones;
	}

	public virtual IEnumerator CargarEscena(string escena)
	{
		// Set on the first call and never cleared, so later calls do nothing until the new scene
		// replaces this object.
		if (!cargando_escena)
		{
			cargando_escena = true;
			efecto_sonido_boton.PlayOneShot(efecto_sonido_boton.clip);
			// Waiting the clip length lets the click be heard before LoadLevel tears down this
			// scene.
			yield return new WaitForSeconds(efecto_sonido_boton.clip.length);
			Application.LoadLevel(escena);
		}
	}
}
