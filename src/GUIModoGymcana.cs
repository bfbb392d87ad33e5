/*
 * Shows the gymkhana score as beacons collected over the scene's total. The static counter is read
 * every frame, while the total is taken once at start from GameLogic on this object.
 */
using UnityEngine;

public class GUIModoGymcana : MonoBehaviour {

	public GUIText guitext_puntuacion_gymcana;
	private GameLogic script_gamelogic;
	
	private int numero_balizas_escena;
	
	void Start () {		

		script_gamelogic = (GameLogic) GetComponent(typeof(GameLogic));

		numero_balizas_escena = script_gamelogic.GetNumeroBalizasGymcana();

	}
	
	void Update () {
		guitext_puntuacion_gymcana.text = TextoJuego.balizas + ": " + GameLogic.variable_contador_balizas_gymcana + " / " + numero_balizas_escena;		
	}
	
	public void DesactivarGUITextGymcana(){
		guitext_puntuacion_gymcana.gameObject.SetActive(false);
		enabled = false;
	}
}
