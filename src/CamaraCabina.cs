using UnityEngine;

/// <summary>
/// The cockpit camera: CambioCamara picks one of its places on the player's car, and as a child of
/// the car it follows it.
/// </summary>
[System.Serializable]
public class CamaraCabina : MonoBehaviour
{
    // Driver's eyes and bonnet, relative to the car.
    public Vector3[] array_posiciones_camara = { new Vector3(0f, 1.1f, 0.2f), new Vector3(0f, 0.9f, 1.6f) };

    public virtual void CambiarPosicion(int n)
    {
        transform.parent = GameObject.FindGameObjectWithTag("Player").transform;
        transform.localPosition = array_posiciones_camara[n];
        transform.localEulerAngles = Vector3.zero;
    }
}
