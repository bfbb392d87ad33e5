using UnityEngine;
using System;

/// <summary>
/// The run's stopwatch: GameLogic starts it when the car is released and ticks it once a frame.
/// </summary>
[Serializable]
public class CronometroCarrera : MonoBehaviour
{
    private float tiempo_crono;

    public virtual void IniciarCronometro()
    {
        tiempo_crono = 0;
    }

    public virtual void Cronometro()
    {
        tiempo_crono += Time.deltaTime;
    }

    public virtual float TiempoCronoNumerico()
    {
        return tiempo_crono;
    }

    /// <summary>
    /// Minutes, seconds and hundredths: 61.25 gives "01:01:25".
    /// </summary>
    public virtual string ConvertirFloatATiempoExacto(float t)
    {
        int centesimas = Mathf.RoundToInt(t * 100);
        return (centesimas / 6000).ToString("00") + ":" + (centesimas / 100 % 60).ToString("00") + ":" + (centesimas % 100).ToString("00");
    }
}
