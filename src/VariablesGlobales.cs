using UnityEngine;

/// <summary>
/// Values handed from one scene to the next: the car and smoke colour picked in the menus, the
/// active challenge, and the result of the last run for the results screen.
/// </summary>
[System.Serializable]
public class VariablesGlobales : MonoBehaviour
{
    public static int coche_seleccionado;

    public static int color_humo_drifting;

    public static int desafio_activo;

    public static float tiempo_final_prueba;

    public static string tiempo_final_prueba_texto;

    public static float tiempo_limite_prueba;

    public static bool reproducir_musica;
}
