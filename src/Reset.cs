/*
 * Returns a temporary object after a set lifetime. Update calls Resetear once Time.time passes the
 * deadline, which stops the object's rigidbody, moves it back under its reset point and
 * deactivates it, or destroys it if no point was set. PoolManager sets the point and restarts the
 * deadline on each reuse.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class Reset : MonoBehaviour
{
    private Transform punto_reset;

    public float tiempo_de_vida;

    private float tiempo_desactivar;

    public Reset()
    {
    }

    public virtual void Start()
    {
        tiempo_desactivar = tiempo_de_vida + Time.time;
    }

    public virtual void Update()
    {
        if (Time.time > tiempo_desactivar)
        {
            Resetear();
        }
    }

    public virtual void Resetear()
    {
        if (rigidbody) rigidbody.velocity = Vector3.zero;
        transform.parent = null;

        if (punto_reset == null)
        {
            Destroy(gameObject);
        }
        else
        {
            transform.position = punto_reset.position;
            transform.parent = punto_reset.transform;
        }

        transform.localEulerAngles = Vector3.zero;
        gameObject.SetActive(false);
    }

    public virtual void EstablecerPuntoReset(GameObject p)
    {
        punto_reset = p.transform;
    }

    public virtual void RestaurarTiempoDesactivar()
    {
        tiempo_desactivar = tiempo_de_vida + Time.time;
    }

    public virtual void ModificarTiempoVida(float t)
    {
        // Only changes the lifetime used by later restarts; the current deadline stays as it was.
        tiempo_de_vida = t;
    }

    public virtual void Main()
    {
    }
}
