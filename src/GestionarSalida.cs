/*
 * Runs a starting-light countdown. Awake hides the five light textures, and Start schedules them
 * at 2 to 6 seconds after the scene starts, with the release at 7 seconds. Update shows each light
 * once its time passes. When the release time passes after the fifth light is lit,
 * salida_permitida becomes true, the lights are hidden again and Update stops checking. GameLogic
 * polls GetSalidaPermitida to start its stopwatch.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class GestionarSalida : MonoBehaviour
{
    public GUITexture semaforo_1;

    public GUITexture semaforo_2;

    public GUITexture semaforo_3;

    public GUITexture semaforo_4;

    public GUITexture semaforo_5;

    /// <summary>
    /// These hold absolute Time.time deadlines set in Start, not durations.
    /// </summary>
    private float tiempo_semaforo_1 = default(float);

    private float tiempo_semaforo_2 = default(float);

    private float tiempo_semaforo_3 = default(float);

    private float tiempo_semaforo_4 = default(float);

    private float tiempo_semaforo_5 = default(float);

    private float tiempo_salida = default(float);

    /// <summary>
    /// Each flag makes its light switch on only once, so SetActive is not repeated every frame.
    /// </summary>
    private bool semaforo_1_activado = default(bool);

    private bool semaforo_2_activado = default(bool);

    private bool semaforo_3_activado = default(bool);

    private bool semaforo_4_activado = default(bool);

    private bool semaforo_5_activado = default(bool);

    private bool salida_permitida = default(bool);

    public GestionarSalida()
    {

    }

    public virtual bool GetSalidaPermitida()
    {
        return salida_permitida;
    }

    public virtual void Awake()
    {
        DesactivarSemaforos();
    }

    public virtual void Start()
    {
        salida_permitida = false;
        tiempo_semaforo_1 = 2f + Time.time;
        tiempo_semaforo_2 = 3f + Time.time;
        tiempo_semaforo_3 = 4f + Time.time;
        tiempo_semaforo_4 = 5f + Time.time;
        tiempo_semaforo_5 = 6f + Time.time;
        tiempo_salida = 7f + Time.time;
    }

    public virtual void Update()
    {
        if (!salida_permitida)
        {
            // The comparison is strict, so a light appears on the first frame after its deadline;
            // with Start at Time.time 0, the first light shows once Time.time passes 2.
            if (tiempo_semaforo_1 < Time.time && !semaforo_1_activado)
            {
                semaforo_1.gameObject.SetActive(true);
                semaforo_1_activado = true;
            }

            if (tiempo_semaforo_2 < Time.time && !semaforo_2_activado)
            {
                semaforo_2.gameObject.SetActive(true);
                semaforo_2_activado = true;
            }

            if (tiempo_semaforo_3 < Time.time && !semaforo_3_activado)
            {
                semaforo_3.gameObject.SetActive(true);
                semaforo_3_activado = true;
            }

            if (tiempo_semaforo_4 < Time.time && !semaforo_4_activado)
            {
                semaforo_4.gameObject.SetActive(true);
                semaforo_4_activado = true;
            }

            if (tiempo_semaforo_5 < Time.time && !semaforo_5_activado)
            {
                semaforo_5.gameObject.SetActive(true);
                semaforo_5_activado = true;
            }

            // This also requires the fifth light. The checks run in order within one frame, so a
            // long frame that passes every deadline lights all five lights and releases in that
            // same frame.
            if (tiempo_salida < Time.time && semaforo_5_activado)
            {
                salida_permitida = true;
                DesactivarSemaforos();
            }
        }
    }

    /// <summary>
    /// Also called from Awake, so no light shows before its time.
    /// </summary>
    public virtual void DesactivarSemaforos()
    {
        semaforo_1.gameObject.SetActive(false);
        semaforo_2.gameObject.SetActive(false);
        semaforo_3.gameObject.SetActive(false);
        semaforo_4.gameObject.SetActive(false);
        semaforo_5.gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
