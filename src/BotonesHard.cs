/*
 * Keeps one copy of this object alive across scene loads. It quits the app on Home or Menu and
 * loads MENU_PRINCIPAL on Escape.
 */
using UnityEngine;

public class BotonesHard : MonoBehaviour {

	void Start () {
	
		GameObject[] botones_objects = GameObject.FindGameObjectsWithTag("BotonesHard");
	
		if( botones_objects.Length > 1 ) {			
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(gameObject);
	}
	
	void Update () {
		if(Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Menu) ){
			Application.Quit();
		}
		
		else if ( Input.GetKey(KeyCode.Escape) ){
			Application.LoadLevel("MENU_PRINCIPAL");
		}	
	}
}
