/*
 * Reacts when the car hits an object named PlayerIA or tagged Muro: it plays the impact clip
 * through an AudioSource added in Awake and spawns the impact particle prefab at the first contact
 * point. After each hit, further hits are ignored for 1.5 seconds by a flag that a coroutine
 * clears.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Collisionador : MonoBehaviour {
	
		private AudioSource sonido_impacto;
		public AudioClip clip_impacto;
		private float crash_time = 0.2f;
		public GameObject particulas_impacto;


		private bool desactivar_impactos;
		private StatusCoche script_status_coche;

		void Awake(){
        sonido_impacto = gameObject.AddComponent (typeof(AudioSource)) as AudioSource;
        sonido_impacto.clip = clip_impacto;
        sonido_impacto.playOnAwake = false;
		}

		void OnCollisionEnter(Collision colision){

        if (colision.gameObject.name == "PlayerIA" || colision.gameObject.tag == "Muro"){

						if (!desactivar_impactos) {
				
							// Activo la variable para evitar que continue activando impactos que no corresponden.
								desactivar_impactos = true; 
								// Hits in the next 1.5 seconds are dropped until ActivarImpactos
								// clears the flag, so contacts in quick succession give one sound
								// and one burst.
								StartCoroutine (ActivarImpactos (1.5f));

				// Poner el sonido del impacto
				StartCoroutine (EfectoImpacto ()); 
								
                // Turns the prefab's up axis onto the normal of the first contact.
                Quaternion particle_dir = Quaternion.FromToRotation(Vector3.up, colision.contacts[0].normal);
                Vector3 particle_point = colision.contacts[0].point;

				GameObject particulas = (GameObject) Instantiate (particulas_impacto,particle_point,particle_dir);
				particulas.transform.parent = this.transform;
            }
        }
    
    }

	public IEnumerator ActivarImpactos(float t){

				yield return new WaitForSeconds (t);
				desactivar_impactos = false;

		}

    public IEnumerator EfectoImpacto()
    {
        sonido_impacto.PlayOneShot(clip_impacto, 1.0f);
        
        yield return new WaitForSeconds(crash_time);
    }
}
