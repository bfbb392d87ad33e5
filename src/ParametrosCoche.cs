/*
 * Holds the car's tuning and applies it to the four WheelColliders. Awake snapshots the starting
 * torque and control settings, then builds the top speed for each gear from ReglajesCoche's rally
 * array, with PlayerPrefs values overriding it. EstablecerParametrosWheelColliders copies a
 * surface's friction curve onto the wheels and softens the rear wheels' sideways grip while
 * drifting. SetEngineTorqueSalidaDrifting ramps the torque back after a drift, and
 * RestaurarParametrosIniciales resets the control settings from the snapshots.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The car's settings: its wheels, engine, drift limits, gearbox, the friction of each surface,
/// and the control settings that the pause menu adjusts.
/// </summary>
[System.Serializable]
public class ParametrosCoche : MonoBehaviour
{
    /// <summary>
    /// Filled in by EscenaCarrera.CrearCoche with the car's four child wheels.
    /// </summary>
    public WheelCollider rueda_delantera_derecha;
    public WheelCollider rueda_delantera_izquierda;
    public WheelCollider rueda_trasera_derecha;
    public WheelCollider rueda_trasera_izquierda;

    // The torque the car applies now; ControlCochePlayer reads it every physics step.
    public float engine_torque = 150f;
    /// <summary>
    /// The full steering angle in degrees. ControlCochePlayer multiplies it by the direction, from
    /// -1 to 1, and by sensibilidad_controles, so full right at 1.5 gives 45, and the assist at 20
    /// m/s halves that to 22.5.
    /// </summary>
    public float angulo_giro = 30f;
    /// <summary>
    /// The brake torque put on both rear wheels while the handbrake is held; it is 0 otherwise.
    /// </summary>
    public float torque_freno_mano = 1000f;

    /// <summary>
    /// Multiplies the rear wheels' sideways stiffness while drifting, so on asphalt 1 becomes 0.5.
    /// </summary>
    public float factor_drifting = 0.5f;
    /// <summary>
    /// Sideways slip levels handed out by the getters below; a drift needs more slip, 0.4, than a
    /// skid, 0.3.
    /// </summary>
    public float sideways_slip_minimo_derrape = 0.3f;
    public float sideways_slip_minimo_drifting = 0.4f;

    // One ratio per gear, 0 to 6.
    public float[] array_gear_ratio = { 3.5f, 2.6f, 2f, 1.6f, 1.3f, 1.1f, 0.9f };

    /// <summary>
    /// Asphalt grips most: forward stiffness is 1 here against 0.8 on dirt and 0.6 on snow, and
    /// sideways stiffness 1 against 0.7 and 0.5.
    /// </summary>
    public CurvaDeFriccion curva_asfalto = new CurvaDeFriccion { forward_friction_extremum_slip = 0.4f, forward_friction_extremum_value = 1f, forward_friction_asymptote_slip = 0.8f, forward_friction_asymptote_value = 0.5f, forward_friction_stiffness_factor = 1f, sideways_friction_extremum_slip = 0.2f, sideways_friction_extremum_value = 1f, sideways_friction_asymptote_slip = 0.5f, sideways_friction_asymptote_value = 0.75f, sideways_friction_stiffness_factor = 1f };
    public CurvaDeFriccion curva_tierra = new CurvaDeFriccion { forward_friction_extremum_slip = 0.5f, forward_friction_extremum_value = 0.8f, forward_friction_asymptote_slip = 1f, forward_friction_asymptote_value = 0.4f, forward_friction_stiffness_factor = 0.8f, sideways_friction_extremum_slip = 0.3f, sideways_friction_extremum_value = 0.8f, sideways_friction_asymptote_slip = 0.6f, sideways_friction_asymptote_value = 0.6f, sideways_friction_stiffness_factor = 0.7f };
    public CurvaDeFriccion curva_nieve = new CurvaDeFriccion { forward_friction_extremum_slip = 0.6f, forward_friction_extremum_value = 0.6f, forward_friction_asymptote_slip = 1.2f, forward_friction_asymptote_value = 0.3f, forward_friction_stiffness_factor = 0.6f, sideways_friction_extremum_slip = 0.4f, sideways_friction_extremum_value = 0.6f, sideways_friction_asymptote_slip = 0.8f, sideways_friction_asymptote_value = 0.4f, sideways_friction_stiffness_factor = 0.5f };

    /// <summary>
    /// The setters store whatever they are given; the min and max pairs are only handed out through
    /// their getters.
    /// </summary>
    public float sensibilidad_controles = 1f;
    public float min_sensibilidad_controles = 0.5f;
    public float max_sensibilidad_controles = 1.5f;
    /// <summary>
    /// While the brake is held, ControlCochePlayer drives the rear wheels with minus this times
    /// engine_torque: 0.5 × 150 gives -75.
    /// </summary>
    public float input_frenos = 0.5f;
    public float min_input_frenos = 0.1f;
    public float max_input_frenos = 1f;
    public bool ayuda_direccion = true;

    /// <summary>
    /// Snapshots taken in Awake, which RestaurarParametrosIniciales and the drift recovery return
    /// to.
    /// </summary>
    private float engine_torque_original;
    private float[] array_velocidad_maxima_marchas;
    private float sensibilidad_controles_inicial;
    private float input_frenos_inicial;
    private bool ayuda_direccion_inicial;

    public virtual void Awake()
    {
        engine_torque_original = engine_torque;
        sensibilidad_controles_inicial = sensibilidad_controles;
        input_frenos_inicial = input_frenos;
        ayuda_direccion_inicial = ayuda_direccion;
        // The rally defaults, each gear overridden by what the gearbox tuning screen saved.
        array_velocidad_maxima_marchas = (float[])ReglajesCoche.array_velocidad_maxima_marchas_rally.Clone();
        for (int i = 0; i < array_velocidad_maxima_marchas.Length; i++)
        {
            // The keys count from 1, so index 0 reads Marcha_1; a missing key keeps the default.
            array_velocidad_maxima_marchas[i] = PlayerPrefs.GetFloat("Marcha_" + (i + 1), array_velocidad_maxima_marchas[i]);
        }
    }

    public virtual WheelCollider GetWheelColliderDelanteroDerecho() { return rueda_delantera_derecha; }
    public virtual WheelCollider GetWheelColliderDelanteroIzquierdo() { return rueda_delantera_izquierda; }
    public virtual WheelCollider GetWheelColliderTraseroDerecho() { return rueda_trasera_derecha; }
    public virtual WheelCollider GetWheelColliderTraseroIzquierdo() { return rueda_trasera_izquierda; }

    public virtual float GetEngineTorqueOriginal() { return engine_torque_original; }

    /// <summary>
    /// The power-up: the new torque is applied at once.
    /// </summary>
    public virtual void SetEngineTorqueOriginal(float t)
    {
        engine_torque_original = t;
        // Setting both also moves the target of any recovery in progress, since the ramp reads
        // engine_torque_original each frame.
        engine_torque = t;
    }

    /// <summary>
    /// Leaving a drift cuts the torque, which comes back to the original over t seconds.
    /// </summary>
    public virtual IEnumerator SetEngineTorqueSalidaDrifting(float t)
    {
        // As an IEnumerator it does nothing until it is iterated, for example by StartCoroutine.
        // With t = 2, half a second in gives 150 × 0.25 = 37.5.
        float inicio = Time.time;
        // With t of 0 the loop never runs, so there is no division by zero and the torque is
        // restored at once.
        while (Time.time < inicio + t)
        {
            engine_torque = Mathf.Lerp(0, engine_torque_original, (Time.time - inicio) / t);
            yield return null;
        }
        // Ends on the exact original, since the loop's last step can fall short of it.
        engine_torque = engine_torque_original;
    }

    public virtual float GetFactorDrifting() { return factor_drifting; }
    public virtual float GetSidewaysSlipMinimoDerrape() { return sideways_slip_minimo_derrape; }
    public virtual float GetSidewaysSlipMinimoDrifting() { return sideways_slip_minimo_drifting; }
    public virtual float GetGearRatio(int marcha) { return array_gear_ratio[marcha]; }
    /// <summary>
    /// Indexes the array built in Awake, so the number of gears comes from ReglajesCoche.
    /// </summary>
    public virtual float GetVelocidadMaximaMarcha(int marcha) { return array_velocidad_maxima_marchas[marcha]; }

    /// <summary>
    /// Gives the four wheels the surface's friction; BaseTierra and BaseNieve count as Tierra and
    /// Nieve, and any other surface leaves them as they are. While drifting the rear wheels grip
    /// less sideways, by factor_drifting.
    /// </summary>
    public virtual void EstablecerParametrosWheelColliders(string superficie, bool driftando)
    {
        CurvaDeFriccion curva = null;
        if (superficie == "Asfalto") curva = curva_asfalto;
        else if (superficie == "Tierra" || superficie == "BaseTierra") curva = curva_tierra;
        else if (superficie == "Nieve" || superficie == "BaseNieve") curva = curva_nieve;
        // A surface with no curve, such as Untagged, leaves the wheels' friction as it was.
        if (curva == null) return;

        // Only the rear wheels take the drifting factor; the front ones always use 1.
        float factor_trasero = driftando ? factor_drifting : 1f;
        EstablecerCurva(rueda_delantera_derecha, curva, 1f);
        EstablecerCurva(rueda_delantera_izquierda, curva, 1f);
        EstablecerCurva(rueda_trasera_derecha, curva, factor_trasero);
        EstablecerCurva(rueda_trasera_izquierda, curva, factor_trasero);
    }

    private void EstablecerCurva(WheelCollider rueda, CurvaDeFriccion curva, float factor_lateral)
    {
        // WheelFrictionCurve is a struct, so it is copied, edited and assigned back; setting a
        // field on rueda.forwardFriction directly would not compile.
        WheelFrictionCurve frontal = rueda.forwardFriction;
        frontal.extremumSlip = curva.forward_friction_extremum_slip;
        frontal.extremumValue = curva.forward_friction_extremum_value;
        frontal.asymptoteSlip = curva.forward_friction_asymptote_slip;
        frontal.asymptoteValue = curva.forward_friction_asymptote_value;
        frontal.stiffness = curva.forward_friction_stiffness_factor;
        rueda.forwardFriction = frontal;

        WheelFrictionCurve lateral = rueda.sidewaysFriction;
        lateral.extremumSlip = curva.sideways_friction_extremum_slip;
        lateral.extremumValue = curva.sideways_friction_extremum_value;
        lateral.asymptoteSlip = curva.sideways_friction_asymptote_slip;
        lateral.asymptoteValue = curva.sideways_friction_asymptote_value;
        // Only the sideways stiffness takes the factor, so snow while drifting gives 0.5 × 0.5 =
        // 0.25.
        lateral.stiffness = curva.sideways_friction_stiffness_factor * factor_lateral;
        rueda.sidewaysFriction = lateral;
    }

    public virtual float GetSensibilidadControles() { return sensibilidad_controles; }
    public virtual void SetSensibilidadControles(float s) { sensibilidad_controles = s; }
    public virtual float GetMinSensibilidadControles() { return min_sensibilidad_controles; }
    public virtual float GetMaxSensibilidadControles() { return max_sensibilidad_controles; }
    public virtual float GetInputFrenos() { return input_frenos; }
    public virtual void SetInputFrenos(float f) { input_frenos = f; }
    public virtual float GetMinInputFrenos() { return min_input_frenos; }
    public virtual float GetMaxInputFrenos() { return max_input_frenos; }
    public virtual bool GetAyudaDireccion() { return ayuda_direccion; }
    public virtual void SetAyudaDireccion(bool a) { ayuda_direccion = a; }

    /// <summary>
    /// Puts the control settings back to the values the car started with.
    /// </summary>
    public virtual void RestaurarParametrosIniciales()
    {
        // Only the control settings return; the torque and gear speeds keep their current values.
        sensibilidad_controles = sensibilidad_controles_inicial;
        input_frenos = input_frenos_inicial;
        ayuda_direccion = ayuda_direccion_inicial;
    }
}
