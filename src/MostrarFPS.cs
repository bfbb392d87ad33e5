/*
 * Displays the average frame rate. Awake sizes and centres the label from the screen size, Update
 * averages per-frame rates over 0.5-second windows, and OnGUI draws the last result near the
 * bottom of the screen.
 */
using UnityEngine;

[System.Serializable]
public class MostrarFPS : MonoBehaviour
{
    private float updateInterval                  = 0.5f;
    private float accum;
    private int frames                            = 0;
    private float timeleft;
    private string Texto_FPS;
    private float Ancho_Pantalla;
    private float Ancho_GUI_FRAMES;
    private float Alto_GUI_FRAMES;
    private float Posicion_X_FRAMES;
    private float Posicion_Y_FRAMES;
    public GUISkin MiSkin;
    private ControlCochePlayer ScriptPlayer;
    
    public virtual void Awake ()
    {
        Ancho_Pantalla = Screen.width;
        // Integer division: a 1280-wide screen gives 256 wide and 1280/35 = 36 high.
        Ancho_GUI_FRAMES = Screen.width / 5;
        Alto_GUI_FRAMES = Screen.width / 35;
        Posicion_X_FRAMES = Ancho_Pantalla / 2 - Ancho_GUI_FRAMES / 2;
        Posicion_Y_FRAMES = Screen.height * 0.95f;
    }
    
    public virtual void Start ()
    {
        timeleft = updateInterval;
        // Throws if no object tagged "Player" exists when Start runs.
        ScriptPlayer = (ControlCochePlayer) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(ControlCochePlayer));
    }
    
    public virtual void Update ()
    {
        // While paused the frame time is 0 and 0 / 0 would make the sum NaN, so such frames
        // count for nothing.
        if (Time.deltaTime == 0) return;
        timeleft -= Time.deltaTime;
        // At deltaTime 0.02 and timeScale 1 this adds 50. Dividing the sum by frames gives the
        // window's average.
        accum += Time.timeScale / Time.deltaTime;
        frames++;
        if (timeleft <= 0)
        {
            timeleft = updateInterval;
            Texto_FPS = (accum / frames).ToString("f2");
            accum = 0;
            frames = 0;
        }
    }
    
    public virtual void OnGUI ()
    {
        GUI.skin = MiSkin;
        // This changes the label style on the shared skin asset every time OnGUI runs.
        GUI.skin.label.normal.textColor = Color.black;
        GUI.skin.label.fontSize = Screen.width / 40;
        GUI.Label(new Rect(Posicion_X_FRAMES, Posicion_Y_FRAMES, Ancho_GUI_FRAMES, Alto_GUI_FRAMES), "FPS : " + Texto_FPS);
    }
    
    public virtual void Main ()
    {
    }
}
