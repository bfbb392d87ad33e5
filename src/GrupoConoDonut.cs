using UnityEngine;

/// <summary>
/// A donut: a group of cones to take in one drift. GameLogic counts each group tagged
/// GrupoConoDonut as 12 beacons, and this adds them when all its cones are taken; if the drift ends
/// first, the cones are given back.
/// </summary>
public class GrupoConoDonut : MonoBehaviour {

	public BalizaDonut[] array_balizas_donut;
	
	private HUDDonut script_hud_donut;
	private EfectosCoche script_efectos_coche;
	
	private int balizas_conseguidas;
	private bool donut_completado;
	
	void Start () {
		script_hud_donut = (HUDDonut) FindObjectOfType(typeof(HUDDonut));
		script_efectos_coche = (EfectosCoche) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(EfectosCoche));
	}
	
	void Update () {
	
		if ( donut_completado == true ){
			return;
		}
		
		int conseguidas = 0;
		for ( int i = 0; i < array_balizas_donut.Length; i++ ){
			if ( array_balizas_donut[i].GetBalizaConseguida() == true ){
				conseguidas++;
			}
		}
		
		// The first cone shows the HUD, and each one taken moves it on to its texture.
		if ( conseguidas > balizas_conseguidas ){
			if ( balizas_conseguidas == 0 ){
				script_hud_donut.ActivarFondoHUD();
			}
			balizas_conseguidas = conseguidas;
			script_hud_donut.EstablecerTexturaHUD(balizas_conseguidas);
		}
		
		if ( balizas_conseguidas == array_balizas_donut.Length ){
			donut_completado = true;
			GameLogic.variable_contador_balizas_gymcana = GameLogic.variable_contador_balizas_gymcana + 12;
			script_hud_donut.DonutCompletado();
		}
		else if ( balizas_conseguidas > 0 && script_efectos_coche.GetDriftando() == false ){
			for ( int i = 0; i < array_balizas_donut.Length; i++ ){
				array_balizas_donut[i].SetBalizaConseguida(false);
			}
			balizas_conseguidas = 0;
			script_hud_donut.DesactivarFondoHUD();
		}
	}
}
