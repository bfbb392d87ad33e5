using UnityEngine;

/// <summary>
/// Gearbox defaults per car type: six top speeds in km/h, one per gear, and the tuning sliders'
/// limits as a min and max pair per gear, each pair holding that gear's default.
/// </summary>
[System.Serializable]
public class ReglajesCoche : MonoBehaviour
{
    public static float[] array_velocidad_maxima_marchas_rally = { 50f, 80f, 110f, 140f, 170f, 200f };

    public static float[] array_reglajes_rally = { 30f, 70f, 60f, 100f, 90f, 130f, 120f, 160f, 150f, 190f, 180f, 230f };

    public static float[] array_velocidad_maxima_marchas_formula_1 = { 80f, 130f, 180f, 230f, 280f, 330f };

    public static float[] array_reglajes_formula_1 = { 60f, 100f, 110f, 150f, 160f, 200f, 210f, 250f, 260f, 300f, 310f, 360f };
}
