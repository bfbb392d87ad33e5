/*
 * Splash screen: Awake sets the game language before filling the subtitle from it, and Start waits
 * three seconds, then loads the main menu.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EscenaPresentacion : MonoBehaviour
{
	public GUIText subtitulo;

	public virtual void Awake()
	{
		TextoJuego.EstablecerIdioma();
		AjustarGUI();
	}

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(3f);
		Application.LoadLevel("MENU_PRINCIPAL");
	}

	public virtual void AjustarGUI()
	{
		subtitulo.text = TextoJuego.presenta;
	}
}
