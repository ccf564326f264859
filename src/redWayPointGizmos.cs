/*
 * Draws the red flag icon at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]
public class redWayPointGizmos : MonoBehaviour
{
    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "redflag.PNG");
    }
}
