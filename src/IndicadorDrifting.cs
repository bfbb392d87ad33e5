/*
 * Shows a drift indicator while the player drifts and a mini-tutorial otherwise, and counts each
 * drift as it ends. When the count reaches five, the whole indicator system object is deactivated.
 */
using UnityEngine;

public class IndicadorDrifting : MonoBehaviour {


	private EfectosCoche script_efectos_coche;

	public GameObject hud_indicador_drifting;
	public GameObject hud_minitutorial_drifting;
	
	public GameObject sistema_indicador_drifting;
	

	void Start () {
		
		hud_minitutorial_drifting.SetActive(true);
		hud_indicador_drifting.SetActive(true);
		
		script_efectos_coche = (EfectosCoche) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(EfectosCoche));
	}
	
	
	private int contador_aparicion_mensaje;
	private bool drifting_efectuado;
	
	void Update () {
	
		if ( script_efectos_coche.GetDriftando() == true ){	
			hud_minitutorial_drifting.SetActive(false);
			hud_indicador_drifting.SetActive(true);			
			drifting_efectuado = true;
		}
		else{
		
			hud_minitutorial_drifting.SetActive(true);

			hud_indicador_drifting.SetActive(false);
			
			// drifting_efectuado makes each drift count once when it ends, instead of on every
			// non-drifting frame.
			if ( drifting_efectuado == true ){

				drifting_efectuado = false;

				contador_aparicion_mensaje++;

			}
		
		}
		
		// The check is for exactly five finished drifts.
		if ( contador_aparicion_mensaje == 5 ){

			sistema_indicador_drifting.SetActive(false);

		}
		

	}
}
