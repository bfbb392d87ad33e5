using UnityEngine;
using System;

/// <summary>
/// Race messages: each one is shown in the GUIText for its seconds, then cleared.
/// </summary>
[Serializable]
public class GUICarrera : MonoBehaviour
{
    public GUIText guitext_mensaje;

    private float tiempo_ocultar_mensaje;

    public virtual void MostrarNuevoMensaje(string mensaje, float segundos)
    {
        guitext_mensaje.text = mensaje;
        tiempo_ocultar_mensaje = Time.time + segundos;
    }

    public virtual void Update()
    {
        // A newer message moves the time, so an older one never clears it early.
        if (Time.time > tiempo_ocultar_mensaje)
        {
            guitext_mensaje.text = string.Empty;
        }
    }
}
