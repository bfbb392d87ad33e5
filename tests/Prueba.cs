using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a clean engine, with the example's race and results scenes registered and
/// the menus' global values at their start.
/// </summary>
public abstract class Prueba
{
    protected Prueba()
    {
        Host.Reset();
        UnityEngine.Random.seed = 3;
        TextoJuego.EstablecerIdioma();
        VariablesGlobales.coche_seleccionado = 0;
        VariablesGlobales.color_humo_drifting = 0;
        VariablesGlobales.desafio_activo = 0;
        EscenaCarrera.Registrar();
    }

    protected static GameObject Coche { get { return GameObject.FindGameObjectWithTag("Player"); } }
    protected static ParametrosCoche Parametros { get { return Coche.GetComponent<ParametrosCoche>(); } }
    protected static T En<T>(string nombre) where T : Component { return GameObject.Find(nombre).GetComponent<T>(); }
    protected static void Tap(string boton) { Host.Tap(En<GUITexture>(boton)); }
    protected static void Pulsar(string boton) { Host.Touch(En<GUITexture>(boton).GetScreenRect().center); }
    protected static string Etiquetas() { return string.Join("|", Host.Drawn.Select(d => d.text)); }

    // The race scene, loaded as the tutorial opens it.
    protected static void Cargar() { Host.LoadScene(EscenaCarrera.Nombre); }

    // What the physics engine reports: the same ground, slip and rpm under the four wheels.
    protected static void Ruedas(string suelo, float slip, float rpm = 300)
    {
        Collider collider = suelo == null ? null : EscenaCarrera.Con<Collider>(suelo, null, true, suelo);
        ParametrosCoche p = Parametros;
        foreach (WheelCollider rueda in new[] { p.rueda_delantera_derecha, p.rueda_delantera_izquierda, p.rueda_trasera_derecha, p.rueda_trasera_izquierda })
        {
            rueda.ground = collider;
            rueda.sidewaysSlip = slip;
            rueda.rpm = rpm;
        }
    }

    // Throttle and handbrake held on a sliding rear: a drift.
    protected static void Derrapar()
    {
        Ruedas("Asfalto", 0.6f);
        Pulsar("BotonAcelerador");
        Pulsar("BotonFrenoMano");
        Host.Run(0.1f);
    }
}
