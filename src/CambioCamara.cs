/*
 * Steps the player through six camera views with one on-screen button. States 0–3 use the exterior
 * follow camera with different height and distance, and states 4–5 use the cabin camera at
 * position 0 or 1. Awake looks up both camera objects, Start turns the cabin one off and selects
 * the first view, and Update moves to the next view on each press. Every switch also mutes all
 * audio for a moment.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CambioCamara : MonoBehaviour
{
    public GUITexture boton_cambio_camara;
    private bool boton_cambio_camara_pulsado;
    private int estado_camara;
    private CamaraCarSmooth script_camara_exterior;
    private CamaraCabina script_camara_cabina;
    private GameObject camara_exterior;
    private GameObject camara_cabina;
    
    public virtual int GetEstadoCamara ()
    {
        return estado_camara;
    }
    
    public virtual void Awake ()
    {
        // GameObject.Find only returns active objects, so both lookups happen in Awake, before
        // Start deactivates the cabin camera.
        camara_cabina = GameObject.Find("CamaraCabina");
        camara_exterior = GameObject.Find("CamaraExterior");
    }
    
    public virtual void Start ()
    {
        camara_exterior.SetActive(true);
        camara_cabina.SetActive(false);
        script_camara_exterior = (CamaraCarSmooth) camara_exterior.GetComponent(typeof(CamaraCarSmooth));
        script_camara_cabina = (CamaraCabina) camara_cabina.GetComponent(typeof(CamaraCabina));
        // CambiarSiguienteVistaCamara increments before choosing a view, so starting at 0 makes
        // the first view shown state 1 (height 1.2, distance 5). State 0 is reached only by
        // wrapping around from 5.
        estado_camara = 0;
        CambiarSiguienteVistaCamara();
    }
    
    public virtual void Update ()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // The button must be active as well as touched. Several touches in one frame still
                // give a single switch, because the flag is consumed once below.
                if (boton_cambio_camara.HitTest(Input.GetTouch(i).position) && boton_cambio_camara.gameObject.activeSelf)
                {
                    boton_cambio_camara_pulsado = true;
                }
            }
        }
        // Unlike the menu scenes, this acts in the same frame the touch begins, not when it is
        // released.
        if (boton_cambio_camara_pulsado)
        {
            boton_cambio_camara_pulsado = false;
            CambiarSiguienteVistaCamara();
        }
    }
    
    public virtual void CambiarSiguienteVistaCamara ()
    {
        StartCoroutine(DesactivarActivarAudioJuego());
        estado_camara++;
        // The increment wraps, so 5 becomes 6 and then 0, giving a cycle of six views.
        if (estado_camara > 5)
        {
            estado_camara = 0;
        }
        if (estado_camara == 0)
        {
            camara_exterior.SetActive(true);
            camara_cabina.SetActive(false);
            // The new height and distance take effect in the exterior camera's next LateUpdate,
            // where they position it.
            script_camara_exterior.SetAltura(10);
            script_camara_exterior.SetDistancia(30);
            camara_exterior.SetActive(true);
            return;
        }
        if (estado_camara == 1)
        {
            camara_exterior.SetActive(true);
            camara_cabina.SetActive(false);
            script_camara_exterior.SetAltura(1.2f);
            script_camara_exterior.SetDistancia(5);
            camara_exterior.SetActive(true);
            return;
        }
        if (estado_camara == 2)
        {
            camara_exterior.SetActive(true);
            camara_cabina.SetActive(false);
            script_camara_exterior.SetAltura(1.2f);
            script_camara_exterior.SetDistancia(6);
            camara_exterior.SetActive(true);
            return;
        }
        if (estado_camara == 3)
        {
            camara_exterior.SetActive(true);
            camara_cabina.SetActive(false);
            script_camara_exterior.SetAltura(0.5f);
            script_camara_exterior.SetDistancia(4);
            camara_exterior.SetActive(true);
            return;
        }
        if (estado_camara == 4)
        {
            // Deactivating the exterior camera's object also stops its follow script until an
            // exterior view is selected again.
            camara_exterior.SetActive(false);
            camara_cabina.SetActive(true);
            script_camara_cabina.CambiarPosicion(0);
            return;
        }
        if (estado_camara == 5)
        {
            camara_exterior.SetActive(false);
            camara_cabina.SetActive(true);
            script_camara_cabina.CambiarPosicion(1);
        }
    }
    
    public virtual System.Collections.IEnumerator DesactivarActivarAudioJuego ()
    {
        // AudioListener.volume is global, so every sound is silent for 0.3 seconds of scaled game
        // time and then returns to full volume.
        AudioListener.volume = 0;
        yield return new WaitForSeconds(0.3f);
        AudioListener.volume = 1;
    }
    
    public virtual void Main ()
    {
    }
}
