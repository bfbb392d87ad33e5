/*
 * On Awake, picks one of four sceneries at random and activates its background and base objects.
 * It then scatters cones over the spawn points. Only the chosen pair is switched on here, and the
 * others keep whatever active state they already had. Each spawn point independently gets a copy
 * of prefab_elemento_0 at its position and rotation.
 */
using UnityEngine;

public class GeneradorEscenario : MonoBehaviour {

	private GameObject elemento_0;
	private GameObject elemento_1;
	private GameObject elemento_2;
	private GameObject elemento_3;
	
	public GameObject prefab_elemento_0;
	public GameObject prefab_elemento_1;
	public GameObject prefab_elemento_2;
	public GameObject prefab_elemento_3;
	
	public GameObject fondo_entorno_0;
	public GameObject fondo_entorno_1;
	public GameObject fondo_entorno_2;
	public GameObject fondo_entorno_3;
	
	public GameObject base_entorno_0;
	public GameObject base_entorno_1;
	public GameObject base_entorno_2;
	public GameObject base_entorno_3;
	
	public GameObject[] array_puntos_instanciar_elementos_0;
	
	private int escenario_aleatorio;
	
	void Awake () {
		// The integer overload excludes the maximum, so this picks one of the four sceneries.
		escenario_aleatorio = Random.Range( 0, 4 );
		
		if ( escenario_aleatorio == 0 ){
		
			fondo_entorno_0.SetActive(true);
			base_entorno_0.SetActive(true);
			
		}
		
		else if ( escenario_aleatorio == 1 ){
		
			fondo_entorno_1.SetActive(true);
			base_entorno_1.SetActive(true);
			
		}
		
		else if ( escenario_aleatorio == 2 ){
		
			fondo_entorno_2.SetActive(true);
			base_entorno_2.SetActive(true);
			
		}
		
		else if ( escenario_aleatorio == 3 ){
		
			fondo_entorno_3.SetActive(true);
			base_entorno_3.SetActive(true);
			
		}
		
		//Generar los grupos de conos aleatorios en los puntos.
		GenerarGruposConos();
		
	}
	
	public void GenerarGruposConos(){
		
		for ( int i = 0; i < array_puntos_instanciar_elementos_0.Length ; i++  ){
			
			// Random.Range(0, 2) gives 0 or 1, so each point has an even chance of a cone. With
			// three points, anywhere from zero to three cones can appear.
			int condicion = Random.Range( 0, 2 );
			
			if ( condicion == 1 ){
   		
				GameObject cono = (GameObject) Instantiate(prefab_elemento_0);
				cono.transform.position = array_puntos_instanciar_elementos_0[i].transform.position;
				cono.transform.rotation = array_puntos_instanciar_elementos_0[i].transform.rotation;
                
            }
    
    	}
  	
	}
	
}
