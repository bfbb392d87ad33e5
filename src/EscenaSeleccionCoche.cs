/*
 * Drives the car selection screen. Start reads the saved EXP total, fills the labels and shows car
 * 0's stat bars and lock state. Update records which button a touch begins on, dimming a pressed
 * arrow, and acts once every finger has lifted. Arrows wrap contador_coche around the model array
 * and refresh the unlock text, lock state, stat bars and visible model. The start button, accepted
 * only for an unlocked car, stores the index in VariablesGlobales.coche_seleccionado and loads
 * MENU_DESAFIOS after the click sound. The unlock text is set before the lock check because the
 * check clears the text for unlocked cars.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EscenaSeleccionCoche : MonoBehaviour
{
    public GUIText guitext_velocidad_maxima;
    public GUIText guitext_caja_cambios;
    public GUIText guitext_potencia;
    public GUIText guitext_aerodinamica;
    public GameObject[] array_modelos_coches;
    public GameObject[] array_barras_caracteristicas_coches;
    public Color color_nivel_bajo;
    public Color color_nivel_medio;
    public Color color_nivel_alto;
    private int nivel_velocidad_maxima;
    private int nivel_caja_cambios;
    private int nivel_potencia;
    private int nivel_aerodinamica;
    public GUIText texto_experiencia;
    public GUIText texto_desbloqueo;
    /// <summary>
    /// Gates the start button, and is recomputed by ComprobarCocheDesbloqueado on every selection
    /// change.
    /// </summary>
    private bool coche_desbloqueado               = false;
    private int experiencia                       = 0;
    public GUITexture boton_iniciar_carrera;
    public GUIText guitext_boton_iniciar_carrera;
    public GUITexture boton_flecha_derecha;
    public GUITexture boton_flecha_izquierda;
    private bool boton_iniciar_carrera_pulsado    = false;
    private bool boton_flecha_derecha_pulsado     = false;
    private bool boton_flecha_izquierda_pulsado   = false;
    private int dinero                            = 0;
    /// <summary>
    /// Alpha given to an arrow while it is held; luminosidad_boton restores it on release.
    /// </summary>
    private float luminosidad_boton_pulsado       = 0.2f;
    private float luminosidad_boton               = 1;
    private AudioSource efecto_sonido_boton;
    /// <summary>
    /// Set once CargarEscena begins, after which new touches are ignored and further loads are
    /// refused.
    /// </summary>
    private bool cargando_escena                  = false;
    public AudioClip clip_sonido_comprar;
    public AudioClip clip_sonido_boton;
    /// <summary>
    /// Indexes both array_modelos_coches and array_barras_caracteristicas_coches. The arrows keep
    /// it within 0..array_modelos_coches.Length-1, so the bars array needs at least as many
    /// entries.
    /// </summary>
    private int contador_coche                    = 0;
    private Vector2 input_position;
    
    public virtual Color GetColorNivelBajo ()
    {
        return color_nivel_bajo;
    }
    
    public virtual Color GetColorNivelMedio ()
    {
        return color_nivel_medio;
    }
    
    public virtual Color GetColorNivelAlto ()
    {
        return color_nivel_alto;
    }
    
    public virtual void Start ()
    {
       // With no saved "EXP", experiencia is 0 and only car 0 counts as unlocked.
       experiencia = PlayerPrefs.GetInt("EXP", 0);
       AjustarGUI();
       efecto_sonido_boton = (AudioSource) GetComponent(typeof(AudioSource));
       texto_experiencia.text = TextoJuego.experiencia + " " + experiencia.ToString();
       EstablecerBarritasNiveles(0);
       EstablecerTextoDesbloqueo(0);
       // Called after EstablecerTextoDesbloqueo so that an unlocked car ends with an empty unlock
       // label.
       ComprobarCocheDesbloqueado(0); 
    }
    
    public virtual void Update ()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began && cargando_escena == false)
            {
                input_position = Input.GetTouch(i).position;
                // A touch on the start button while the shown car is locked falls through to the
                // arrow tests instead.
                if (boton_iniciar_carrera.HitTest(input_position) && coche_desbloqueado)
                {
                    boton_iniciar_carrera_pulsado = true;
                }
                else
                {
                    if (boton_flecha_derecha.HitTest(input_position))
                    {
                        boton_flecha_derecha_pulsado =  true;
                        Color color_boton;
                        color_boton = boton_flecha_derecha.color;
                        // Lowering only alpha gives press feedback; the release branch below puts
                        // it back to luminosidad_boton.
                        color_boton.a = luminosidad_boton_pulsado;
                        boton_flecha_derecha.color = color_boton;
                    }
                    else
                    {
                        if (boton_flecha_izquierda.HitTest(input_position))
                        {
                            boton_flecha_izquierda_pulsado = true;
                            Color color_boton;
                            color_boton = boton_flecha_izquierda.color;
                            color_boton.a = luminosidad_boton_pulsado;
                            boton_flecha_izquierda.color = color_boton;
                        }
                    }
                }
            }
        }
        // If more than one flag is set by release time, start wins over right, and right over
        // left.
        if (Input.touchCount == 0)
        {
            if (boton_iniciar_carrera_pulsado)
            {
                boton_iniciar_carrera_pulsado = false;
                VariablesGlobales.coche_seleccionado = contador_coche;
                StartCoroutine(CargarEscena("MENU_DESAFIOS"));
            }
            else
            {
                if (boton_flecha_derecha_pulsado)
                {
                    boton_flecha_derecha_pulsado = false;
                    Color color_boton;
                    color_boton = boton_flecha_derecha.color;
                    color_boton.a = luminosidad_boton;
                    boton_flecha_derecha.color = color_boton;
                    efecto_sonido_boton.PlayOneShot(clip_sonido_boton, 1);
                    // Wraps forward: with six models, index 5 goes back to 0.
                    if (contador_coche == array_modelos_coches.Length - 1)
                    {
                        contador_coche = 0;
                    }
                    else
                    {
                        contador_coche++;
                    }
                    EstablecerTextoDesbloqueo(contador_coche);
                    ComprobarCocheDesbloqueado(contador_coche);  
                    EstablecerBarritasNiveles(contador_coche);
                    MostrarModeloCoche(contador_coche);
                }
                else
                {
                    if (boton_flecha_izquierda_pulsado)
                    {
                        boton_flecha_izquierda_pulsado = false;
                        Color color_boton;
                        color_boton = boton_flecha_izquierda.color;
                        color_boton.a = luminosidad_boton;
                        boton_flecha_izquierda.color = color_boton;
                        efecto_sonido_boton.PlayOneShot(clip_sonido_boton, 1);
                        if (contador_coche == 0)
                        {
                            // Wraps backward: from 0 to the last model.
                            contador_coche = array_modelos_coches.Length - 1;
                        }
                        else
                        {
                            contador_coche--;
                        }
                        EstablecerTextoDesbloqueo(contador_coche);
                        ComprobarCocheDesbloqueado(contador_coche);    
                        EstablecerBarritasNiveles(contador_coche);
                        MostrarModeloCoche(contador_coche);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Car 0 is always unlocked, and cars 1–5 need 5000, 10000, 20000, 40000 and 60000 EXP. With
    /// 12000 EXP, car 2 unlocks but car 3 stays locked and keeps the label written by
    /// EstablecerTextoDesbloqueo. Any index above 5 is locked.
    /// </summary>
    public virtual void ComprobarCocheDesbloqueado (int c)
    {
        if (c == 0)
        {
            coche_desbloqueado = true;
            texto_desbloqueo.text = string.Empty;
        }
        else
        {
            if (c == 1 && experiencia >= 5000)
            {
                coche_desbloqueado = true;
                texto_desbloqueo.text = string.Empty;
            }
            else
            {
                if (c == 2 && experiencia >= 10000)
                {
                    coche_desbloqueado = true;
                    texto_desbloqueo.text = string.Empty;
                }
                else
                {
                    if (c == 3 && experiencia >= 20000)
                    {
                        coche_desbloqueado = true;
                        texto_desbloqueo.text = string.Empty;
                    }
                    else
                    {
                        if (c == 4 && experiencia >= 40000)
                        {
                            coche_desbloqueado = true;
                            texto_desbloqueo.text = string.Empty;
                        }
                        else
                        {
                            if (c == 5 && experiencia >= 60000)
                            {
                                coche_desbloqueado = true;
                                texto_desbloqueo.text = string.Empty;
                            }
                            else
                            {
                                coche_desbloqueado = false;
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Writes the requirement label for indexes 1–7. Index 0 clears it, and any other value leaves
    /// the previous text unchanged.
    /// </summary>
    public virtual void EstablecerTextoDesbloqueo (int c)
    {
        if (c == 0)
        {
            texto_desbloqueo.text = string.Empty;
        }
        else
        {
            if (c == 1)
            {
                texto_desbloqueo.text = "5000 EXP UNLOCK";
            }            
            else
            {
                if (c == 2)
                {
                    texto_desbloqueo.text = "10000 EXP UNLOCK";
                }
                else
                {
                    if (c == 3)
                    {
                        texto_desbloqueo.text = "20000 EXP UNLOCK";
                    }
                    else
                    {
                        if (c == 4)
                        {
                            texto_desbloqueo.text = "40000 EXP UNLOCK";
                        }
                        else
                        {
                            if (c == 5)
                            {
                                texto_desbloqueo.text = "60000 EXP UNLOCK"; 
                            }
                            else
                            {
                                if (c == 6)
                                {
                                    texto_desbloqueo.text = "80000 EXP UNLOCK";
                                }
                                else
                                {
                                    if (c == 7)
                                    {
                                        texto_desbloqueo.text = "120000 EXP UNLOCK";
                                    }
                                }
                            }
                        }
                    }
                } 
            }
        }
    }
    
    public virtual void EstablecerBarritasNiveles (int numero_coche)
    {
        for (int i = 0; i < array_barras_caracteristicas_coches.Length; i++)
        {
            array_barras_caracteristicas_coches[i].SetActive(false);
        }
        // All bars are hidden first so only the selected car's set stays visible. An index past
        // the array end throws.
        array_barras_caracteristicas_coches[numero_coche].SetActive(true);
    }
    
    public virtual void MostrarModeloCoche (int numero_coche)
    {
        for (int i = 0; i < array_modelos_coches.Length; i++)
        {
            array_modelos_coches[i].SetActive(false);
            Vector3 posicion;
            posicion = array_modelos_coches[i].transform.position;
            // Every model's height is reset to y = 1 on each change, whether or not it is the one
            // shown.
            posicion.y = 1f;
            array_modelos_coches[i].transform.position = posicion;
        }
        array_modelos_coches[numero_coche].SetActive(true);
    }
    
    public virtual void AjustarGUI ()
    {
        guitext_velocidad_maxima.text = TextoJuego.velocidad_maxima;
        guitext_caja_cambios.text = TextoJuego.caja_cambios;
        guitext_potencia.text = TextoJuego.potencia;
        guitext_aerodinamica.text = TextoJuego.aerodinamica;
        guitext_boton_iniciar_carrera.text = TextoJuego.boton_continuar;
    }
    
    /// <summary>
    /// The guard makes the load run once. After playing the click, it waits for the length of the
    /// AudioSource's own assigned clip, not of clip_sonido_boton, before loading.
    /// </summary>
    public virtual System.Collections.IEnumerator CargarEscena (string escena)
    {
        if (cargando_escena == false)
        {
            cargando_escena = true;
            efecto_sonido_boton.PlayOneShot(clip_sonido_boton, 1);
            yield return new WaitForSeconds(efecto_sonido_boton.clip.length);
            Application.LoadLevel(escena);
        }
    }
    
    public virtual void Main ()
    {
    }

    /// <summary>
    /// Assigns the same alpha values the field initializers already set.
    /// </summary>
    public EscenaSeleccionCoche ()
    {
        luminosidad_boton_pulsado = 0.2f;
        luminosidad_boton = 1;
    }
}
