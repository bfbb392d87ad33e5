using UnityEngine;

/// <summary>
/// Looked up on the car by GameLogic; it holds nothing yet.
/// </summary>
[System.Serializable]
public class ControlSentidoVehiculo : MonoBehaviour
{
}
