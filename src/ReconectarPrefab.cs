/*
 * Edit-mode component holding a replacement prefab reference; its Start and Main are empty.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class ReconectarPrefab : MonoBehaviour
{
    public GameObject prefab_sustitucion;
    private GameObject clone;

    public virtual void Start ()
    {
    }

    public virtual void Main ()
    {
    }
}
