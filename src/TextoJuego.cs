/*
 * Keeps every screen text in a static string that any script reads directly, with no instance
 * needed. The static constructor and EstablecerIdioma both go through EstablecerTextos, which sets
 * each string's Spanish or English form from one flag. The last call wins, so the texts switch
 * language for every reader at once.
 */
using UnityEngine;

/// <summary>
/// Every text the screens show, in English until EstablecerIdioma finds a Spanish device.
/// </summary>
[System.Serializable]
public class TextoJuego : MonoBehaviour
{
    public static string presenta, boton_mas_info, boton_aceptar, texto_aviso_cookies, opciones, ajustes_control;
    public static string boton_guardar_configuracion, reglajes_caja_cambios, marcha, velocidad_maxima, caja_cambios, potencia;
    public static string aerodinamica, experiencia, boton_continuar, boton_menu_principal, ayuda_direccion, restaurar_configuracion;
    public static string balizas, completado, mensaje_powerup, descalificado, experiencia_ganada, experiencia_total, tiempo, tiempo_limite;

    /// <summary>
    /// C# runs this before the first use of any static member, so the fields already hold English
    /// text even if EstablecerIdioma is never called.
    /// </summary>
    static TextoJuego()
    {
        EstablecerTextos(false);
    }

    public static void EstablecerIdioma()
    {
        // Any language other than Spanish, unknown ones included, gives the English texts, and
        // calling this again rewrites every field.
        EstablecerTextos(Application.systemLanguage == SystemLanguage.Spanish);
    }

    /// <summary>
    /// Assigns all 26 fields on each call, so none keeps text from an earlier language.
    /// </summary>
    private static void EstablecerTextos(bool es)
    {
        presenta = es ? "presenta" : "presents";
        boton_mas_info = es ? "Más información" : "More info";
        boton_aceptar = es ? "Aceptar" : "OK";
        texto_aviso_cookies = es ? "Este juego guarda datos en tu dispositivo. Pulsa Aceptar para continuar." : "This game stores data on your device. Tap OK to go on.";
        opciones = es ? "OPCIONES" : "OPTIONS";
        ajustes_control = es ? "AJUSTES DE CONTROL" : "CONTROL SETTINGS";
        boton_guardar_configuracion = es ? "Guardar" : "Save";
        reglajes_caja_cambios = es ? "CAJA DE CAMBIOS" : "GEARBOX";
        marcha = es ? "Marcha" : "Gear";
        velocidad_maxima = es ? "Velocidad máxima" : "Top speed";
        caja_cambios = es ? "Caja de cambios" : "Gearbox";
        potencia = es ? "Potencia" : "Power";
        aerodinamica = es ? "Aerodinámica" : "Aerodynamics";
        // The same in both languages, so es is not consulted.
        experiencia = "EXP:";
        boton_continuar = es ? "Continuar" : "Continue";
        boton_menu_principal = es ? "Menú principal" : "Main menu";
        ayuda_direccion = es ? "Ayuda a la dirección" : "Steering assist";
        restaurar_configuracion = es ? "Restaurar" : "Restore";
        balizas = es ? "Balizas" : "Beacons";
        completado = es ? "¡Completado!" : "Completed!";
        mensaje_powerup = es ? "¡Potencia extra!" : "Power up!";
        descalificado = es ? "Descalificado" : "Disqualified";
        experiencia_ganada = es ? "Experiencia ganada" : "Experience earned";
        experiencia_total = es ? "Experiencia total" : "Total experience";
        tiempo = es ? "Tiempo" : "Time";
        tiempo_limite = es ? "Tiempo límite" : "Time limit";
    }
}
