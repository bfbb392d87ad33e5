/*
 * Edit-mode component whose constructor and Main both do nothing.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class EstableceSombras : MonoBehaviour
{
    public EstableceSombras ()
    {
    }
    
    public virtual void Main ()
    {
    }
}
