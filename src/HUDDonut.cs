/*
 * Shows or hides the donut HUD background and text together, and swaps the background texture by
 * array index. DesactivarFondoHUD also resets the text to Donut and the texture to index 0.
 */
using UnityEngine;

public class HUDDonut : MonoBehaviour {

	public Texture2D[] texturas_fondo_hud;
	public GUITexture fondo_hud;
	public GUIText hud_info_donut;
	

	public void DonutCompletado(){
	
		hud_info_donut.text = TextoJuego.completado + "\nx12 " + TextoJuego.balizas;
	
	}
	
	public void EstablecerTexturaHUD( int n){
		fondo_hud.texture = texturas_fondo_hud[n];
	}
	
	public void ActivarFondoHUD(){	
		fondo_hud.gameObject.SetActive(true);
		hud_info_donut.gameObject.SetActive(true);
	}
	
	public void DesactivarFondoHUD(){	
		fondo_hud.gameObject.SetActive(false);
		hud_info_donut.gameObject.SetActive(false);
		hud_info_donut.text = "Donut";
		EstablecerTexturaHUD(0);
	}
	
}
