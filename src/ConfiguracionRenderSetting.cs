/*
 * Sets up clear-weather rendering at scene start: linear fog, ambient colour, the first sunny
 * skybox, and the intensity of the light found on the object named "Luz_1".
 */
using UnityEngine;

[System.Serializable]
public class ConfiguracionRenderSetting : MonoBehaviour
{
    public Color iluminacion_color_despejado;
    public Color color_niebla_despejado;
    public float intensidad_luz_despejado;
    public Color iluminacion_color_lluvia;
    public Color color_niebla_lluvia;
    public float intensidad_luz_lluvia;
    public GameObject particulas_lluvia;
    public Material skybox_lluvia;
    public Material[] array_skybox_soleado;
    private Light luz;
    
    public virtual void Start ()
    {
        luz = (Light) GameObject.Find("Luz_1").GetComponent(typeof(Light));
        RenderSettings.fogMode = FogMode.Linear;
        RenderSettings.fogStartDistance = 500;
        RenderSettings.fogEndDistance = 1500;
        // With FogMode.Linear, fog is driven by the 500–1500 start and end distances. Density only
        // matters in the exponential modes.
        RenderSettings.fogDensity = 0.0001f;
        RenderSettings.fogColor = color_niebla_despejado;
        RenderSettings.fog = true;
        RenderSettings.ambientLight = iluminacion_color_despejado;
        CambiarSkyBoxSoleado();
        luz.intensity = intensidad_luz_despejado;
    }
    
    public virtual void CambiarSkyBoxSoleado ()
    {
        // Always uses entry 0, so the array needs at least one material.
        RenderSettings.skybox = array_skybox_soleado[0];
    }
    
    public virtual void Main ()
    {
    }
}
