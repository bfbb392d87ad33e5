/*
 * Applies a timed power-up. AumentarEngineTorque raises the Player's base engine torque by 50,
 * shows a message and starts a coroutine that takes the 50 back after 30 seconds. Repeated calls
 * stack, each removing only its own 50 when its wait ends.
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
public class PowerUps : MonoBehaviour
{
    private ParametrosCoche script_parametros_coche = default(ParametrosCoche);

    public GUICarrera script_informacion_gui_carrera = default(GUICarrera);

    public PowerUps()
    {
    }

    public virtual void Start()
    {
        // Requires an object tagged Player with ParametrosCoche when the scene starts.
        script_parametros_coche = (ParametrosCoche)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(ParametrosCoche));
    }

    public virtual void AumentarEngineTorque()
    {
        script_parametros_coche.SetEngineTorqueOriginal(script_parametros_coche.GetEngineTorqueOriginal() + 50);
        script_informacion_gui_carrera.MostrarNuevoMensaje(TextoJuego.mensaje_powerup, 0.8f);
        StartCoroutine_Auto(RestaurarEngineTorque());
    }

    public virtual IEnumerator RestaurarEngineTorque()
    {
        yield return new WaitForSeconds(30);
        script_parametros_coche.SetEngineTorqueOriginal(script_parametros_coche.GetEngineTorqueOriginal() - 50);
    }

    public virtual void Main()
    {
    }
}
