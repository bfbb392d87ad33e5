using UnityEngine;

/// <summary>
/// The pause menu's engine sound switch. It turns the AudioSource of Sonido_Motor off as a
/// component, so the mute and volume that EfectosCoche sets every frame do not bring it back.
/// </summary>
[System.Serializable]
public class ControlSonidosMotor : MonoBehaviour
{
    private AudioSource sonido_motor;

    public virtual void Awake()
    {
        sonido_motor = GameObject.Find("Sonido_Motor").GetComponent(typeof(AudioSource)) as AudioSource;
    }

    public virtual bool EstadoSonidoMotor()
    {
        return sonido_motor.enabled;
    }

    public virtual void ActivarSonidoMotor()
    {
        sonido_motor.enabled = true;
    }

    public virtual void DesactivarSonidoMotor()
    {
        sonido_motor.enabled = false;
    }
}
