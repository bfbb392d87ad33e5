/*
 * Keeps a fixed pool of drift-smoke objects. Awake instantiates them under a spawn point and
 * deactivates them, and ActivarHumoDerrape hands out the first inactive one at a given point. Each
 * copy's Reset component returns it to the spawn point and deactivates it when its lifetime runs
 * out, which makes it available again.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class PoolManager : MonoBehaviour
{
    public GameObject prefab_humo_derrape = default(GameObject);

    public GameObject punto_instanciacion_humo_derrape = default(GameObject);

    private GameObject[] array_humo_derrape = default(GameObject[]);

    public PoolManager()
    {
    }

    public virtual void Awake()
    {
        InstanciarHumoDerrape_Pool();
    }

    public virtual void ActivarHumoDerrape(GameObject punto)
    {
        // Linear search for the first inactive copy; if all four are active, the call does
        // nothing.
        for (int i = 0; i < array_humo_derrape.Length; i++)
        {
            // The copy's lifetime is restarted before it is reparented and shown, so it stays out
            // for a full tiempo_de_vida.
            if (!array_humo_derrape[i].activeSelf)
            {
                ((Reset)array_humo_derrape[i].GetComponent(typeof(Reset))).RestaurarTiempoDesactivar();
                array_humo_derrape[i].transform.parent = punto.transform;
                array_humo_derrape[i].transform.position = punto.transform.position;
                array_humo_derrape[i].transform.rotation = punto.transform.rotation;
                array_humo_derrape[i].SetActive(true);
                break;
            }
        }
    }

    public virtual void InstanciarHumoDerrape_Pool()
    {
        // Builds a GameObject array of length 4, which sets the pool size.
        array_humo_derrape = (GameObject[])new UnityScript.Lang.Array(4).ToBuiltin(typeof(GameObject));

        for (int i = 0; i < array_humo_derrape.Length; i++)
        {
            array_humo_derrape[i] = (GameObject)Instantiate(prefab_humo_derrape, punto_instanciacion_humo_derrape.transform.position, punto_instanciacion_humo_derrape.transform.rotation);
            array_humo_derrape[i].transform.parent = punto_instanciacion_humo_derrape.transform;
            ((Reset)array_humo_derrape[i].GetComponent(typeof(Reset))).EstablecerPuntoReset(punto_instanciacion_humo_derrape);
            array_humo_derrape[i].SetActive(false);
        }
    }

    public virtual void Main()
    {
    }
}
