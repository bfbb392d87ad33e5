/*
 * Flags this beacon as achieved when the Player-tagged object enters its trigger while drifting,
 * and the flag stays set until SetBalizaConseguida changes it.
 */
using UnityEngine;

public class BalizaDonut : MonoBehaviour {

	private bool baliza_conseguida;
	
	private EfectosCoche script_efectos_coche;
	
	public bool GetBalizaConseguida(){
		return baliza_conseguida;
	}
	
	public void SetBalizaConseguida( bool b ){
		baliza_conseguida = b;
	}
	
	void Start () {
		script_efectos_coche = (EfectosCoche) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(EfectosCoche));
	}
	
	void OnTriggerEnter( Collider other ){
		
		if ( other.gameObject.tag == "Player" && script_efectos_coche.GetDriftando() == true){
		
			baliza_conseguida = true;
			
		}   
	}
}
