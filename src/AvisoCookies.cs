/*
 * Shows a cookie and privacy notice once, then moves on to the main menu. Start first fills the
 * labels, then checks the stored "AvisoCookiesAceptado" preference. If the notice was already
 * accepted, it hides the window, waits three seconds and loads MENU_PRINCIPAL. Otherwise Update
 * handles input in two stages: a touch that begins over a button only sets a flag, and the action
 * runs once every finger has lifted. Accepting saves the preference so later launches skip the
 * notice, and the more-info text opens the privacy page in the browser.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[System.Serializable]
public class AvisoCookies : MonoBehaviour
{
    private bool boton_ok_pulsado;
    private bool guitext_mas_info_pulsado;
    public GUITexture boton_ok;
    public GUIText guitext_mas_info;
    public GUIText guitext_boton_aceptar;
    public GUIText guitext_mensaje_cookies;
    private bool aviso_cookies_aceptado;
    public GameObject ventana;
    
    public virtual IEnumerator Start ()
    {
        AjustarGUI();
        // The key is compared as a string, so a missing key (defaulting to "false") or any value
        // other than "true" keeps the notice on screen.
        if (PlayerPrefs.GetString("AvisoCookiesAceptado", "false") == "true")
        {
            aviso_cookies_aceptado = true;
        }
        if (aviso_cookies_aceptado)
        {
            ventana.SetActive(false);
            // Start is a coroutine, so this delay holds the skip path without blocking the frame.
            yield return new WaitForSeconds(3);
            Application.LoadLevel("MENU_PRINCIPAL");
        }
    }
    
    public virtual void Update ()
    {
        if (!aviso_cookies_aceptado)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    // The OK button is tested first, so a touch over both areas only counts as OK.
                    if (boton_ok.HitTest(Input.GetTouch(i).position))
                    {
                        boton_ok_pulsado = true;
                    }
                    else
                    {
                        if (guitext_mas_info.HitTest(Input.GetTouch(i).position))
                        {
                            guitext_mas_info_pulsado = true;
                        }
                    }
                }
            }
            // Acting on release rather than on touch-down means a tap takes effect only after
            // every finger is lifted.
            if (Input.touchCount == 0)
            {
                if (boton_ok_pulsado)
                {
                    PlayerPrefs.SetString("AvisoCookiesAceptado", "true");
                    aviso_cookies_aceptado = true;
                    ventana.SetActive(false);
                    Application.LoadLevel("MENU_PRINCIPAL");
                }
                else
                {
                    if (guitext_mas_info_pulsado)
                    {
                        // Clearing the flag before opening the page means each tap opens it once
                        // rather than on every later frame with no touches.
                        guitext_mas_info_pulsado = false;
                        Application.OpenURL("http://www.studio.example/politica-de-privacidad-apps.php");
                    }
                }
            }
        }
    }
    
    public virtual void AjustarGUI ()
    {
        guitext_mas_info.text = TextoJuego.boton_mas_info;  
        guitext_boton_aceptar.text = TextoJuego.boton_aceptar;
        guitext_mensaje_cookies.text = TextoJuego.texto_aviso_cookies;
    }
    
    public virtual void Main ()
    {
    }
}
