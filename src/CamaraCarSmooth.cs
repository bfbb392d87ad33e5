/*
 * A third-person follow camera. In Start it finds the object tagged "Player" and copies only its
 * yaw. In LateUpdate it first turns toward the car's rotation, then places itself above the car
 * and behind it along its own new heading. SetAltura and SetDistancia let other scripts, such as
 * the view switcher, change the framing between frames.
 */
using UnityEngine;

[System.Serializable]
public class CamaraCarSmooth : MonoBehaviour
{
    public GameObject target;
    public float distancia;
    public float altura;
    public float smooth_elevacion;
    public float smooth_rotacion;
    public float smooth_distancia;
    private float smooth_rotacion_inicial;
    private float velocidad_rigidbody_target;
    private Vector3 vector_distancia;
    private float diferencia_angulos_camara_target;
    private float variacion_giro_target_frame;
    private float giro_frame_anterior;
    public float factor_giro;

    public CamaraCarSmooth () 
    {
        smooth_rotacion_inicial = smooth_rotacion;
    }
    
    public virtual void Start ()
    {
        target = GameObject.FindGameObjectWithTag("Player");
        Vector3 eulerAngles;
        eulerAngles = transform.eulerAngles;
        // Only the y angle is copied, so the camera keeps its own pitch and roll at start.
        eulerAngles.y = target.transform.eulerAngles.y;
        transform.eulerAngles = eulerAngles;
    }
    
    public virtual void FixedUpdate ()
    {
        velocidad_rigidbody_target = target.rigidbody.velocity.magnitude;
    }
    
    public virtual void LateUpdate ()
    {
        diferencia_angulos_camara_target = Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, target.transform.eulerAngles.y));
        // The blend factor grows with the size of the angle gap between camera and car, taken the
        // short way round, so large gaps are closed faster whichever way the car turns.
        factor_giro = diferencia_angulos_camara_target * Time.deltaTime * 100 * smooth_rotacion;
        // Quaternion.Lerp clamps its factor to 0..1. For example, a 10° gap at deltaTime 0.02 with
        // smooth_rotacion 0.05 gives 10 × 0.02 × 100 × 0.05 = 1, so the camera snaps fully onto
        // the car's rotation that frame.
        transform.rotation = Quaternion.Lerp(transform.rotation, target.transform.rotation, factor_giro);
        transform.position = new Vector3(target.transform.position.x, target.transform.position.y + altura, target.transform.position.z);
        // This runs after the rotation update, so the offset of distancia units backwards uses
        // this frame's heading. Swapping the two steps would place the camera one frame behind the
        // turn.
        transform.position = transform.position - transform.rotation * Vector3.forward * distancia;
    }
    
    /// <summary>
    /// A null target stops the camera following, where it stands.
    /// </summary>
    public virtual void SetTarget (GameObject t)
    {
        target = t;
        enabled = t != null;
    }
    
    public virtual void SetAltura (float a)
    {
        altura = a;
    }
    
    public virtual void SetDistancia (float d)
    {
        distancia = d;
    }
    
    public virtual Quaternion GiroSmoothMantis (Quaternion origen, Quaternion destino, float smooth)
    {
        return default(Quaternion);
    }
    
    public virtual void Main ()
    {
    }
}
