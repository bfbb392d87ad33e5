/*
 * Runs one gymkhana attempt. Awake resets shared static state and sizes the course from tagged
 * scene objects, and Start fetches components from the Player object. Update starts the stopwatch
 * once GestionarSalida allows the start, then ticks it every frame. When the static marker counter
 * reaches the course size, FinalCarrera freezes the run, publishes the time through
 * VariablesGlobales and loads the results scene; when disqualified, it loads the main menu
 * instead. The final_carrera flag is the shared state that stops both the stopwatch ticks and
 * repeated finish handling.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class GameLogic : MonoBehaviour
{
    [NonSerialized]
    public static int variable_contador = default(int);

    /// <summary>
    /// Counts the markers passed in this attempt; Update ends the run when it equals
    /// numero_balizas_gymcana.
    /// </summary>
    [NonSerialized]
    public static int variable_contador_balizas_gymcana = default(int);

    /// <summary>
    /// The target count for the run, built in Awake from tagged objects.
    /// </summary>
    private int numero_balizas_gymcana = default(int);

    private int numero_donuts_gymcana = default(int);

    private bool final_carrera = default(bool);

    private int lap = default(int);

    private bool vehiculo_driftando_correctamente = default(bool);

    private int puntuacion_provisional_drifting = default(int);

    private float tiempo_suma = default(float);

    private float retardo_suma;

    private bool combo_1_sumado = default(bool);

    private bool combo_2_sumado = default(bool);

    private bool combo_3_sumado = default(bool);

    private GUICarrera script_informacion_gui_carrera = default(GUICarrera);

    private GUIModoGymcana script_modo_gymcana = default(GUIModoGymcana);

    private CronometroCarrera script_cronometro = default(CronometroCarrera);

    private GestionarSalida script_gestionar_salida = default(GestionarSalida);

    private EfectosCoche script_efectos_coche = default(EfectosCoche);

    private CamaraCarSmooth script_camara_exterior = default(CamaraCarSmooth);

    private ControlSentidoVehiculo script_control_sentido_vehiculo = default(ControlSentidoVehiculo);

    private ControlCochePlayer script_control_coche_player = default(ControlCochePlayer);

    private bool crono_iniciado = default(bool);

    private GameObject player = default(GameObject);

    public GameObject musica_escena_drift = default(GameObject);

    public GameLogic()
    {
        retardo_suma = 0.5f;
    }

    public virtual int GetNumeroBalizasGymcana()
    {
        return numero_balizas_gymcana;
    }

    public virtual bool GetVehiculoDriftando()
    {
        return vehiculo_driftando_correctamente;
    }

    public virtual bool GetCombo1Sumado()
    {
        return combo_1_sumado;
    }

    public virtual bool GetCombo2Sumado()
    {
        return combo_2_sumado;
    }

    public virtual bool GetCombo3Sumado()
    {
        return combo_3_sumado;
    }

    public virtual int GetLap()
    {
        return lap;
    }

    public virtual bool GetFinalCarrera()
    {
        return final_carrera;
    }

    public virtual void Awake()
    {
        script_informacion_gui_carrera = (GUICarrera)GetComponent(typeof(GUICarrera));
        script_modo_gymcana = (GUIModoGymcana)GetComponent(typeof(GUIModoGymcana));
        script_cronometro = (CronometroCarrera)GetComponent(typeof(CronometroCarrera));
        script_gestionar_salida = (GestionarSalida)GetComponent(typeof(GestionarSalida));
        script_camara_exterior = (CamaraCarSmooth)GameObject.Find("CamaraExterior").GetComponent(typeof(CamaraCarSmooth));
        VariablesGlobales.tiempo_final_prueba = 0;
        VariablesGlobales.tiempo_final_prueba_texto = string.Empty;
        VariablesGlobales.reproducir_musica = false;
        // Static fields keep their values across scene loads, so both counters are zeroed here,
        // before any Update in this scene compares them.
        variable_contador = 0;
        variable_contador_balizas_gymcana = 0;
        numero_balizas_gymcana = GameObject.FindGameObjectsWithTag("Baliza").Length;
        numero_donuts_gymcana = GameObject.FindGameObjectsWithTag("GrupoConoDonut").Length;
        // Each GrupoConoDonut object counts as 12 markers; for example, 10 Baliza objects and 2
        // groups give 10 + 24 = 34.
        numero_balizas_gymcana += numero_donuts_gymcana * 12;
        // The time limit scales with the course: 34 markers give 34 * 1.8 = 61.2 seconds.
        VariablesGlobales.tiempo_limite_prueba = numero_balizas_gymcana * 1.8f;
    }

    public virtual void Start()
    {
        // Counts one race per scene load; GetInt returns 0 for a missing key, so the first run
        // stores 1.
        PlayerPrefs.SetInt("CarrerasDisputadas", PlayerPrefs.GetInt("CarrerasDisputadas") + 1);
        // Needs an object tagged Player carrying these three components.
        player = GameObject.FindGameObjectWithTag("Player");
        script_efectos_coche = (EfectosCoche)player.GetComponent(typeof(EfectosCoche));
        script_control_sentido_vehiculo = (ControlSentidoVehiculo)player.GetComponent(typeof(ControlSentidoVehiculo));
        script_control_coche_player = (ControlCochePlayer)player.GetComponent(typeof(ControlCochePlayer));
    }

    public virtual void Update()
    {
        // crono_iniciado latches, so IniciarCronometro runs once even though GetSalidaPermitida
        // stays true.
        if (script_gestionar_salida.GetSalidaPermitida() && !crono_iniciado)
        {
            crono_iniciado = true;
            script_cronometro.IniciarCronometro();
        }

        if (crono_iniciado && !final_carrera) script_cronometro.Cronometro();

        // If the scene has no Baliza or GrupoConoDonut objects, both values are 0 and the run
        // finishes on the first frame.
        if (variable_contador_balizas_gymcana == numero_balizas_gymcana && !final_carrera) StartCoroutine_Auto(FinalCarrera(false));
    }

    public virtual IEnumerator FinalCarrera(bool descalificado)
    {
        // Set before the first yield, so the next Update already sees it and neither starts a
        // second FinalCarrera nor ticks the stopwatch again.
        final_carrera = true;

        if (descalificado)
        {
            StartCoroutine_Auto(DesacoplarControlVehiculo(true));
            script_informacion_gui_carrera.MostrarNuevoMensaje(TextoJuego.descalificado, 2f);
            yield return new WaitForSeconds(4f);
            Application.LoadLevel("MENU_PRINCIPAL");
        }
        else
        {
            // The result goes into static VariablesGlobales fields because those outlive the
            // LoadLevel below.
            VariablesGlobales.tiempo_final_prueba = script_cronometro.TiempoCronoNumerico();
            VariablesGlobales.tiempo_final_prueba_texto = script_cronometro.ConvertirFloatATiempoExacto(VariablesGlobales.tiempo_final_prueba);
            script_informacion_gui_carrera.MostrarNuevoMensaje(RuntimeServices.op_Addition("Final Gymkhana: ", VariablesGlobales.tiempo_final_prueba_texto), 2f);
            script_modo_gymcana.DesactivarGUITextGymcana();
            yield return new WaitForSeconds(5f);
            VariablesGlobales.reproducir_musica = true;
            Application.LoadLevel("ESCENA_RESULTADO_PRUEBA_GYMCANA");
        }
    }

    /// <summary>
    /// Waits half a second, then detaches the exterior camera. With false it also disables the
    /// player's driving script and raises the rigidbody drag to 4 so the car slows down.
    /// </summary>
    public virtual IEnumerator DesacoplarControlVehiculo(bool des)
    {
        if (des)
        {
            yield return new WaitForSeconds(0.5f);
            script_camara_exterior.SetTarget(null);
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            script_camara_exterior.SetTarget(null);
            script_control_coche_player.enabled = false;
            player.rigidbody.drag = 4f;
        }
    }

    public virtual void Main()
    {
    }
}
