using UnityEngine;

/// <summary>
/// The touch controls of the mode saved in the control settings screen (PlayerPrefs "Control"):
/// Botones_0 accelerates while its button is held, Botones_1 always accelerates, and Volante
/// steers by tilting the device. The pause menu disables this script so nothing is read meanwhile.
/// </summary>
[System.Serializable]
public class Controles : MonoBehaviour
{
    public GUITexture boton_acelerador;
    public GUITexture boton_freno;
    public GUITexture boton_izquierda;
    public GUITexture boton_derecha;
    public GUITexture boton_freno_mano;

    private string control_seleccionado;
    private bool acelerador, freno, freno_mano;
    private float direccion;

    public virtual void Awake()
    {
        control_seleccionado = PlayerPrefs.GetString("Control", "Botones_0");
    }

    public virtual void Update()
    {
        bool izquierda = false, derecha = false;
        acelerador = control_seleccionado == "Botones_1";
        freno = freno_mano = false;
        // Every finger still on the screen holds the button under it.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch toque = Input.GetTouch(i);
            if (toque.phase == TouchPhase.Ended || toque.phase == TouchPhase.Canceled) continue;
            if (boton_acelerador.HitTest(toque.position)) acelerador = true;
            if (boton_freno.HitTest(toque.position)) freno = true;
            if (boton_izquierda.HitTest(toque.position)) izquierda = true;
            if (boton_derecha.HitTest(toque.position)) derecha = true;
            if (boton_freno_mano.HitTest(toque.position)) freno_mano = true;
        }
        if (control_seleccionado == "Volante")
        {
            direccion = Mathf.Clamp(Input.acceleration.x, -1, 1);
        }
        else
        {
            direccion = (derecha ? 1 : 0) - (izquierda ? 1 : 0);
        }
    }

    public virtual bool GetAcelerador() { return acelerador; }
    public virtual bool GetFreno() { return freno; }
    public virtual bool GetFrenoMano() { return freno_mano; }

    /// <summary>
    /// From -1, full left, to 1, full right.
    /// </summary>
    public virtual float GetDireccion() { return direccion; }
}
