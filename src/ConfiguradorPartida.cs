/*
 * Spawns the player's car when the race scene loads. In Awake, EstablecerCoche picks a prefab from
 * Resources using the index stored in VariablesGlobales.coche_seleccionado, which the car
 * selection screen sets. The prefab is then instantiated at the position and rotation of
 * "PuntoInstanciarPlayer", and its ParametrosCoche component is kept. Because this runs in Awake,
 * the car exists before Start runs on the scene's other scripts.
 */
using UnityEngine;

[System.Serializable]
public class ConfiguradorPartida : MonoBehaviour
{
    private GameObject punto_instanciar_coche;
    private GameObject prefab_coche_player;
    private GameObject player;
    private ControlCochePlayer script_control_coche_player;
    private ParametrosCoche script_parametros_coche;
    
    public virtual void Awake ()
    {
        // This must come before Instantiate, since it fills prefab_coche_player. An index outside
        // 0–5 leaves that field null.
        EstablecerCoche();
        punto_instanciar_coche = GameObject.Find("PuntoInstanciarPlayer");
        player = (GameObject) Object.Instantiate(prefab_coche_player, punto_instanciar_coche.transform.position, punto_instanciar_coche.transform.rotation);
        script_parametros_coche = (ParametrosCoche) player.GetComponent(typeof(ParametrosCoche));
    }
    
    public virtual void EstablecerCoche ()
    {
        // Index n loads "Coches_Player/Coche_Rally_n", so 3 loads Coche_Rally_3. Resources.Load
        // returns null when nothing exists at that path.
        if (VariablesGlobales.coche_seleccionado == 0)
        {
            prefab_coche_player = (GameObject) Resources.Load("Coches_Player/Coche_Rally_0", typeof(GameObject));
        }
        else
        {
            if (VariablesGlobales.coche_seleccionado == 1)
            {
                prefab_coche_player = (GameObject) Resources.Load("Coches_Player/Coche_Rally_1", typeof(GameObject));
            }
            else
            {
                if (VariablesGlobales.coche_seleccionado == 2)
                {
                    prefab_coche_player = (GameObject) Resources.Load("Coches_Player/Coche_Rally_2", typeof(GameObject));
                }
                else
                {
                    if (VariablesGlobales.coche_seleccionado == 3)
                    {
                        prefab_coche_player = (GameObject) Resources.Load("Coches_Player/Coche_Rally_3", typeof(GameObject));
                    }
                    else
                    {
                        if (VariablesGlobales.coche_seleccionado == 4)
                        {
                            prefab_coche_player = (GameObject) Resources.Load("Coches_Player/Coche_Rally_4", typeof(GameObject));
                        }
                        else
                        {
                            if (VariablesGlobales.coche_seleccionado == 5)
                            {
                                prefab_coche_player = (GameObject) Resources.Load("Coches_Player/Coche_Rally_5", typeof(GameObject));
                            }
                        }
                    }
                }
            }
        }
    }
    
    public virtual void Main ()
    {
    }
}
