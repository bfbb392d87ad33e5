/*
 * Counts a gymkhana beacon when the Player drives through its trigger while drifting. It adds one
 * to the static counter on GameLogic, shows the particles, plays a sound and deactivates the
 * beacon so it stops receiving triggers. Powerup beacons also call PowerUps.AumentarEngineTorque
 * and play the powerup sound instead of the beacon sound.
 */
using UnityEngine;

public class BalizaGymcana : MonoBehaviour {

	private EfectosCoche script_efectos_coche;
	private PowerUps script_power_up;
	
	public bool baliza_powerup;
	
	public GameObject particulas;
			
	private AudioSource sonido_baliza;
	private AudioSource sonido_powerup;
	
	void Start () {
		sonido_baliza = (AudioSource) GameObject.Find("SonidoBaliza").GetComponent(typeof(AudioSource));
		sonido_powerup = (AudioSource) GameObject.Find("SonidoPowerUp").GetComponent(typeof(AudioSource));
		
		script_efectos_coche = (EfectosCoche) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(EfectosCoche));
		script_power_up = (PowerUps) GameObject.Find("GameLogic").GetComponent(typeof(PowerUps));
		
		// The particles are unparented so they can still be shown after the beacon object itself
		// is deactivated.
		particulas.transform.parent = null;
	}
	
	void OnTriggerEnter( Collider other ){
		
		if ( other.gameObject.tag == "Player" && script_efectos_coche.GetDriftando() == true){
			  		
			
			GameLogic.variable_contador_balizas_gymcana = GameLogic.variable_contador_balizas_gymcana + 1;
			
			
			particulas.SetActive(true);
			
			if ( baliza_powerup == true ){
				script_power_up.AumentarEngineTorque();
				sonido_powerup.PlayOneShot(sonido_powerup.clip);
			}
				
			else{
				sonido_baliza.PlayOneShot(sonido_baliza.clip);
			}
			
			
			gameObject.SetActive(false);
		
			
			
		}   
	}
}
