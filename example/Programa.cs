/*
 * Runs the race from code. It fixes the seed, loads the race scene, holds throttle and handbrake
 * with the wheels sliding on asphalt, and steps frames until the start lights release the car. It
 * then fires OnTriggerEnter on each beacon and each donut cone and waits for the results scene,
 * printing race texts as Pantalla sees them change. It returns 0 after printing the results, or 1
 * if the results scene has not loaded after 60 seconds of game time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one gymkhana run as a player and the physics engine would: throttle and handbrake held on
/// the touch buttons, asphalt under the wheels and the rear sliding, the car through every beacon
/// and donut cone, until the results screen shows. Prints what the screens show on the way.
/// </summary>
public static class Programa
{
    /// <summary>
    /// The last text seen for each GUIText name, so Pantalla prints only changes.
    /// </summary>
    static readonly Dictionary<string, string> mostrado = new Dictionary<string, string>();

    public static int Main()
    {
        Host.Reset();
        // A fixed seed makes the random draws repeat from run to run.
        UnityEngine.Random.seed = 3;
        EscenaCarrera.Registrar();
        Host.LoadScene(EscenaCarrera.Nombre);

        GameObject coche = GameObject.FindGameObjectWithTag("Player");
        var parametros = coche.GetComponent<ParametrosCoche>();
        var salida = GameObject.Find("GameLogic").GetComponent<GestionarSalida>();
        Console.WriteLine("Race scene: car " + coche.name + ", " + GameObject.FindGameObjectsWithTag("Baliza").Length + " beacons, "
            + GameObject.FindGameObjectsWithTag("GrupoConoDonut").Length + " donuts");

        Host.Touch(GameObject.Find("BotonAcelerador").guiTexture.GetScreenRect().center);
        Host.Touch(GameObject.Find("BotonFrenoMano").guiTexture.GetScreenRect().center);
        var asfalto = GameObject.Find("Asfalto").GetComponent<Collider>();
        coche.rigidbody.velocity = new Vector3(0, 0, 15);
        foreach (var rueda in new[] { parametros.rueda_delantera_derecha, parametros.rueda_delantera_izquierda, parametros.rueda_trasera_derecha, parametros.rueda_trasera_izquierda })
        {
            rueda.ground = asfalto;
            // 0.6 is above both slip levels in ParametrosCoche: 0.3 for a skid and 0.4 for a
            // drift.
            rueda.sidewaysSlip = 0.6f;
            rueda.rpm = 300;
        }

        int luces = 0;
        // Stops at release or at 10 s of game time, whichever comes first.
        while (!salida.GetSalidaPermitida() && Time.time < 10)
        {
            Host.Frame();
            int encendidas = 0;
            for (int i = 1; i <= 5; i++) if (GameObject.Find("Semaforo" + i) != null) encendidas++;
            // Prints only when more lights are found than at any earlier frame.
            if (encendidas > luces) Console.WriteLine(Time.time.ToString("F2") + " s  lights: " + encendidas + " of 5 on");
            luces = Math.Max(luces, encendidas);
        }
        Host.Frames(5);
        Console.WriteLine(Time.time.ToString("F2") + " s  lights off, car released; drifting: " + coche.GetComponent<EfectosCoche>().GetDriftando()
            + ", rear torque " + parametros.rueda_trasera_derecha.motorTorque + ", rpm " + Mathf.RoundToInt(coche.GetComponent<Motor>().GetRpm()));
        Pantalla();

        var colisionador = coche.GetComponent<Collider>();
        foreach (GameObject baliza in GameObject.FindGameObjectsWithTag("Baliza"))
        {
            // SendMessage calls the beacon's OnTriggerEnter as physics would, passing the car's
            // collider.
            baliza.SendMessage("OnTriggerEnter", colisionador);
            Host.Frames(20);
            Pantalla();
        }
        foreach (GameObject donut in GameObject.FindGameObjectsWithTag("GrupoConoDonut"))
        {
            foreach (BalizaDonut cono in donut.GetComponent<GrupoConoDonut>().array_balizas_donut)
            {
                cono.gameObject.SendMessage("OnTriggerEnter", colisionador);
                Host.Frames(10);
                Pantalla();
            }
        }
        Host.Lift();
        // Waits up to 60 s of game time for the results scene.
        while (Application.loadedLevelName != EscenaCarrera.Resultado && Time.time < 60)
        {
            Host.Frame();
            Pantalla();
        }
        if (Application.loadedLevelName != EscenaCarrera.Resultado)
        {
            Console.WriteLine("The results screen never showed.");
            // A nonzero exit code marks a failed run.
            return 1;
        }

        Host.Frame();
        Console.WriteLine("Results screen:");
        foreach (string nombre in new[] { "TiempoRealizado", "TiempoLimite", "ExperienciaConseguida", "ExperienciaTotal" })
        {
            Console.WriteLine("  " + GameObject.Find("Texto" + nombre).guiText.text + GameObject.Find("Valor" + nombre).guiText.text);
        }
        string estrellas = "";
        // A star counts as filled when its texture is the one EscenaCarrera named Estrella.
        for (int i = 1; i <= 3; i++) estrellas += GameObject.Find("Estrella" + i).guiTexture.texture.name == "Estrella" ? "*" : "-";
        Console.WriteLine("  Stars: " + estrellas);
        foreach (string error in Host.Log) Console.WriteLine("Logged: " + error);
        return 0;
    }

    // Prints each race text that changed since the last look.
    static void Pantalla()
    {
        foreach (string nombre in new[] { "PuntuacionGymcana", "Mensaje", "InfoDonut" })
        {
            GameObject objeto = GameObject.Find(nombre);
            string texto = objeto == null ? "" : objeto.guiText.text;
            string anterior;
            // An empty or missing text is stored but not printed, so a message that clears and
            // then comes back is printed again.
            if (texto != "" && (!mostrado.TryGetValue(nombre, out anterior) || anterior != texto))
            {
                // Newlines are replaced so each text prints on one line.
                Console.WriteLine(Time.time.ToString("F2") + " s  " + texto.Replace("\n", " "));
            }
            mostrado[nombre] = texto;
        }
    }
}
