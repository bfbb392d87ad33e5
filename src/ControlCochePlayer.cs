using UnityEngine;

/// <summary>
/// Turns the player's controls into wheel work once the start lights release the car: torque on
/// the rear wheels, steering on the front ones and the handbrake on the rear ones.
/// </summary>
[System.Serializable]
public class ControlCochePlayer : MonoBehaviour
{
    private ParametrosCoche script_parametros_coche;
    private GestionarSalida script_gestionar_salida;
    private Controles script_controles;
    private float input_motor;
    private bool freno_de_mano_activado;

    public virtual void Awake()
    {
        script_parametros_coche = GetComponent(typeof(ParametrosCoche)) as ParametrosCoche;
        script_gestionar_salida = GameObject.Find("GameLogic").GetComponent(typeof(GestionarSalida)) as GestionarSalida;
        script_controles = FindObjectOfType(typeof(Controles)) as Controles;
    }

    public virtual void Update()
    {
        // The throttle is read before the start too, so the engine revs on the grid.
        if (script_controles.GetFreno())
        {
            input_motor = -script_parametros_coche.GetInputFrenos();
        }
        else if (script_controles.GetAcelerador())
        {
            input_motor = 1;
        }
        else
        {
            input_motor = 0;
        }
        freno_de_mano_activado = script_controles.GetFrenoMano();
    }

    public virtual void FixedUpdate()
    {
        if (!script_gestionar_salida.GetSalidaPermitida()) return;

        float torque = script_parametros_coche.engine_torque * input_motor;
        script_parametros_coche.GetWheelColliderTraseroDerecho().motorTorque = torque;
        script_parametros_coche.GetWheelColliderTraseroIzquierdo().motorTorque = torque;

        float giro = script_parametros_coche.angulo_giro * script_controles.GetDireccion() * script_parametros_coche.GetSensibilidadControles();
        // The assist turns the wheels less the faster the car goes: at 20 m/s, half as much.
        if (script_parametros_coche.GetAyudaDireccion())
        {
            giro = giro / (1 + rigidbody.velocity.magnitude * 0.05f);
        }
        script_parametros_coche.GetWheelColliderDelanteroDerecho().steerAngle = giro;
        script_parametros_coche.GetWheelColliderDelanteroIzquierdo().steerAngle = giro;

        float freno_mano = freno_de_mano_activado ? script_parametros_coche.torque_freno_mano : 0;
        script_parametros_coche.GetWheelColliderTraseroDerecho().brakeTorque = freno_mano;
        script_parametros_coche.GetWheelColliderTraseroIzquierdo().brakeTorque = freno_mano;
    }

    public virtual float GetInputMotor()
    {
        return input_motor;
    }

    public virtual bool GetFrenoDeManoActivado()
    {
        return freno_de_mano_activado;
    }
}
