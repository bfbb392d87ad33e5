/*
 * Links wall points into a chain through next. In the editor it draws a line to the next point,
 * white normally and blue while selected.
 */
using UnityEngine;

public class ConexionPuntoMuro : MonoBehaviour {

    public ConexionPuntoMuro next;

    public void Awake()
    {
        if ( !next )
        {
        }

    }

    public void OnDrawGizmos()
    {
        if (next)
        {
            Gizmos.color = Color.white;
            Gizmos.DrawLine(transform.position, next.transform.position);
        }
    }

    public void OnDrawGizmosSelected()
    {
        if (next)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(transform.position, next.transform.position);
        }
    }
}
