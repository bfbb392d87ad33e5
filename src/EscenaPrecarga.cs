/*
 * Shows a how-to screen before a race. Start hides the loading label and fills the button and
 * title texts. Once the continue button is released, the button and tutorial image are swapped for
 * the loading label, and after one second the gameplay scene for the active challenge is loaded.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class EscenaPrecarga : MonoBehaviour
{
	public GUITexture boton_continuar;

	public GUIText texto_boton_continuar;

	private bool boton_continuar_pulsado;

	public GUIText titulo;

	public GUITexture gui_tutorial;

	public GUIText gui_loading;

	private AudioSource efecto_sonido_boton;

	private Vector2 input_position;

	public virtual void Awake()
	{
		efecto_sonido_boton = (AudioSource)GetComponent(typeof(AudioSource));
	}

	public virtual void Start()
	{
		gui_loading.enabled = false;
		texto_boton_continuar.text = TextoJuego.boton_continuar;
		titulo.text = "HOW TO DRIFT";
	}

	public virtual IEnumerator Continuar()
	{
		yield return new WaitForSeconds(1f);
		// The scene name is "ESCENA_JUGABLE_" followed by VariablesGlobales.desafio_activo, joined
		// by the Boo runtime's addition operator.
		Application.LoadLevel(RuntimeServices.op_Addition("ESCENA_JUGABLE_", VariablesGlobales.desafio_activo));
	}

	public virtual void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
			{
				input_position = Input.GetTouch(i).position;
				if (boton_continuar.HitTest(input_position) && boton_continuar.gameObject.activeSelf)
				{
					boton_continuar_pulsado = true;
				}
			}
		}
		if (Input.touchCount == 0 && boton_continuar_pulsado)
		{
			boton_continuar_pulsado = false;
			efecto_sonido_boton.PlayOneShot(efecto_sonido_boton.clip);
			// Deactivating the button also stops repeats: the hit test in Update requires
			// activeSelf, so no second Continuar can start.
			boton_continuar.gameObject.SetActive(false);
			texto_boton_continuar.gameObject.SetActive(false);
			gui_loading.enabled = true;
			gui_tutorial.enabled = false;
			base.StartCoroutine(Continuar());
		}
	}
}
