using UnityEngine;

/// <summary>
/// Looked up on the car by EfectosCoche and Collisionador; it holds nothing yet.
/// </summary>
[System.Serializable]
public class StatusCoche : MonoBehaviour
{
}
